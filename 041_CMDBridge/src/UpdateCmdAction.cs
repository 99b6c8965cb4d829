namespace CMDBridge
{
  /// <summary>
  /// What a command update changes; the values are the character codes carried by
  /// CSSTCmdDBField.UpdateTradeCmdAction, and they equal the storage layer's UpdateType values.
  /// </summary>
  public enum UpdateCmdAction
  {
    UpdateTradeCmd = (sbyte)'0',
    UpdateTradeCmdPrice = (sbyte)'1',
    UpdateTradeCmdRunStatus = (sbyte)'2'
  }
}
