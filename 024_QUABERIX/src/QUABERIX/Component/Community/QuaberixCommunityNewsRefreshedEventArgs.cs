namespace QUABERIX.Component.Community
{
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using QUABERIX.Component.Community.Common;

  /// <summary>
  /// Class QuaberixCommunityNewsRefreshedEventArgs.
  /// </summary>
  public class QuaberixCommunityNewsRefreshedEventArgs : RoutedEventArgs
  {
    /// <summary>
    /// The news list
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<News> newsList;

    /// <summary>
    /// Gets or sets the news list.
    /// </summary>
    /// <value>The news list.</value>
    public List<News> NewsList
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get => this.newsList;

      [MethodImpl(MethodImplOptions.NoInlining)]
      set => this.newsList = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="QuaberixCommunityNewsRefreshedEventArgs" /> class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public QuaberixCommunityNewsRefreshedEventArgs()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="QuaberixCommunityNewsRefreshedEventArgs" /> class.
    /// </summary>
    /// <param name="newsList">The news list.</param>
    /// <param name="routeEvent">The route event.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public QuaberixCommunityNewsRefreshedEventArgs(List<News> newsList, RoutedEvent routeEvent)
    {
      // The list is stored as given, not copied, so handlers and the sender share one list and
      // changes made by either are seen by both.
      this.NewsList = newsList;
      // UIElement.RaiseEvent throws when RoutedEvent is null, so the two-argument constructor is
      // the one to use when the args are passed straight to RaiseEvent.
      this.RoutedEvent = routeEvent;
    }
  }
}
