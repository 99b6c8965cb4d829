using System.Collections;

namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    ///     Defines the <see cref="ISuggestionProvider" />.
    /// </summary>
    public interface ISuggestionProvider
    {
        #region Methods

        /// <summary>
        ///     The GetSuggestions.
        /// </summary>
        /// <param name="filter">The filter<see cref="string" />.</param>
        /// <returns>The <see cref="IEnumerable" />.</returns>
        IEnumerable GetSuggestions(string filter);

        #endregion
    }
}
