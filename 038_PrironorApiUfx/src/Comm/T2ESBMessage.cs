/*
 * Wraps a CT2BizMessage and exposes its header fields as properties and its payload sections as
 * managed byte arrays, copied to and from the native side through pinned pointers. When biz is
 * null, most property getters fall back to -1, an empty string or the request packet type, and
 * most setters and methods do nothing. A tag chooses the body section: 54 means key info, and any
 * other value means content. Every section write clears the cached MsgBody. Dispose releases biz
 * only when this instance created it.
 */
using System;
using alnonex.t2sdk;
using Prironor.Log;
using System.Runtime.InteropServices;

namespace Prironor.Api.Ufx.Comm
{
	public class T2ESBMessage : IT2ESBMessage, IDisposable
	{
		/// <summary>
		/// Becomes null after Dispose, so most members turn into no-ops or return their fallback
		/// values.
		/// </summary>
		private CT2BizMessage biz;
		/// <summary>
		/// The MsgBody getter fills this lazily from the content section, and SetKeyInfo,
		/// SetContent and ReSet clear it.
		/// </summary>
		private byte[] msgBody;
		/// <summary>
		/// Only the parameterless constructor sets this, so a message passed in from outside is
		/// never disposed here.
		/// </summary>
		private bool needDispose;

		public CT2BizMessage BizMsg { get { return biz; } }

		#region IT2Message 成员

		public byte[] MsgBuffer
		{
			get
			{
				return GetBuffer();
			}
			set
			{
				SetBuffer(value);
			}
		}

		public byte[] MsgBody
		{
			get
			{
				// After the first read the cached array is returned. A change made straight on
				// BizMsg is not seen until a section setter or ReSet clears the cache.
				if (msgBody == null)
				{
					msgBody = GetMsgBody();
				}

				return msgBody;
			}
			set
			{
				SetMsgBody(value);
			}
		}

		public byte PacketType
		{
			get { return biz == null ? (byte)BizMessagePacketType.BIZ_MESSAGE_REQUEST : (byte)biz.GetPacketType(); }
			set { if (biz != null) biz.SetPacketType((int)value); }
		}

		public int PacketID
		{
			get { return biz == null ? -1 : biz.GetPacketId(); }
			set { if (biz != null) biz.SetPacketId(value); }
		}

		public int FunctionID
		{
			get { return biz == null ? -1 : biz.GetFunction(); }
			set { if (biz != null) biz.SetFunction(value); }
		}

        public int IssueType
		{
			get { return biz == null ? -1 : biz.GetIssueType(); }
			set { if (biz != null) biz.SetIssueType(value); }
		}

		public int ReturnCode
		{
			get { return biz == null ? -1 : biz.GetReturnCode(); }
			set { if (biz != null) biz.SetReturnCode(value); }
		}

		public int ErrorNo
		{
			get { return biz == null ? -1 : biz.GetErrorNo(); }
			set { if (biz != null) biz.SetErrorNo(value); }
		}

		public string ErrorInfo
		{
			get { return biz == null ? "" : biz.GetErrorInfo(); }
			set { if (biz != null) biz.SetErrorInfo(value); }
		}

		public int SystemNo
		{
			get { return biz == null ? -1 : biz.GetSystemNo(); }
			set { if (biz != null) biz.SetSystemNo(value); }
		}

		public int SubSystemNo
		{
			get { return biz == null ? -1 : biz.GetSubSystemNo(); }
			set { if (biz != null) biz.SetSubSystemNo(value); }
		}

		public int BranchNo
		{
			get { return biz == null ? -1 : biz.GetBranchNo(); }
			set { if (biz != null) biz.SetBranchNo(value); }
		}

		public int CompanyNo
		{
			get { return biz == null ? -1 : biz.GetCompanyID(); }
			set { if (biz != null) biz.SetCompanyID(value); }
		}

		public int SenderID
		{
			get { return biz.GetSenderId(); }
			set { biz.SetSenderId(value); }
		}

		public T2ESBMessage()
		{
			biz = new CT2BizMessage();

			// These match the getters' -1 fallback, so an unset routing number reads the same with
			// or without biz.
			SystemNo = -1;
			SubSystemNo = -1;
			BranchNo = -1;
			CompanyNo = -1;
			needDispose = true;
		}

		/// <summary>
		/// needDispose stays false, so the caller still owns this biz and must dispose it.
		/// </summary>
		public T2ESBMessage(CT2BizMessage biz)
		{
			this.biz = biz;
			SystemNo = -1;
			SubSystemNo = -1;
			BranchNo = -1;
			CompanyNo = -1;
		}

		public void Dispose()
		{
			if (needDispose && biz != null)
			{
				biz.Dispose();
				biz = null;
			}
		}

