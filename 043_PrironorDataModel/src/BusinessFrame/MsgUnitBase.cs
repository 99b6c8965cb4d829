using System.Collections.ObjectModel;

namespace Prironor.DataModel.BusinessFrame
{
    /// <summary>
    /// MsgInfo, wrapper a request or resonse object.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MsgInfo<T> : IRequest
    {
        public int RequestID { get; set; }  //RequestID
        /// <summary>
        /// DataObj is a public field set in the constructor, and it can be replaced later.
        /// </summary>
        public T DataObj;
        public MsgInfo(T obj)
        {
            this.DataObj = obj;
        }
    }

    /// <summary>
    /// MsgUnitBase, wrapper a request and it's response.
    /// </summary>
    public class MsgUnitBase
    {
        public IRequest Req;    /// Request Object
        public ObservableCollection<object> Rsps; /// Response object
        public bool IsOk; /// processing result

        public MsgUnitBase()
        {
            // Rsps starts empty so responses can be added and observed at once; Req stays null and
            // IsOk false until set.
            Rsps = new ObservableCollection<object>();
        }
    }
}
