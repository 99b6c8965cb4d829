/*
 * Carries a single settable theme name as a message object.
 */
namespace QUABERIX.Common.Models {
    /// <summary>
    /// 主题变换消息
    /// </summary>
    public class ThemeChangedMessage {
        public string ThemeName {
            get;
            set;
        }
    }
}
