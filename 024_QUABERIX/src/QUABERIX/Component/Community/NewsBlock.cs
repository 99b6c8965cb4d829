/*
 * View-model item for one news entry, whose display text is rebuilt from the News object every
 * time Info is read. The brush is stored through the base class's GetValue and SetValue. Info
 * raises this class's own PropertyChanged event when it is assigned. News must be set before Info
 * is read.
 */
namespace QUABERIX.Component.Community
{
  using System;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  using System.Windows.Media;
  using HSUCF.WPF.Core;
  using QUABERIX.Component.Community.Common;

  /// <summary>
  /// Class NewsBlock.
  /// </summary>
  public class NewsBlock : ViewModelBase, INotifyPropertyChanged
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PropertyChangedEventHandler propertyChanged;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private News news;
    private string info;

    /// <summary>
    /// Gets or sets the current information brush.
    /// </summary>
    /// <value>The current information brush.</value>
    public Brush CurrentInfoBrush
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.GetValue(() => this.CurrentInfoBrush);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.SetValue(() => this.CurrentInfoBrush, value);
      }
    }

    /// <summary>
    /// Occurs when [property changed].
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged { [MethodImpl(MethodImplOptions.NoInlining)]add => this.propertyChanged += value; [MethodImpl(MethodImplOptions.NoInlining)]remove => this.propertyChanged -= value; }

    /// <summary>
    /// Gets or sets the news.
    /// </summary>
    /// <value>The news.</value>
    public News News
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get => this.news;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set => this.news = value;
    }

    /// <summary>
    /// Gets or sets the information.
    /// </summary>
    /// <value>The information.</value>
    public string Info
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        var rand = new Random();
        // Formats the date as month-day with the title attached directly, so 5 March and "Update"
        // give "03-05Update". rand.Next(5) returns 0 to 4: the three even results add nothing and
        // the two odd results append three spaces, so repeated reads can return different strings.
        return this.News.DateTime.ToString("MM-dd") + this.News.Title + (rand.Next(5) % 2 == 0 ? "" : "   ");
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.info = value;
        if (this.propertyChanged != null)
        {
          // The event is raised on every assignment, whether or not the value changed.
          this.propertyChanged(this, new PropertyChangedEventArgs("Info"));
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public NewsBlock()
    {
    }
  }
}
