/*
 * Receives subscription pushes from the SDK by overriding its callback base class and forwards
 * them to two public delegates. OnReceived copies the native payload into a managed array and
 * wraps the receive metadata before invoking OnReceivedPubMsgEvent, while OnRecvTickMsg hands the
 * tick text straight through.
 */
using alnonex.mcapi;
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Comm
{
    public class T2SubCallback : CT2SubCallbackInterface
    {
        public OnReceivedPubMsgEventHandler OnReceivedPubMsgEvent;
        public OnRecvTickMsgEventHandler OnRecvTickMsgEvent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override unsafe void OnReceived(CT2SubscribeInterface lpSub, int subscribeIndex, void* lpData, int nLength, tagSubscribeRecvData lpRecvData)
        {
            Byte[] data = new Byte[nLength];
            System.Runtime.InteropServices.Marshal.Copy(new IntPtr(lpData), data, 0, nLength);

            SubscribeRecvData recvData = new SubscribeRecvData(lpRecvData);

            OnReceivedPubMsgEvent?.Invoke(subscribeIndex, data, recvData);
            // The wrapper is disposed as soon as the handler returns, so a handler that keeps
            // recvData holds a disposed object.
            recvData.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnRecvTickMsg(CT2SubscribeInterface lpSub, int subscribeIndex, string TickMsgInfo)
        {
            OnRecvTickMsgEvent?.Invoke(subscribeIndex, TickMsgInfo);
        }
    }
}
