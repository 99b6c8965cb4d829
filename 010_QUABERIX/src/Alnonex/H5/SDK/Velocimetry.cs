using System.Collections.Generic;
using System.Linq;
using h5sdkCSharp;

namespace Alnonex.H5.SDK
{
    /// <summary> 服务器地址（测速用） </summary>
    public class Endpoint
    {
        public Endpoint()
        {
        }

        internal Endpoint(CH5Endpoint endpoint)
        {
            IP = endpoint.Ip;
            Port = endpoint.Port;
            UserData = endpoint.UserData;
        }

        public string IP { get; set; }

        public ushort Port { get; set; }

        public byte[] UserData { get; set; }

        internal CH5Endpoint ToNative()
        {
            return new CH5Endpoint { Ip = IP ?? "", Port = Port, UserData = UserData ?? new byte[0] };
        }
    }

    /// <summary> 会话启动事件的附加信息 </summary>
    public class SessionExtra
    {
        /// <summary> 是否为连续超时后的恢复 </summary>
        public bool TimeOutReset { get; set; }
    }

    /// <summary> 测速管理器 </summary>
    internal class Velocimetry : IVelocimetry
    {
        private readonly CH5Velocimetry _mgrVelocimetry;
        private readonly VelocimetryCallback _callback;

        internal Velocimetry(CH5Velocimetry mgrVelocimetry)
        {
            _mgrVelocimetry = mgrVelocimetry;
            _callback = new VelocimetryCallback(this);
            _callback.OnVelocimetrySucceedEvent += (endpoint, delay, load) => OnSucceedEvent != null ? OnSucceedEvent(endpoint, delay, load) : 0;
            _callback.OnVelocimetryFailEvent += (endpoint, errorNo) => OnFailEvent != null ? OnFailEvent(endpoint, errorNo) : 0;
            _callback.OnVelocimetryCompleteEvent += () => OnCompleteEvent != null ? OnCompleteEvent() : 0;
        }

        public event OnVelocimetrySucceedEventHandler OnSucceedEvent;

        public event OnVelocimetryFailEventHandler OnFailEvent;

        public event OnVelocimetryCompleteEventHandler OnCompleteEvent;

        public void Start(List<Endpoint> endpoints, int timeout)
        {
            _mgrVelocimetry.Start(endpoints.Select(e => e.ToNative()).ToList(), timeout, _callback);
        }

        public void Stop()
        {
            _mgrVelocimetry.Stop();
        }
    }
}
