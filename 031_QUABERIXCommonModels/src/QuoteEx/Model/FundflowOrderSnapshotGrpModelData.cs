/*
 * Plain data classes with no behavior nest a wrapper, a model holding a list of per-product
 * snapshots, and per-snapshot fund inflow and outflow figures split into four groups.
 */
using System;
using System.Collections.Generic;

namespace QUABERIX.Common.Models.QuoteEx.Model
{
    ///<summary>
    ///缓存命名空间：QUTE
    ///缓存键名称：FUNDFLOW_ORDER_SNAPSHOT_GRP
    ///</summary>
    public class FundflowOrderSnapshotGrpModelData
    {
        /// <summary>
        /// Stays null until assigned, since nothing here creates it.
        /// </summary>
        public FundflowOrderSnapshotGrpModel data { get; set; }

        /// <summary>
        /// 缓存命名空间：QUTE
        /// 缓存键名称：FUNDFLOW_ORDER_SNAPSHOT_GRP
        /// </summary>
        public class FundflowOrderSnapshotGrpModel
        {
            /// <summary>
            /// Not initialized, so the list is null unless set.
            /// </summary>
            public List<FundflowOrderSnapshot> fundflow_order_snapshot_grp { get; set; }

            public class FundflowOrderSnapshot
            {
                /// <summary>
                /// Snapshot members are public fields, while the two outer levels use properties.
                /// </summary>
                public String prod_code;
                public Int32 date;
                public Int32 min_time;
                /// <summary>
                /// All four groups share one type, so changing FundInOutModel changes each group.
                /// </summary>
                public FundInOutModel super_grp;
                public FundInOutModel large_grp;
                public FundInOutModel medium_grp;
                public FundInOutModel little_grp;

                public class FundInOutModel
                {
                    /// <summary>
                    /// Every figure is a 64-bit integer, with each in field paired by name with an
                    /// out field.
                    /// </summary>
                    public Int64 amount_in;
                    public Int64 turnover_in;
                    public Int64 count_in;
                    public Int64 entrust_count_in;
                    public Int64 amount_out;
                    public Int64 turnover_out;
                    public Int64 count_out;
                    public Int64 entrust_count_out;
                }
            }
        }
    }
}