		/// <summary>
		/// Pins the array for the native copy. A nonzero result from SetBuff is thrown as a
		/// T2Exception carrying that code.
		/// </summary>
		public unsafe void SetBuffer(byte[] messageBuffer)
		{
			if (biz == null)
			{
				return;
			}

			clearMsgBodyBuff();

			fixed (byte* pData = messageBuffer) 
			{
				int ret = (int)(this.biz.SetBuff(pData, messageBuffer.Length));
				if (ret != 0)
				{
					string msg = "SetBuffer 时出现错误";
					throw new T2Exception(ret, msg);
				}
			}
		}

		public unsafe byte[] GetBuffer()
		{
			if (biz == null)
			{
				return null;
			}
			//获取业务消息体当前使用大小
			int len = 0;
			// GetBuff writes the used size into len and returns the start of the native buffer. A
			// null pointer gives a null result, not an empty array.
			void* p = (biz.GetBuff(&len));
			if (p == null)
			{
				return null;
			}

			// Copying into a managed array keeps the result valid when the native buffer later
			// changes or is freed.
			byte[] msg = new byte[(int)len];
			System.Runtime.InteropServices.Marshal.Copy(new IntPtr(p), msg, 0, len);

			return msg;
		}

		public unsafe void SetKeyInfo(byte[] messageBuffer)
		{
			if (biz == null)
			{
				return;
			}

			// The cached body may now be stale, so it is dropped before the native write.
			clearMsgBodyBuff();

			fixed (byte* pData = messageBuffer)
			{
				biz.SetKeyInfo(pData, messageBuffer.Length);
			}
		}

		public unsafe byte[] GetKeyInfo()
		{
			if (biz == null)
			{
				return null;
			}

			int len = 0;
			void* p = biz.GetKeyInfo(&len);
			if (p == null)
			{
				return null;
			}
			byte[] msg = new byte[(int)len];
			System.Runtime.InteropServices.Marshal.Copy(new IntPtr(p), msg, 0, len);

			return msg;
		}

		public unsafe void SetContent(byte[] messageBuffer)
		{
			if (biz == null)
			{
				return;
			}

			clearMsgBodyBuff();

			fixed (byte* pData = messageBuffer)
			{
				biz.SetContent(pData, messageBuffer.Length);
			}
		}

		public unsafe byte[] GetContent()
		{
			if (biz == null)
			{
				return null;
			}

			int len = 0;
			void* p = biz.GetContent(&len);
			if (p == null)
			{
				return null;
			}
			
			byte[] msg = new byte[len];
			System.Runtime.InteropServices.Marshal.Copy(new IntPtr(p), msg, 0, len);

			return msg;
		}

		public void ChangeReq2AnsMessage()
		{
			if (biz == null)
			{
				Prironor.Log.NLogger.LogSysDebug("ChangeReq2AnsMessage", "biz对象空");
				return;
			}
			// A nonzero native result is thrown with the code, and a null biz is only logged.
			int ret = (int)(biz.ChangeReq2AnsMessage());
			if (ret != 0)
			{
				string errmsg = "ChangeReq2AnsMessage 设置错误原因出现错误";
				throw new T2Exception(ret, errmsg);
			}
		}

        /// <summary>
        /// Reading errors are logged and swallowed. Null is returned when the chosen section is
        /// missing or empty, and any unpacker returned should be passed to ReleaseUnPacker.
        /// </summary>
        [Obsolete]
		public IT2UnPacker GetUnPacker(int tag = 8)
		{
			IT2UnPacker packer = null;
			byte[] content = null;
			try
			{
				if (54 == tag)
				{
					content = GetKeyInfo();
				}
				else
				{
					content = GetContent();
				}
			}
			catch (Exception ex)
			{
				NLogger.LogSysError(ex, "");
			}
			if (content != null && content.Length > 0)
			{
				packer = new T2UnPacker(content);
			}

			return packer;
		}

        [Obsolete]
		public void ReleaseUnPacker(IT2UnPacker unPacker)
		{
			if (unPacker != null)
			{
				unPacker.Dispose();
			}
		}

		/// <summary>
		/// GetMsgBody(54) returns key info. GetMsgBody() and GetMsgBody(8) both return content.
		/// </summary>
		public byte[] GetMsgBody(int tag = 8)
		{
			if (54 == tag)
			{
				return GetKeyInfo();
			}
			else
			{
				return GetContent();
			}
		}

		public void SetMsgBody(byte[] msgBody, int tag = 8)
		{
			if (54 == tag)
			{
				SetKeyInfo(msgBody);
			}
			else
			{
				SetContent(msgBody);
			}
		}
		#endregion

		private void clearMsgBodyBuff()
		{
			if (msgBody != null)
			{
				msgBody = null;
			}
		}

		/// <summary>
		/// Clears the routing numbers and cache, then puts fresh empty route info on both the
		/// sender and target sides before the native reset.
		/// </summary>
		public void ReSet()
		{
			SystemNo = -1;
			SubSystemNo = -1;
			BranchNo = -1;
			CompanyNo = -1;
			clearMsgBodyBuff();

			this.biz.SetSendInfo(new CT2RouteInfo());
			this.biz.SetTargetInfo(new CT2RouteInfo());
			this.biz.ReSet();
		}
	}	
}
