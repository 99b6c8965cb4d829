/*
 * Declares DataType, which numbers the displayable option fields 0 to 11, and
 * QuerySelectInfoHandler, a sender-plus-arguments callback.
 */
namespace QUABERIX.Component.Quote.Controls
{
    public enum DataType
    {
        Code = 0,
        LastPrice = 1,
        ChangePct = 2,
        LastIV = 3,
        InnerPrice = 4,
        TimePrice = 5,
        Premium = 6,
        Delta = 7,
        Gamma = 8,
        Vega = 9,
        Theta = 10,
        Rho = 11,
    }

    public delegate void QuerySelectInfoHandler(object sender, SelectedInfoArgs e);
}
