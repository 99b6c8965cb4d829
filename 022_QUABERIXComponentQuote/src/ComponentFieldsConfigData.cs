/*
 * Holds one configuration record for quote columns: a business type, a market-code regex string
 * and a list of column definitions. Each nested FieldModel keeps its brush and width settings as
 * coded strings. The static converters on FieldModel turn those strings into ValueBrushType,
 * LableBrushType and WidthEnum values. The class does no parsing or validation of its own. The
 * converters are pure lookups that callers apply to the stored strings when they need the typed
 * value.
 */
using System.Collections.Generic;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 快捷菜单中栏位设置，管理配置文件的存储字段
    /// </summary>
    public class ComponentFieldsConfigData
    {
        #region 字段

        #region BizType - Sting

        private string _bizType;
        /// <summary>
        /// 业务类型
        /// </summary>
        public string BizType
        {
            get { return _bizType; }
            set { _bizType = value; }
        }

        #endregion

        #region MarketCodeRegex - String

        private string _marketCodeRegex;
        /// <summary>
        /// MarketCodeRegex
        /// </summary>
        public string MarketCodeRegex
        {
            get { return _marketCodeRegex; }
            set { _marketCodeRegex = value; }
        }

        #endregion

        /// <summary>
        /// Not initialised here, so Fields stays null until a caller assigns a list, and code that
        /// reads it must allow for that.
        /// </summary>
        private List<FieldModel> _fields;
        /// <summary>
        /// 字段信息列表
        /// </summary>
        public List<FieldModel> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
        #endregion

        /// <summary>
        /// 栏位信息
        /// </summary>
        public class FieldModel
        {
            #region PropertyName - String

            private string _propertyName;
            /// <summary>
            /// PropertyName
            /// </summary>
            public string PropertyName
            {
                get { return _propertyName; }
                set { _propertyName = value; }
            }

            #endregion

            #region Lable - String

            private string _lable;
            /// <summary>
            /// Lable
            /// </summary>
            public string Lable
            {
                get { return _lable; }
                set { _lable = value; }
            }

            #endregion

            #region LableBrush - String

            /// <summary>
            /// LableBrush, ValueBrush and Width hold coded strings rather than typed values. Pass
            /// them through ConvertToLableBrush, GetValueBrushType and ConvertToWidthEnum to get
            /// the enum.
            /// </summary>
            private string _lableBrush;
            /// <summary>
            /// LableBrush
            /// </summary>
            public string LableBrush
            {
                get { return _lableBrush; }
                set { _lableBrush = value; }
            }

            #endregion

            #region ValueBrush - String

            private string _valueBrush;
            /// <summary>
            /// ValueBrush
            /// </summary>
            public string ValueBrush
            {
                get { return _valueBrush; }
                set { _valueBrush = value; }
            }

            #endregion

            #region Unit - String

            private string _unit;
            /// <summary>
            /// Unit
            /// </summary>
            public string Unit
            {
                get { return _unit; }
                set { _unit = value; }
            }

            #endregion

            #region Width - String

            private string _width;

            /// <summary>
            /// Width
            /// </summary>
            public string Width
            {
                get { return _width; }
                set { _width = value; }
            }

            #endregion

            #region Precision - Integer

            /// <summary>
            /// Starts at -1 rather than 0, so an entry that never sets Precision can be told apart
            /// from one explicitly set to 0.
            /// </summary>
            private int _precision = -1;
            public int Precision
            {
                get { return _precision; }
                set { _precision = value; }
            }

            #endregion

            #region IsUserDefined - bool

            private bool _isUserDefined;
            public bool IsUserDefined
            {
                get { return _isUserDefined; }
                set { _isUserDefined = value; }
            }

            #endregion

            /// <summary>
            /// 获取栏位的ValueBrush类型
            /// </summary>
            /// <param name="valueBrush"></param>
            /// <returns></returns>
            public static ValueBrushType GetValueBrushType(string valueBrush)
            {
                // Matches only the exact strings "0" through "6". Anything else falls to Custom,
                // including null, an empty string, a padded " 1", "02" or "7". Example: "2" gives
                // ShowUpColor, while "02" gives Custom.
                switch (valueBrush)
                {
                    case "0":
                        return ValueBrushType.Normal;

                    case "1":
                        return ValueBrushType.ShowUpAndDownColor;

                    case "2":
                        return ValueBrushType.ShowUpColor;

                    case "3":
                        return ValueBrushType.ShowDownColor;

                    case "4":
                        return ValueBrushType.NormalColor;

                    case "5":
                        return ValueBrushType.BalanceColor;

                    case "6":
                        return ValueBrushType.DynamicColor;

                    default:
                        return ValueBrushType.Custom;
                }
            }

            /// <summary>
            /// 获取栏位的LableBrush类型
            /// </summary>
            /// <param name="lableBrushEnum">栏位标签brush的枚举</param>
            /// <returns></returns>
            public static LableBrushType ConvertToLableBrush(string lableBrushEnum)
            {
                // Only "0" maps to Normal. Every other value, null included, yields Custom.
                switch (lableBrushEnum)
                {
                    case "0":
                        return LableBrushType.Normal;

                    default:
                        return LableBrushType.Custom;
                }
            }

            public static WidthEnum ConvertToWidthEnum(string widthEnum)
            {
                // "1" and every unmatched value, null included, both return FullScreen, so only
                // "0" selects Normal. Example: "" or "2" gives FullScreen.
                switch (widthEnum)
                {
                    case "0":
                        return WidthEnum.Normal;
                    case "1":
                        return WidthEnum.FullScreen;
                }
                return WidthEnum.FullScreen;
            }
        }
    }
}
