namespace QUABERIX.Component.Quote
{
    public static partial class UserContext
    {
        private static ClaculateTemplateManager _spreadsClaculateTemplateManager;

        /// <summary>
        /// 套利计算模板管理器, loaded from the stored settings on first use
        /// </summary>
        public static ClaculateTemplateManager SpreadsClaculateTemplateManager
        {
            get
            {
                lock (_lock)
                {
                    if (_spreadsClaculateTemplateManager == null)
                    {
                        var manager = new ClaculateTemplateManager();
                        manager.LoadData();
                        _spreadsClaculateTemplateManager = manager;
                    }
                    return _spreadsClaculateTemplateManager;
                }
            }
        }
    }
}
