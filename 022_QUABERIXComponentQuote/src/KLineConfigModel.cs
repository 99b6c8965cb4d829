/*
 * Plain serializable settings holders for the K-line chart: business type choices for general and
 * spot K-lines, the chart zoom settings, and a window number. Each property just reads and writes
 * its private backing field.
 */
using HSUCF.Log;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// K线的业务类型
    /// </summary>
    [System.Serializable]
    public class KLineBusinessTypeModel
    {
        /// <summary>
        /// This holds the default enum value until it is set.
        /// </summary>
        private BusinessType m_businessType;
        /// <summary>
        /// 业务类型
        /// </summary>
        public BusinessType BusinessType { get { return m_businessType; } set { m_businessType = value; } }
    }

    /// <summary>
    /// 现货K线的业务类型
    /// </summary>
    [System.Serializable]
    public class SpotKLineBusinessTypeModel
    {
        private BusinessType m_businessType;
        /// <summary>
        /// This is false, meaning no price adjustment, until it is set.
        /// </summary>
        private bool m_isCPR;

        /// <summary>
        /// 业务类型
        /// </summary>
        public BusinessType BusinessType { get { return m_businessType; } set { m_businessType = value; } }

        /// <summary>
        /// 价格是否复权
        /// </summary>
        public bool IsCPR { get { return m_isCPR; } set { m_isCPR = value; } }
    }

    /// <summary>
    /// K线图缩放比例设置
    /// </summary>
    [System.Serializable]
    public class KLineConfigModel
    {
        /// <summary>
        /// 是否保留图表原有缩放比例
        /// </summary>
        private bool reserveRatio;
        /// <summary>
        /// 保留尺寸
        /// </summary>
        private int lineCount;

        /// <summary>
        /// 是否保留图表原有缩放比例
        /// </summary>
        public bool KeepRecordCount
        {
            // KeepRecordCount reads and writes reserveRatio, so both names refer to one flag.
            get { return reserveRatio; }
            set { reserveRatio = value; }
        }

        /// <summary>
        /// 显示的K线条数
        /// </summary>
        public int ZoomLevel
        {
            // ZoomLevel is stored in lineCount. It is 0 until it is assigned.
            get { return lineCount; }
            set { lineCount = value; }
        }
    }

    /// <summary>
    /// This holds a single K-line window number, which is 0 by default.
    /// </summary>
    [System.Serializable]
    public class KlineWindowNumModel
    {
        /// <summary>
        /// K线窗口编号
        /// </summary>
        private int windowNum;

        /// <summary>
        /// K线窗口编号
        /// </summary>
        public int WindowNum
        {
            get { return windowNum; }
            set { windowNum = value; }
        }
    }
}
