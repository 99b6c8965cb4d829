namespace QUABERIX.Common.Controls
{
    /// <summary>
    /// 多选下拉框选中项改变事件的处理委托
    /// </summary>
    public delegate void QuaberixComboBoxSelectionChangedHandler(object sender, QuaberixComboBoxSelectionChangedEventArgs e);
}
