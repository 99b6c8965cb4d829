namespace Prironor.Common.Settings
{
    /// <summary>
    /// 订阅者编号: the id each business engine subscribes and publishes under.
    /// </summary>
    public static partial class SubscriberIdDef
    {
        /// <summary>
        /// 自动交易指令执行引擎
        /// </summary>
        public const string Algo = "Algo";
    }
}
