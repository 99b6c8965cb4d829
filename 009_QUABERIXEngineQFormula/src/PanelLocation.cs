/*
 * Lists three panel positions; Top is the implicit zero, so a default PanelLocation is Top.
 */
namespace QUABERIX.Engine.QFormula
{
    public enum PanelLocation
    {
        Top,
        Bottom,
        Vol,
    }
}
