namespace QUABERIX.Component.Quote
{
    public static partial class UserContext
    {
        private static MenuManager _menuManager;

        /// <summary>
        /// 图表菜单项的取值管理器
        /// </summary>
        public static MenuManager MenuManager
        {
            get
            {
                lock (_lock)
                {
                    return _menuManager ?? (_menuManager = new MenuManager());
                }
            }
        }
    }
}
