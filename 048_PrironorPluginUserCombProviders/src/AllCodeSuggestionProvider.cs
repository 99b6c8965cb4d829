/*
 * Supplies autocomplete suggestions by filtering a collection of market snapshot records on their
 * Code text. The constructor loads the collection from the public data service and starts with
 * case-insensitive matching, Contains matching and a limit of ten. Setting IgnoreCase chooses the
 * string comparison, and setting MatchKind chooses which of the four match helpers GetSuggestions
 * applies. Both must be set before filtering, which the constructor does. Every property setter
 * raises PropertyChanged with that property's name.
 */
namespace Prironor.Plugin.UserComb.Providers
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.ComponentModel;
  using System.Collections.ObjectModel;
  using Prironor.CustomControls;

  public class AllCodeSuggestionProvider : CustomControls.MTControl.ISuggestionProvider, INotifyPropertyChanged
  {
    /// <summary>
    /// Match helper chosen by the MatchKind setter. It stays null until MatchKind is first
    /// assigned, which the constructor does before any filtering.
    /// </summary>
    Func<string, string, bool> filterFunc;
    #region Properties

    private ObservableCollection<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot> _AllCode;

    /// <summary>
    /// Gets or sets the list of possible suggestions
    /// </summary>
    public ObservableCollection<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot> AllCode
    {
      get { return _AllCode; }
      private set { _AllCode = value; }
    }

    private bool _AllowEmptyFilter;
    /// <summary>
    /// Gets or sets whether suggestions should be in case of an empty filter input
    /// </summary>
    public bool AllowEmptyFilter
    {
      get { return _AllowEmptyFilter; }
      set { _AllowEmptyFilter = value; RaisePropertyChanged("AllowEmptyFilter"); }
    }

    private string _LastFilter;
    /// <summary>
    /// Gets or sets the last filter.
    /// </summary>
    /// <value>
    /// The last filter.
    /// </value>
    public string LastFilter
    {
      get { return _LastFilter; }
      set { _LastFilter = value; RaisePropertyChanged("LastFilter"); }
    }

    private int _MaxSuggestionCount;
    /// <summary>
    /// Maximum count of suggestions returned by the provider
    /// </summary>
    public int MaxSuggestionCount
    {
      get { return _MaxSuggestionCount; }
      set { _MaxSuggestionCount = value; RaisePropertyChanged("MaxSuggestionCount"); }
    }

    private bool _IgnoreCase;
    /// <summary>
    /// Gets or sets whether the filtering is case sensitve
    /// </summary>
    public bool IgnoreCase
    {
      get { return _IgnoreCase; }
      // Keeps stringComparison in step with the flag, so every match helper compares with or
      // without case from the next call on.
      set { _IgnoreCase = value; RaisePropertyChanged("IgnoreCase"); this.stringComparison = value ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture; }
    }

    #region PropertyChanged implementation

  public event PropertyChangedEventHandler PropertyChanged;
    public void RaisePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion

    #endregion

    #region AutoCompleteSource specific methods including the main GetSuggestions

    bool Contains(string source, string value)
    {
      if (source == null || value == null) return false;
      return (source.IndexOf(value, this.stringComparison) > -1);
    }

    bool EndsWith(string source, string value)
    {
      if (source == null || value == null) return false;
      return (source.EndsWith(value, this.stringComparison));
    }

    bool Exact(string source, string value)
    {
      // Unlike the other helpers, string.Equals needs no null guard: two nulls compare equal, and
      // one null against text gives false.
      return string.Equals(source, value, this.stringComparison);
    }

    bool StartsWith(string source, string value)
    {
      if (source == null || value == null) return false;
      return (source.StartsWith(value, this.stringComparison));
    }

    #region ISuggestionProvider Members

    StringComparison stringComparison;

    /// <summary>
    /// Gets the suggestions.
    /// </summary>
    /// <param name="filter">The filter.</param>
    /// <returns></returns>
    public IEnumerable GetSuggestions(string filter)
    {
      // Recorded and announced on every call, even when the result below is null.
      LastFilter = filter;

      // A filter of only spaces counts as empty and never reaches the match helpers.
      if (string.IsNullOrWhiteSpace(filter))
      {
        if (this.AllowEmptyFilter == false)
          return null;

        // With empty input allowed, the first MaxSuggestionCount records are returned in
        // collection order. A count of zero or less yields an empty list.
        return this.AllCode.Take(this.MaxSuggestionCount).ToList();
      }

      // Matches against each record's Code. Example: with Contains, case ignored and a limit of
      // ten, the filter "60" returns the first ten records whose Code holds "60" anywhere. ToList
      // copies the result, so later changes to AllCode do not alter it.
      return this.AllCode.Where(x => filterFunc(x.Code, filter)).Take(this.MaxSuggestionCount).ToList();
    }

    #endregion
    MatchKind _MatchKind;
    /// <summary>
    /// Gets or sets the AutoComplte behaviour
    /// </summary>
    public MatchKind MatchKind
    {
      get { return _MatchKind; }
      set
      {
        _MatchKind = value; RaisePropertyChanged("MatchKind");
        switch (value)
        {
          case MatchKind.Contains:
          // The default label shares the Contains branch, so any value outside the four named
          // kinds also matches by Contains.
          default:
            filterFunc = Contains;
            break;
          case MatchKind.EndsWith:
            filterFunc = EndsWith;
            break;
          case MatchKind.Exact:
            filterFunc = Exact;
            break;
          case MatchKind.StartsWith:
            filterFunc = StartsWith;
            break;
        }
      }
    }
    #endregion

    #region ctor
    /// <summary>
    /// Initializes a new instance of the <see cref="AllCodeSuggestionProvider"/> class.
    /// </summary>
    public AllCodeSuggestionProvider()
    {
      this.IgnoreCase = true;
      this.MatchKind = MatchKind.Contains;
      this.MaxSuggestionCount = 10;
      this.AllCode = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetAllMarketCode();
    }

    #endregion
  }
}
