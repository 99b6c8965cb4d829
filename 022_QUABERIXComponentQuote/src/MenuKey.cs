/*
 * Plain holder for a menu entry's index, identifier, assembly name, full class name, display name
 * and icon resource key. It has no logic, and every property reads and writes its own backing
 * field directly.
 */
namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 菜单键值对
    /// </summary>
    public class MenuKey
    {
        #region Index - Int
        /// <summary>
        /// Defaults to 0 until assigned, while the string fields below default to null.
        /// </summary>
        private int _index;

        /// <summary>
        /// Index
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        #endregion

        #region ID - String

        private string _id;

        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion

        #region DllName - String

        /// <summary>
        /// DllName and ClassFullName are kept as unparsed strings. Nothing here checks that they
        /// name a real assembly or type.
        /// </summary>
        private string _dllName;

        /// <summary>
        /// DllName
        /// </summary>
        public string DllName
        {
            get { return _dllName; }
            set { _dllName = value; }
        }

        #endregion

        #region ClassFullName - String

        private string _classFullName;

        /// <summary>
        /// ClassFullName
        /// </summary>
        public string ClassFullName
        {
            get { return _classFullName; }
            set { _classFullName = value; }
        }

        #endregion

        #region MenuName - String

        /// <summary>
        /// Backs the Name property. The region and the doc label say MenuName, but callers reach it
        /// as Name.
        /// </summary>
        private string _menuName;

        /// <summary>
        /// MenuName
        /// </summary>
        public string Name
        {
            get { return _menuName; }
            set { _menuName = value; }
        }

        #endregion

        #region IconResourceKey - String

        private string _iconResourceKey;

        /// <summary>
        /// IconResourceKey
        /// </summary>
        public string IconResourceKey
        {
            get { return _iconResourceKey; }
            set { _iconResourceKey = value; }
        }

        #endregion
    }
}
