namespace Prironor.Plugin.UserComb.Providers
{
  /// <summary>
  /// Describes how input should be matched on possible suggestions
  /// </summary>
  public enum MatchKind
  {
    /// <summary>
    /// Input value must match beginning of any possible suggestion
    /// </summary>
    StartsWith,
    /// <summary>
    /// Input value must be contained within the possible suggestion
    /// </summary>
    Contains,
    /// <summary>
    /// Input value must match end of any possible suggestion
    /// </summary>
    EndsWith,
    /// <summary>
    /// Input value must match exactly
    /// </summary>
    Exact
  }
}
