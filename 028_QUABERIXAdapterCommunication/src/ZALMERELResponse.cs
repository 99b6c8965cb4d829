using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// General zalmerel response
    /// {"error_code":10001,"error_info":"参数错误","error_ext_info":null,"error_no":"LIS_Client"}
    /// </summary>
    public class ZALMERELResponse
    {

        /// <summary>
        /// Error code, 0 for normal
        /// </summary>
        [JsonProperty("error_code")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Error detail information
        /// </summary>
        [JsonProperty("error_ext_info")]
        public string ErrorExtInfo { get; set; }

        /// <summary>
        /// Error description
        /// </summary>
        [JsonProperty("error_info")]
        public string ErrorInfo { get; set; }

        /// <summary>
        /// Error system name
        /// </summary>
        [JsonProperty("error_no")]
        public string ErrorNo { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZALMERELResponse()
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
            // int.MinValue marks an error_code missing from the JSON. AuthUserLogin treats a code
            // still at int.MinValue as success and resets it to 0. A reply that carries an
            // explicit error_code keeps it, and Response is not filled.
            this.ErrorCode = int.MinValue;
            // Empty strings let callers read these fields without null checks, unless the JSON
            // sets them to null.
            this.ErrorInfo = this.ErrorNo = this.ErrorExtInfo = string.Empty;
        }

    }

    /// <summary>
    /// ZALMEREL reponse with response object
    /// </summary>
    public class ZALMERELResponse<T> : ZALMERELResponse
    {
        /// <summary>
        /// Response generic object
        /// </summary>
        public T Response { get; set; }
        /// <summary>
        /// AuthUserLogin sets Response explicitly only on its success path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZALMERELResponse()
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
        }
    }

}
