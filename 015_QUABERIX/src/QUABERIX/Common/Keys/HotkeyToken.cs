using System.Windows.Forms;

namespace QUABERIX.Common.Keys
{
    /// <summary>
    /// 热键token
    /// </summary>
    public class HotkeyToken
    {

    }
}
