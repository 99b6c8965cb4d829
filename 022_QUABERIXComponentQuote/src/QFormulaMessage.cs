using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Engine.QFormula;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Published through the event aggregator when a formula indicator is added to, removed from or
    /// redisplayed on the charts of one menu group (GroupName).
    /// </summary>
    public partial class QFormulaMessage
    {
        public QFormulaMessage(QFormulaMessageType messageType)
        {
            MessageType = messageType;
        }

        public QFormulaMessage(QFormulaMessageType messageType, IndexItem currentFormula)
            : this(messageType)
        {
            CurrentFormula = currentFormula;
            FormulaName = currentFormula?.Name;
        }

        public QFormulaMessage(QFormulaMessageType messageType, string formulaName)
            : this(messageType)
        {
            FormulaName = formulaName;
        }

        public QFormulaMessageType MessageType { get; }

        public IndexItem CurrentFormula { get; }

        public string FormulaName { get; }

        /// <summary>菜单组名 of the charts the message is for.</summary>
        public string GroupName { get; set; }
    }
}
