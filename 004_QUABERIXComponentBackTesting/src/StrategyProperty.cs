/*
 * Declares WPF attached properties that let markup or code put back-testing options on any
 * DependencyObject, and gives each one a static Get/Set pair. The static constructor registers
 * every property with its name, value type, this class as owner and a default value. The accessors
 * only forward to GetValue and SetValue with a cast. An element with no value set reads the
 * registered default, so callers get a usable setting without configuring anything.
 */
using QUABERIX.Engine.BackTesting;
using System.Runtime.CompilerServices;
using System.Windows;

namespace QUABERIX.Component.BackTesting
{
	public class StrategyProperty
	{
		/// <summary>
		/// Every field is assigned once in the explicit static constructor, which the runtime runs
		/// before the first access to any static member, so an accessor never sees one of these
		/// fields still null.
		/// </summary>
		public static readonly DependencyProperty StrategyEngineProperty;

		public static readonly DependencyProperty SupportDebugProperty;

		public static readonly DependencyProperty ShowAuthorizeDownloadProperty;

		public static readonly DependencyProperty SupportExportLogProperty;

		public static readonly DependencyProperty SupportQueryLogTimeProperty;

		public static readonly DependencyProperty SupportSaveFoldedProperty;

		public static readonly DependencyProperty SupportSuperpositionProperty;

		/// <summary>
		/// Holds a plain int with no validation or coercion callback, so zero or negative values
		/// are stored as given.
		/// </summary>
		public static readonly DependencyProperty StrategyLogMaxLengthProperty;

		public static readonly DependencyProperty StrategyLogEllipsisProperty;

		public static readonly DependencyProperty SupportShowProgressProperty;

		/// <summary>
		/// Typed as the engine's DownloadStrategyMode enum; WPF rejects a SetValue of any other
		/// type with an ArgumentException instead of converting it.
		/// </summary>
		public static readonly DependencyProperty DownloadStrategyModeProperty;

		public static readonly DependencyProperty SupportDownloadBackTestProperty;

		public static readonly DependencyProperty SupportProfitProperty;

