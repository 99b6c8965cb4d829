/*
 * Shapes profiling output for Json.NET: ProfileDetail pairs a ProfileTotalDetail summary with
 * per-line timing rows.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace QUABERIX.Engine.BackTesting
{
    public class ProfileDetail
    {


        /// <summary>
        /// 此行数据总耗时
        /// </summary>
        [JsonProperty(PropertyName = "Total")]
        public ProfileTotalDetail Total { get; set; }

        /// <summary>
        /// 每行耗时信息
        /// </summary>
        [JsonProperty(PropertyName = "Line_profile")]
        public List<List<String>> Line_profile { get; set; }

    }


    public class ProfileTotalDetail
    {

        public String Function { get; set; }

        public List<String> Columns { get; set; }

        public String Total_time { get; set; }

        public String unit { get; set; }

    }

}
