/*
 * Holds one snapshot of a combination's basis values, with a timestamp decoded from a packed
 * integer. Only the four JC values are stored. The PC values are their negations, computed on
 * read, and the indexer exposes all seven by position.
 */
using System;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 一段时间内的基差数据
    /// </summary>
    public class BasisInfo
    {
        /// <summary>
        /// 组合名
        /// </summary>
        public string CombId { set; get; }

        /// <summary>
        /// 基差
        /// </summary>
        public double JC { get; set; }

        /// <summary>
        /// 基差止赢
        /// </summary>
        public double JCZX { get; set; }

        /// <summary>
        /// 基差达损
        /// </summary>
        public double JCDS { get; set; }

        /// <summary>
        /// 基差平打
        /// </summary>
        public double JCPD { get; set; }

        /// <summary>
        /// 偏差止赢
        /// </summary>
        public double PCZX { get { return -JCZX; }  }

        /// <summary>
        /// 偏差达损
        /// </summary>
        public double PCDS { get { return -JCDS; } }
                       
        /// <summary>
        /// 偏差平打
        /// </summary>
        public double PCPD { get { return -JCPD; }  }


        /// <summary>
        /// 获取数据时间
        /// </summary>
        public DateTime time { get { return _time; } }

        /// <summary>
        /// 索引
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public double this[int index]
        {
            get
            {
                // Any index outside 0..6 yields 0.0 instead of throwing.
                if (index < 0 || index > 6)
                {
                    return 0.0;
                }

                // Indexes 0–3 are the stored JC values and 4–6 their negated PC partners, e.g.
                // JCZX = 2.5 gives 2.5 at index 1 and -2.5 at index 4.
                switch (index)
                {
                    case 0:
                        return JC;
                    case 1:
                        return JCZX;
                    case 2:
                        return JCDS;
                    case 3:
                        return JCPD;
                    case 4:
                        return PCZX;
                    case 5:
                        return PCDS;
                    case 6:
                        return PCPD;
                    default: break;
                }
                return 0.0;
            }
        }

        public BasisInfo(uint time)
        {
            DateTime cur_data_time;
            // Padding to nine digits keeps a one-digit hour parseable, e.g. 93015500 becomes
            // "093015500", read as 09:30:15.500.
            string str = time.ToString("000000000");
            // The format has no date part, so the current date is used; if the parse fails, the
            // out value is DateTime.MinValue.
            DateTime.TryParseExact(str, "HHmmssfff", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out cur_data_time);           
            // From 21:00 on, the date is moved back one day, e.g. 213000000 is stamped
            // 21:30:00.000 of the previous day.
            if (cur_data_time.Hour >= 21) cur_data_time = cur_data_time.AddDays(-1); //故意设置Timestamp为1天前          
            _time = cur_data_time;
        }

        private readonly DateTime _time;      
    }
}
