/*
 * Message carrying the name of a formula to delete, set when it is constructed.
 */
namespace QUABERIX.Common.Models 
{
    public class DeleteQFormulaMessage
    {
        public DeleteQFormulaMessage(string formulaName)
        {
            this.FormulaName = formulaName;
        }
        public string FormulaName
        {
            get; set;
        }
    }
}
