/*
 * Holds one received record together with a response message as a single queue item; both
 * properties are plain settable references with no checks.
 */
using Alnonex.H5.SDK;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    /// <summary>
    /// 接收到的逐笔数据
    /// </summary>
    public class RecordQueueModel
    {
        private IRecord record;
        public IRecord Record
        {
            get { return record; }
            set { record = value; }
        }
        private IHsCommMessage response;
        public IHsCommMessage Response
        {
            get { return response; }
            set { response = value; }
        }
    }
}
