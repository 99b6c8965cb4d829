using System.Collections;

namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    ///     Define the <see cref="IComboSuggestionProvider" />.
    /// </summary>
    public interface IComboSuggestionProvider
    {
        #region Methods

        /// <summary>
        ///     The GetSuggestions.
        /// </summary>
        /// <param name="filter">The filter<see cref="string" />.</param>
        /// <returns>The <see cref="IEnumerable" />.</returns>
        IEnumerable GetSuggestions(string filter);

        /// <summary>
        ///     The GetFullCollection.
        /// </summary>
        /// <returns>The <see cref="IEnumerable" />.</returns>
        IEnumerable GetFullCollection();

        #endregion
    }
}
