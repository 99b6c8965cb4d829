/*
 * Declares an engine contract that holds two SpreadsGroupInfo inputs, set together, and exposes
 * Calculate returning Spreads, a Spreads list and a settings dialog.
 */
namespace QUABERIX.Engine.SpreadsFormula
{
    public interface ISpreadsFormulaEngine
    {
        SpreadsGroupInfo GroupA { get; }
        SpreadsGroupInfo GroupB { get; }
        void SetGroupInfo(SpreadsGroupInfo groupA, SpreadsGroupInfo groupB);
        Spreads Calculate();
        System.Collections.Generic.List<Spreads> SpreadsList { get; }
        bool SpreadsSettingDialog();
    }
}