		public static readonly DependencyProperty ShowPortfolioValueProperty;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetStrategyEngine(DependencyObject obj)
		{
			// Returns string.Empty when no value source has set one on obj, but a null stored
			// through the setter comes back as null. A null obj throws a NullReferenceException
			// before any lookup.
			return (string)obj.GetValue(StrategyEngineProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetStrategyEngine(DependencyObject obj, string value)
		{
			obj.SetValue(StrategyEngineProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSupportDebug(DependencyObject obj, bool value)
		{
			obj.SetValue(SupportDebugProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetSupportDebug(DependencyObject obj)
		{
			// The unboxing cast matches the registration: WPF only stores bool values for a
			// property registered as bool, and the default is a boxed bool too.
			return (bool)obj.GetValue(SupportDebugProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetShowAuthorizeDownload(DependencyObject obj, bool value)
		{
			obj.SetValue(ShowAuthorizeDownloadProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetShowAuthorizeDownload(DependencyObject obj)
		{
			return (bool)obj.GetValue(ShowAuthorizeDownloadProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSupportExportLog(DependencyObject obj, bool value)
		{
			obj.SetValue(SupportExportLogProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetSupportExportLog(DependencyObject obj)
		{
			return (bool)obj.GetValue(SupportExportLogProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSupportQueryLogTime(DependencyObject obj, bool value)
		{
			obj.SetValue(SupportQueryLogTimeProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetSupportQueryLogTime(DependencyObject obj)
		{
			return (bool)obj.GetValue(SupportQueryLogTimeProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSupportSaveFolded(DependencyObject obj, bool value)
		{
			obj.SetValue(SupportSaveFoldedProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetSupportSaveFolded(DependencyObject obj)
		{
			return (bool)obj.GetValue(SupportSaveFoldedProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSupportSuperposition(DependencyObject obj, bool value)
		{
			obj.SetValue(SupportSuperpositionProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetSupportSuperposition(DependencyObject obj)
		{
			return (bool)obj.GetValue(SupportSuperpositionProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetStrategyLogMaxLength(DependencyObject obj, int value)
		{
			obj.SetValue(StrategyLogMaxLengthProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetStrategyLogMaxLength(DependencyObject obj)
		{
			// Reads 100000 when nothing has been set, because that is the registered default.
			return (int)obj.GetValue(StrategyLogMaxLengthProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetStrategyLogEllipsis(DependencyObject obj, string value)
		{
			obj.SetValue(StrategyLogEllipsisProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetStrategyLogEllipsis(DependencyObject obj)
		{
			// Falls back to the three-character string "..." when unset. Like the engine name, it
			// can read null once null has been set explicitly.
			return (string)obj.GetValue(StrategyLogEllipsisProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSupportShowProgress(DependencyObject obj, bool value)
		{
			obj.SetValue(SupportShowProgressProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetSupportShowProgress(DependencyObject obj)
		{
			return (bool)obj.GetValue(SupportShowProgressProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetDownloadStrategyMode(DependencyObject obj, DownloadStrategyMode value)
		{
			obj.SetValue(DownloadStrategyModeProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DownloadStrategyMode GetDownloadStrategyMode(DependencyObject obj)
		{
			// Reads DownloadStrategyMode.BackTest for an element where no value has been set.
			return (DownloadStrategyMode)obj.GetValue(DownloadStrategyModeProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSupportDownloadBackTest(DependencyObject obj, bool value)
		{
			obj.SetValue(SupportDownloadBackTestProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetSupportDownloadBackTest(DependencyObject obj)
		{
			return (bool)obj.GetValue(SupportDownloadBackTestProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSupportProfit(DependencyObject obj, bool value)
		{
			obj.SetValue(SupportProfitProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetSupportProfit(DependencyObject obj)
		{
			return (bool)obj.GetValue(SupportProfitProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetShowPortfolioValue(DependencyObject obj, bool value)
		{
			obj.SetValue(ShowPortfolioValueProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetShowPortfolioValue(DependencyObject obj)
		{
			return (bool)obj.GetValue(ShowPortfolioValueProperty);
		}

		/// <summary>
		/// Registration uses PropertyMetadata rather than FrameworkPropertyMetadata, so none of
		/// these values inherit down the element tree. A value set on a window is not seen by its
		/// children; each element that is read must carry its own value.
		/// </summary>
		static StrategyProperty()
		{
			// Each name string must match its accessor suffix, as with GetStrategyEngine and
			// SetStrategyEngine, for XAML to resolve StrategyProperty.StrategyEngine as an
			// attribute. Registering the same name twice for this owner throws during type
			// initialization.
			StrategyEngineProperty = DependencyProperty.RegisterAttached("StrategyEngine", typeof(string), typeof(StrategyProperty), new PropertyMetadata(string.Empty));
			// Only SupportDebug, SupportExportLog and SupportQueryLogTime default to true; every
			// other bool flag here defaults to false until set.
			SupportDebugProperty = DependencyProperty.RegisterAttached("SupportDebug", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(true));
			ShowAuthorizeDownloadProperty = DependencyProperty.RegisterAttached("ShowAuthorizeDownload", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(false));
			SupportExportLogProperty = DependencyProperty.RegisterAttached("SupportExportLog", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(true));
			SupportQueryLogTimeProperty = DependencyProperty.RegisterAttached("SupportQueryLogTime", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(true));
			SupportSaveFoldedProperty = DependencyProperty.RegisterAttached("SupportSaveFolded", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(false));
			SupportSuperpositionProperty = DependencyProperty.RegisterAttached("SupportSuperposition", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(false));
			// The default must stay an int literal because the registered type is int. A default
			// of another type, such as 100000L, makes registration fail with an ArgumentException.
			StrategyLogMaxLengthProperty = DependencyProperty.RegisterAttached("StrategyLogMaxLength", typeof(int), typeof(StrategyProperty), new PropertyMetadata(100000));
			// The default is a string literal, which matches the registered string type.
			StrategyLogEllipsisProperty = DependencyProperty.RegisterAttached("StrategyLogEllipsis", typeof(string), typeof(StrategyProperty), new PropertyMetadata("..."));
			SupportShowProgressProperty = DependencyProperty.RegisterAttached("SupportShowProgress", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(false));
			// The default has to be a DownloadStrategyMode value, because WPF checks that the
			// default's type matches the registered type.
			DownloadStrategyModeProperty = DependencyProperty.RegisterAttached("DownloadStrategyMode", typeof(DownloadStrategyMode), typeof(StrategyProperty), new PropertyMetadata(DownloadStrategyMode.BackTest));
			SupportDownloadBackTestProperty = DependencyProperty.RegisterAttached("SupportDownloadBackTest", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(false));
			SupportProfitProperty = DependencyProperty.RegisterAttached("SupportProfit", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(false));
			// Adding a property takes a field, a registration line here and a matching Get/Set
			// pair. A field left unregistered stays null, and GetValue or SetValue then throws an
			// ArgumentNullException.
			ShowPortfolioValueProperty = DependencyProperty.RegisterAttached("ShowPortfolioValue", typeof(bool), typeof(StrategyProperty), new PropertyMetadata(false));
		}
	}
}
