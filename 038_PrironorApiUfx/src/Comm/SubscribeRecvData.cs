/*
 * Copies one native subscription message (topic name, filter bytes and appended data bytes) into
 * managed arrays, so the data stays readable after the native buffers are gone. Clone makes an
 * independent deep copy, and Dispose drops the buffer references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Prironor.Api.Ufx.Comm
{
      public class SubscribeRecvData : IDisposable
  {

    public string TopicName { get; internal set; }


    public byte[] FilterBuffer { get; internal set; }


    public byte[] AppendBuffer { get; internal set; }

    internal unsafe SubscribeRecvData(alnonex.mcapi.tagSubscribeRecvData lpRecvData)
    {
      this.TopicName = lpRecvData.szTopicName;
      this.FilterBuffer = new byte[lpRecvData.iFilterDataLen];
      // The native pointers must still be valid here, and each array is sized from the length the
      // struct reports.
      Marshal.Copy(new System.IntPtr((void*) lpRecvData.lpFilterData), this.FilterBuffer, 0, lpRecvData.iFilterDataLen);
      this.AppendBuffer = new byte[lpRecvData.iAppDataLen];
      Marshal.Copy(new System.IntPtr((void*) lpRecvData.lpAppData), this.AppendBuffer, 0, lpRecvData.iAppDataLen);
    }

    /// <summary>
    /// Used only by Clone, which fills every property itself.
    /// </summary>
    internal SubscribeRecvData()
    {
    }

    public void Dispose()
    {
      if (this.FilterBuffer != null)
      {
        this.FilterBuffer = (byte[]) null;
      }
      if (this.AppendBuffer != null)
      {
        this.AppendBuffer = (byte[]) null;
      }
      // The topic is reset to empty rather than null, so a disposed instance can still be cloned.
      this.TopicName = string.Empty;
    }

    public SubscribeRecvData Clone()
    {
      SubscribeRecvData subscribeRecvData = new SubscribeRecvData();
      // string.Copy throws on a null topic, but buffers that are null stay null in the clone.
      subscribeRecvData.TopicName = string.Copy(this.TopicName);
      if (this.FilterBuffer != null)
      {
        subscribeRecvData.FilterBuffer = new byte[this.FilterBuffer.Length];
        Buffer.BlockCopy((Array) this.FilterBuffer, 0, (Array) subscribeRecvData.FilterBuffer, 0, this.FilterBuffer.Length);
      }
      if (this.AppendBuffer != null)
      {
        subscribeRecvData.AppendBuffer = new byte[this.AppendBuffer.Length];
        this.AppendBuffer.CopyTo((Array) subscribeRecvData.AppendBuffer, 0);
      }
      return subscribeRecvData;
    }
  }
}
