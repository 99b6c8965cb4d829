using HSQC;

namespace Prironor.Plugins.OptionStrategy.Converts
{
    /// <summary>
    /// 期权策略组件使用的消息框，所有窗口共用一个实例
    /// </summary>
    public class MTMessageBoxAdapter : IMessageBox
    {
        private static readonly MTMessageBoxAdapter _instance = new MTMessageBoxAdapter();

        private MTMessageBoxAdapter()
        {
        }

        public static MTMessageBoxAdapter GetInstance()
        {
            return _instance;
        }
    }
}
