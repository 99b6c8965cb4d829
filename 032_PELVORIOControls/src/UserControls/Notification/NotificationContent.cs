namespace PELVORIO.Controls.UserControls.Notification
{
  /// <summary>
  /// Plain data carrier with no change notification; edits after binding will not refresh the UI.
  /// </summary>
  public   class NotificationContent
    {    /// <summary>
         /// 弹出通知的标题
         /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 弹出通知的详细信息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 通知显示的方式
        /// </summary>
        public NotificationType Type { get; set; }
    }
}
