/*
 * Abstract WPF UserControl base for an output panel that can append and clear output and error
 * text, show or hide its error list, output, call stack, watch and local views, and expose the
 * bound collections for them. It implements INotifyPropertyChanged through SetProperty, which
 * subclasses can route property setters through so that PropertyChanged is raised only on a real
 * change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;

namespace QUABERIX.Tool.CodeEditor
{
	public abstract class IOutputView : UserControl, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Uses object.Equals, so two nulls count as equal. Returns true only when the field was
		/// overwritten and the event raised. No caller-name attribute fills propertyName, so
		/// callers pass it. A null name reaches WPF binding as "all properties changed".
		/// </summary>
		protected bool SetProperty<T>(ref T field, T value, string propertyName = null)
		{
			if (object.Equals(field, value))
				return false;
			field = value;
			RaisePropertyChanged(propertyName);
			return true;
		}

		protected void RaisePropertyChanged(string propertyName = null)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Virtual so a subclass can act before or instead of raising the event. The
		/// null-conditional call does nothing when no handler is attached.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChanged?.Invoke(this, e);
		}

		public abstract void AppendOutputText(string text);
		public abstract void AppendErrorText(string text);
		public abstract void ClearOutput();
		public abstract void ClearError();

		public abstract bool IsErrorListViewVisible { get; set; }
		public abstract bool IsOutputViewVisible { get; set; }
		public abstract bool IsCallStackViewVisible { get; set; }
		public abstract bool IsWatchViewVisible { get; set; }
		public abstract bool IsLocalViewVisible { get; set; }

		public abstract IEnumerable<ErrorListItem> ErrorList { get; set; }
		public abstract ErrorListItem SelectedErrorListItem { get; set; }

		public abstract bool DisplayDebugButton { get; set; }

		public abstract ObservableCollection<string> CallStackList { get; set; }
		public abstract ObservableCollection<WatchObject> WatchList { get; set; }
		public abstract ObservableCollection<KeyValuePair<string, string>> LocalList { get; set; }

		public abstract bool ShowErrorList { get; set; }
	}
}
