namespace QUABERIX.Component.Quote.Controls
{
    public partial class QuaberixMultiButton
    {
        /// <summary>Shows the grid layout chosen elsewhere (rows by columns).</summary>
        public void SetInterval(int rows, int columns)
        {
            Row = rows;
            Column = columns;
        }

        /// <summary>The multi-stock board's name for <see cref="SetInterval"/>.</summary>
        public void SetQuaberixMultiButtonCheckedStatus(int rows, int columns)
        {
            SetInterval(rows, columns);
        }
    }
}
