namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    /// <summary>
    /// One page of a back-test's log. Code 1 means a page came back; Offset is where the next
    /// page starts.
    /// </summary>
    public class LogResponse
    {
        [Newtonsoft.Json.JsonProperty("error_no")]
        public int ErrorNo
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("error_info")]
        public string ErrorInfo
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("code")]
        public int Code
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("data")]
        public string Data
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("offset")]
        public int Offset
        {
            get; set;
        }

        /// <summary>
        /// The log is complete: no page follows.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("is_end")]
        public bool IsEnd
        {
            get; set;
        }
    }

    /// <summary>
    /// The error log of a back-test. Code 1 means the back-test failed and Data holds the error.
    /// </summary>
    public class ErrorLogResponse
    {
        [Newtonsoft.Json.JsonProperty("error_no")]
        public int ErrorNo
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("error_info")]
        public string ErrorInfo
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("code")]
        public int Code
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("data")]
        public string Data
        {
            get; set;
        }
    }
}
