/*
 * Shows the main menu items of an HsMenuControl in a ListBox and keeps the two selections in step
 * in both directions. After the control loads, OnLoaded finds the ListBox and subscribes to its
 * SelectionChanged and to the menu control's MenuActived. When a menu is activated elsewhere,
 * OnMenuActived selects the matching item. When the user picks an item, OnListBoxSelectionChanged
 * asks that item's menu control to activate it. Both handlers share currentMenuId, which stops an
 * activation from coming back as a second ActiveMenu call.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Core;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
	/// <summary>
	/// OnLoaded finds this ListBox by searching the visual tree by name, not through
	/// GetTemplateChild.
	/// </summary>
	[System.Windows.TemplatePart(Name = "PART_ListBox", Type = typeof(ListBox))]
	public class QuaberixQuoteMenu : Control
	{
		public static readonly DependencyProperty IconMouseOverBrushProperty;

		public static readonly DependencyProperty SpliterBrushProperty;

		public static readonly DependencyProperty ItemBackgroundProperty;

		public static readonly DependencyProperty ItemMouseOverBackgroundProperty;

		public static readonly DependencyProperty ItemSelectedBackgroundProperty;

		public static readonly DependencyProperty ItemForegroundProperty;

		public static readonly DependencyProperty ItemMouseOverForegroundProperty;

		public static readonly DependencyProperty ItemSelectedForegroundProperty;

		public static readonly DependencyProperty IconBrushProperty;

		public static readonly DependencyProperty ItemWidthProperty;

		public static readonly DependencyProperty ItemHeightProperty;

		public static readonly DependencyProperty MenuControlProperty;

		/// <summary>
		/// The selection handler is only subscribed when this was found, so its own use of the
		/// field needs no null check.
		/// </summary>
		private ListBox listBox;

		/// <summary>
		/// Holds the MenuID of the item this control last selected in code. It starts as
		/// string.Empty, so the first user pick is compared against an empty ID.
		/// </summary>
		private string currentMenuId;

		/// <summary>
		/// Like the other wrappers below, this only forwards to GetValue and SetValue, and bindings
		/// and styles bypass these accessors.
		/// </summary>
		public SolidColorBrush IconMouseOverBrush
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (SolidColorBrush)GetValue(IconMouseOverBrushProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(IconMouseOverBrushProperty, value);
			}
		}

		public SolidColorBrush SpliterBrush
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (SolidColorBrush)GetValue(SpliterBrushProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(SpliterBrushProperty, value);
			}
		}

		public SolidColorBrush ItemBackground
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (SolidColorBrush)GetValue(ItemBackgroundProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(ItemBackgroundProperty, value);
			}
		}

		public SolidColorBrush ItemMouseOverBackground
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(ItemMouseOverBackgroundProperty, value);
			}
		}

		public SolidColorBrush ItemSelectedBackground
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(ItemSelectedBackgroundProperty, value);
			}
		}

		public SolidColorBrush ItemForeground
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (SolidColorBrush)GetValue(ItemForegroundProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(ItemForegroundProperty, value);
			}
		}

		public SolidColorBrush ItemMouseOverForeground
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (SolidColorBrush)GetValue(ItemMouseOverForegroundProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(ItemMouseOverForegroundProperty, value);
			}
		}

		public SolidColorBrush ItemSelectedForeground
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (SolidColorBrush)GetValue(ItemSelectedForegroundProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(ItemSelectedForegroundProperty, value);
			}
		}

		public SolidColorBrush IconBrush
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (SolidColorBrush)GetValue(IconBrushProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(IconBrushProperty, value);
			}
		}

		public double ItemWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (double)GetValue(ItemWidthProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(ItemWidthProperty, value);
			}
		}

		public double ItemHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (double)GetValue(ItemHeightProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(ItemHeightProperty, value);
			}
		}

		/// <summary>
		/// Read only when Loaded fires, and no change callback is registered, so the events are
		/// wired to whatever control it holds at that moment.
		/// </summary>
		public HsMenuControl MenuControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (HsMenuControl)GetValue(MenuControlProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetValue(MenuControlProperty, value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static QuaberixQuoteMenu()
		{
			// Each property is registered under the name VxRPrzc9xUF returns for its key.
			// IconMouseOverBrush, SpliterBrush and MenuControl default to null.
			IconMouseOverBrushProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(57530), typeof(SolidColorBrush), typeof(QuaberixQuoteMenu), new PropertyMetadata(null));
			SpliterBrushProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(12552), typeof(SolidColorBrush), typeof(QuaberixQuoteMenu), new PropertyMetadata(null));
			// The item brushes and IconBrush all default to RGB 235, 238, 244. Each default brush
			// instance is shared by every QuaberixQuoteMenu that does not set its own.
			ItemBackgroundProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(29662), typeof(SolidColorBrush), typeof(QuaberixQuoteMenu), new PropertyMetadata(new SolidColorBrush(Color.FromRgb((byte)235, (byte)238, (byte)244))));
			ItemMouseOverBackgroundProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(29906), typeof(SolidColorBrush), typeof(QuaberixQuoteMenu), new PropertyMetadata(new SolidColorBrush(Color.FromRgb((byte)235, (byte)238, (byte)244))));
			ItemSelectedBackgroundProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(29760), typeof(SolidColorBrush), typeof(QuaberixQuoteMenu), new PropertyMetadata(new SolidColorBrush(Color.FromRgb((byte)235, (byte)238, (byte)244))));
			ItemForegroundProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(29728), typeof(SolidColorBrush), typeof(QuaberixQuoteMenu), new PropertyMetadata(new SolidColorBrush(Color.FromRgb((byte)235, (byte)238, (byte)244))));
			ItemMouseOverForegroundProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(30008), typeof(SolidColorBrush), typeof(QuaberixQuoteMenu), new PropertyMetadata(new SolidColorBrush(Color.FromRgb((byte)235, (byte)238, (byte)244))));
			ItemSelectedForegroundProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(29858), typeof(SolidColorBrush), typeof(QuaberixQuoteMenu), new PropertyMetadata(new SolidColorBrush(Color.FromRgb((byte)235, (byte)238, (byte)244))));
			IconBrushProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(57570), typeof(SolidColorBrush), typeof(QuaberixQuoteMenu), new PropertyMetadata(new SolidColorBrush(Color.FromRgb((byte)235, (byte)238, (byte)244))));
			// Items default to 32 wide by 38 high, in device-independent units.
			ItemWidthProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(30616), typeof(double), typeof(QuaberixQuoteMenu), new PropertyMetadata(32.0));
			ItemHeightProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(30592), typeof(double), typeof(QuaberixQuoteMenu), new PropertyMetadata(38.0));
			MenuControlProperty = DependencyProperty.Register(XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(57592), typeof(HsMenuControl), typeof(QuaberixQuoteMenu), new PropertyMetadata(null));
			// Makes WPF look up the default style and template under this type rather than under
			// Control.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteMenu), new FrameworkPropertyMetadata(typeof(QuaberixQuoteMenu)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuaberixQuoteMenu()
		{
			currentMenuId = string.Empty;
			// In the designer no Loaded handler is attached, so no tree search or menu
			// subscription happens there.
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				Loaded += OnLoaded;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Done on Loaded because the template's visual children do not exist yet when the
			// constructor runs.
			listBox = VisualTreeOper.FindFirstVisualChild<ListBox>(this, XMYiKQpPfLrj4uQO1p.DTMKshvcCS6qdTf0Id.VxRPrzc9xUF(32704));
			if (listBox != null)
			{
				// Removing before adding keeps exactly one subscription, since Loaded can fire
				// again when the control is re-added to a tree.
				listBox.SelectionChanged -= OnListBoxSelectionChanged;
				listBox.SelectionChanged += OnListBoxSelectionChanged;
			}
			if (MenuControl != null)
			{
				MenuControl.MenuActived -= OnMenuActived;
				MenuControl.MenuActived += OnMenuActived;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMenuActived(object sender, RoutedEventArgs e)
		{
			// A null or floated selected menu is ignored, and the ListBox keeps its current
			// selection.
			if (MenuControl.SelectedMenu != null && !MenuControl.SelectedMenu.IsFloated)
			{
				HsMenuItem hsMenuItem = MenuControl.InMainMenuItemsSource.FirstOrDefault(IsSelectedMenu);
				if (listBox != null && hsMenuItem != null)
				{
					// This is recorded before SelectedItem is set, so the SelectionChanged that
					// follows sees an equal MenuID and does not call ActiveMenu again. For
					// example, activating menu A elsewhere selects A here without a second
					// activation.
					currentMenuId = hsMenuItem.MenuID;
					listBox.SelectedItem = hsMenuItem;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Empty AddedItems means the selection was cleared, so it falls back to the first
			// main-menu item. That reselection raises SelectionChanged again with an ID equal to
			// currentMenuId, so nothing is activated.
			if (e.AddedItems.Count <= 0)
			{
				HsMenuItem hsMenuItem = MenuControl.InMainMenuItemsSource.FirstOrDefault();
				if (hsMenuItem != null)
				{
					currentMenuId = hsMenuItem.MenuID;
					listBox.SelectedItem = hsMenuItem;
				}
			}
			else
			{
				// Only the first added item counts, and an item that is not an HsMenuItem is
				// ignored.
				HsMenuItem hsMenuItem2 = e.AddedItems[0] as HsMenuItem;
				if (listBox != null && hsMenuItem2 != null && hsMenuItem2.MenuID != currentMenuId)
				{
					// Activation goes through the item's own MenuControl rather than this
					// control's MenuControl property.
					hsMenuItem2.MenuControl.ActiveMenu(hsMenuItem2.MenuID);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsSelectedMenu(HsMenuItem item)
		{
			// Matching is by MenuID only, so when two items share an ID, FirstOrDefault picks the
			// earlier one.
			return item.MenuID == MenuControl.SelectedMenu.MenuID;
		}
	}
}
