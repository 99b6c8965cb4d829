using System;
using System.Collections.Generic;
using static Alnonex.H5.SDK.H5SDK;
using Alnonex.H5.SDK;
namespace Alnonex.H5.SDK {
	/// <summary> 批量应答消息接口 </summary>
	public interface IAnsBatch {
		/// <summary> 单包批量消息中包含的消息个数 </summary>
		int MessageCount {
			// Count of messages packed in one batch package.
			get;
		}
		/// <summary>
		/// Returns one message from the batch; MessageCount gives how many there are.
		/// </summary>
		IHsCommMessage GetMessage(int index);
	}
	/// <summary> 具有同步应答性的请求响应基类 </summary>
	public interface IAnsweredResult {
		/// <summary> 是否有错误 </summary>
		bool HasError {
			// Check this before reading the other result properties.
			get;
		}
		/// <summary> 错误信息 </summary>
		string Error {
			// Text describing the failure when HasError is true.
			get;
		}

	}
	/// <summary>
	/// Result set read as a cursor: Next returns false when it cannot advance, and IsEOF and
	/// IsEmpty let a caller stop or skip.
	/// </summary>
	public interface IBizResultSet {
		bool IsEmpty {
			get;
		}
		bool IsEOF {
			get;
		}
		/// <summary>
		/// Number of rows in the result set.
		/// </summary>
		int Lines {
			get;
		}
		IHsCommTagItem GetItem(int fieldTag);
		/// <summary>
		/// The bool return is what a read loop should stop on.
		/// </summary>
		bool Next();
		bool IsExist(int fieldTag);
		/// <summary>
		/// Call before GetPureTag to start walking tags from the first one.
		/// </summary>
		void BeginTour();
		/// <summary>
		/// The tag id comes back as ushort here, while IRecord.GetTag returns an int tag id;
		/// callers that share code between the two must convert.
		/// </summary>
		IHsCommTagItem GetPureTag(out ushort tagID);
	}
	/// <summary> 用于管理接收的子消息集合 </summary>
	public interface IGroup : IDisposable {
		/// <summary> 子消息数量 </summary>
		int RecordCount {
			get;
		}
		/// <summary>
		/// This obsolete marking only raises a warning; RecordCount is the replacement.
		/// </summary>
		[Obsolete("建议使用RecordCount属性替代")]
		int GetRecordCount();
		/// <summary> 据下标获取子消息 </summary>
		/// <param name="num">子消息下标</param>
		/// <returns>子消息IRecord</returns>
		IRecord GetRecord(int num);
		/// <summary> 增加一个子消息 </summary>
		/// <returns>子消息IRecord</returns>
		IRecord AddRecord();
		/// <summary> 增加指定个数的子消息 </summary>
		/// <param name="count">增加的子消息数量</param>
		void AddRecords(int count);
	}
	/// <summary> H5.SDK接口 </summary>
	public interface IH5SdkAdapter {
		/// <summary> 获取SDK的版本号 </summary>
		string Version {
			get;
		}

		/// <summary>
		/// Build the options with this call and pass them to CreateSession.
		/// </summary>
		ISessionOptions CreateSessionOptions();

		/// <summary> 创建新的会话(异步创建，同步返回，不论创建是否成功都有返回) </summary>
		/// <param name="sessionOptions">H5通讯会话参数集</param>
		/// <param name="customerTimerOut">自定义超时(单位毫秒)[客户端通过此值控制收包超时,正整数时,应大于socket超时时间2000毫秒]</param>
		/// <param name="waitTime">发起一次重连前的等待时间(单位毫秒)</param>
		/// <param name="appKey">应用appkey，校验该SDK的合法用户(必须，若为null时该SDK等同不合法用户)</param>
		/// <param name="appSecret">应用appSecret，校验该SDK的合法用户(必须，若为null时该SDK等同不合法用户)</param>
		/// <returns>H5通讯会话接口 返回值不为null，但如果创建会话失败，将在ISession的OnErrorEvent中报告错误，详情请参考该事件的说明</returns>
		ISession CreateSession(ISessionOptions sessionOptions, int customerTimerOut, int waitTime, string appKey, string appSecret);

		/// <summary> 获取测速管理接口 </summary>
		/// <returns>ISpeedtest 塞则返回null</returns>
		IVelocimetry CreateVelocimetry();

		/// <summary> 启动全部会话(异步) </summary>
		/// <param name="isAsync">是否异步启动会话，true异步, false同步</param>
		/// <returns>电投成功返回0，失败返回其它SDK错误码 电投处理等待H5SDK故障恢复机制比较耗时，电投提交后不会立即返回，一般会等待一段时间，UI层应考虑响应时间</returns>
		int StartAllSessions(bool isAsync = false);
		/// <summary> 停止全部会话(异步) </summary>
		/// <returns>电投成功返回0，失败返回其它SDK错误码</returns>
		int StopAllSessions();

		/// <summary> 设置数据存储路径 </summary>
		/// <param name="path">数据存储目录，如果为null使用默认[可执行文件的目录]/hsdata</param>
		void SetH5DataPath(string path);

		/// <summary> 设置日志存储路径 </summary>
		/// <param name="path">日志目录，如果为null默认在数据存储路径中新建log目录/XXXXXXXX/Log</param>
		void SetH5LogPath(string path);

		/// <summary> 设置协议文件所在的父路径绝对路径(如果使用distProperties.xml做为协议文件，此目录应该包括它;如果使用h5sdk.xml做为协议文件，使用InitSdkParams.xml做为配置文件，此目录应该包括这两个文件) </summary>
		/// <param name="path">配置目录</param>
		void SetH5SdkParamPath(string path);

		/// <summary> 设置代理类型以及服务器信息 </summary>
		/// <param name="type">代理类型</param>
		/// <param name="ip">代理服务器IP</param>
		/// <param name="port">代理服务器端口</param>
		/// <param name="username">用户名</param>
		/// <param name="password">密码</param>
		void SetH5SdkProxyOption(SDKProxyType type, string ip, ushort port, string username, string password);
	}
	/// <summary>
	/// Looks up field and function names and types for a given business module id; every lookup
	/// needs that module id.
	/// </summary>
	public interface IHsComMessageFactory {
		/// <summary> 获取一个ESB消息 </summary>
		IHsCommMessage GetESBMsg();
		/// <summary> 根据字段id获取字段名 </summary>
		string GetFieldNameByID(int fieldID, int bizModulID);
		/// <summary> 根据字段名获取字段id </summary>
		int GetFieldIDByName(string fieldName, int bizModulID);
		/// <summary> 获取字段的数据类型 </summary>
		int GetFieldType (int bizModulID, int tagID);
		/// <summary> 获取子结构中的字段类型 </summary>
		int GetElementType (int bizModulID, int tagID, int index);
		/// <summary> 根据业务功能号和包类型获取业务功能名称 </summary>
		string GetFuncNameByID(int funcId, int packetType, int bizModulID);
		/// <summary> 根据业务功能号获取业务功能注释 </summary>
		string GetFuncNote(int funcId, int packetType, int bizModulID);
	}
	/// <summary> 通信数据包，alnonex的通信数据包定义，包含一个头、一个主体以及任意数量的子体（网络传输时，只传输头+主体的内容） </summary>
	public interface IHsCommMessage : IDisposable {
		/// <summary>功能号</summary>
		uint FunctionID {
			get ;
			set ;
		}
		/// <summary>包类型:1,2,3,6,7,11,12</summary>
		uint PacketType {
			// Only the packet type values listed above are used by this message.
			get;
			set;
		}
		/// <summary>业务号</summary>
		uint BizID {
			get;
			set;
		}
		/// <summary>
		/// Unlike FunctionID, PacketType and BizID, the error number and text can only be read, not
		/// set on the message.
		/// </summary>
		uint ErrorNo {
			get;
		}
		string ErrorInfo {
			get;
		}
		/// <summary> 根据TAG获取主体字段 </summary>
		/// <param name="fieldTag">主体字段的TAG</param>
		/// <returns>IHsCommTagItem</returns>
		IHsCommTagItem GetItem(int fieldTag);
		IBizResultSet GetBizResultSet(int fieldTag);
		/// <summary> 判断是否包含某个字段(TAG)的数据 </summary>
		/// <param name="fieldTag">字段的TAG</param>
		/// <returns>true:包含 false:不包含</returns>
		bool IsExist(int fieldTag);
		/// <summary> 删除子消息 </summary>
		/// <param name="fieldTag">子消息的groupTag标识</param>
		void RemoveTag(int fieldTag);
		/// <summary> 增加子消息组，使用返回的IGroup增加子消息 </summary>
		/// <param name="groupTag">子消息的TAG标识</param>
		/// <returns>IGroup接口</returns>
		IGroup SetGroup(int groupTag);
		/// <summary> 获取子消息组 </summary>
		/// <param name="groupTag">子消息的TAG</param>
		/// <returns>IGroup接口，可读</returns>
		IGroup GetGroup(int groupTag);
		/// <summary> 根据序列化之后的buffer内容创建H5通讯包 </summary>
		/// <param name="msgBuffer">序列化后的消息内容</param>
		void SetBuffer(byte[] msgBuffer);
		/// <summary> 获取本H5通讯包的序列化buffer内容 </summary>
		/// <returns>序列化内容的buffer</returns>
		byte[] GetBuffer();
		/// <summary> 设置时间戳,用于请求应答匹配过程 </summary>
		void AddTimeStamp(string timeStamp);
		/// <summary> 设置Track数据,用于服务器回传标示请求包中的需求信息 </summary>
		void AddTrack(string track);
		/// <summary> 设置Track数据,用于服务器回传标示请求包中的需求信息 </summary>
		void AddIntTrack(int track);
		/// <summary> 获取包头 </summary>
		IRecord GetHead();
		/// <summary> 获取包体 </summary>
		IRecord GetBody();
		/// <summary>
		/// Returns a new message object; the source message stays usable on its own.
		/// </summary>
		IHsCommMessage Clone();
		IHsCommMessage Duplicate();
		/// <summary> 拷贝另一个包中的数据到当前包 </summary>
		void CopyFrom(IHsCommMessage hsMessage);
		/// <summary> 清除包内所有数据 </summary>
		void Clear();
		/// <summary> 获取消息内部的错误信息 </summary>
		string GetLastErrInfo();
		/// <summary>
		/// The true flag makes any call to this member a compile error rather than a warning, so
		/// callers must already use the adapter-level lookup.
		/// </summary>
		[Obsolete("请使用IH5SdkAdapter的H5GetErrorStringByErrorNo方法获取错误信息",true)]
		string H5GetErrorStringByErrorNo(int errorNo);
	}
	/// <summary> 通讯包中的字段中的字段项，表示包中的一个或者一组相同的字段 </summary>
	public interface IHsCommTagItem : IDisposable {
		/// <summary> 获取TAG的元素个数 </summary>
		int Count {
			get; 
		}
		/// <summary> 获取数据小数点后位数 </summary>
		int Shift {
			get;
		}
		/// <summary> 申明该字段的类型是否为双精度类型 </summary>
		bool IsDouble {
			get;
		}
		/// <summary> 获取字段值,当不指定索引时，默认取第一个元素值。 </summary>
		/// <returns>字节类型的字段值</returns>
		byte GetInt8(int index = 0);
		/// <summary> 获取字段值,当不指定索引时，默认取第一个元素值。 </summary>
		/// <returns>整数字段值</returns>
		ushort GetInt16(int index = 0);
		/// <summary> 获取字段值,当不指定索引时，默认取第一个元素值。 </summary>
		/// <returns>整数字段值</returns>
		uint GetInt32(int index = 0);
		/// <summary> 获取字段值,当不指定索引时，默认取第一个元素值。 </summary>
		/// <returns>整数字段值</returns>
		ulong GetInt64(int index = 0);
		/// <summary> 获取字段值,当不指定索引时，默认取第一个元素值。 </summary>
		/// <returns>双精度字段值</returns>
		double GetDouble(int index = 0);
		/// <summary> 获取字段值,当不指定索引时，默认取第一个元素值。 </summary>
		/// <returns>字符串类型的字段值</returns>
		string GetString(int index = 0);
		/// <summary> 获取数据长度,当不指定索引时，默认取第一个元素值。 </summary>
		/// <returns>字段值长度</returns>
		int GetRawDataLen(int index = 0);
		/// <summary> 获取字段值,当不指定索引时，默认取第一个元素值。 </summary>
		/// <returns>字符串类型的字段值</returns>
		byte[] GetRawData(int index = 0);

		/// <summary> 设置字段值,当不指定索引时，默认设置第一个元素值，如果不存在，则自动增加一个元素 </summary>
		void SetInt8(byte value, int index = 0);
		/// <summary> 设置字段值,当不指定索引时，默认设置第一个元素值，如果不存在，则自动增加一个元素 </summary>
		void SetInt16(ushort value, int index = 0);
		/// <summary> 设置字段值,当不指定索引时，默认设置第一个元素值，如果不存在，则自动增加一个元素 </summary>
		void SetInt32(uint value, int index = 0);
		/// <summary> 设置字段值,当不指定索引时，默认设置第一个元素值，如果不存在，则自动增加一个元素 </summary>
		void SetInt64(ulong value, int index = 0);
		/// <summary> 设置字段值,当不指定索引时，默认设置第一个元素值，如果不存在，则自动增加一个元素 </summary>
		void SetDouble(double value, int index = 0);
		/// <summary> 设置字段值,当不指定索引时，默认设置第一个元素值，如果不存在，则自动增加一个元素 </summary>
		void SetString(string value, int index = 0);
		/// <summary> 设置字段值,当不指定索引时，默认设置第一个元素值，如果不存在，则自动增加一个元素 </summary>
		void SetRawData(byte[] value, int index = 0);

		/// <summary> 跳到第一个位置 </summary>
		/// <returns>成功则返回True，否则返回False</returns>
		bool First();
		/// <summary> 跳到下一个位置(后移一个) </summary>
		/// <returns>如果超出个数范围，返回Flase，否则返回True</returns>
		bool Next();
		/// <summary> 设置IPV4位置 </summary>
		/// <param name="value">字符串IP地址</param>
		void SetIPV4(string value);
		/// <summary> 设置IPV6位置  </summary>
		/// <param name="value">字符串IP地址</param>
		void SetIPV6(string value);
		/// <summary> 设置MAC地址  </summary>
		/// <param name="value">字符串Mac地址</param>
		void SetMac(string value);
		/// <summary> 获取ipv4  </summary>
		string GetIPV4();
		/// <summary> 获取ipv6  </summary>
		string GetIPV6();
		/// <summary> 获取MAC地址  </summary>
		string GetMac();
		/// <summary>
		/// Only a warning; Count is the replacement for reading the number of elements.
		/// </summary>
		[Obsolete("建议使用Count属性获得数组内成员个数")]
		int GetCount();
		/// <summary>
		/// Only a warning; Shift is the replacement for the decimal places defined in the template.
		/// </summary>
		[Obsolete("建议使用Shift属性获取在模板里定义的小数位数")]
		int GetShift();
		/// <summary> 判断是否为该指针定位到的元素 </summary>
		bool IsExist(int index = 0);
		/// <summary> 取得数据类型 </summary>
		int GetValueType(int index = 0);
	}
	/// <summary> 登录应答消息接口 </summary>
	public interface ILoginAnsInfo : IAnsweredResult {
		/// <summary> 登陆用户名 </summary>
		string UserName {
			get;
		}
		/// <summary> 新令牌 </summary>
		string Token {
			get;
		}
		/// <summary>
		/// 交易所返回的ID，券商后台ID
		/// </summary>
		string AuthId {
			get;
		}
		/// <summary>
		/// 认证字符
		/// </summary>
		string AuthString {
			get;
		}

	}
	/// <summary> 用于管理通讯包的头，主体，以及子体的结构 </summary>
	public interface IRecord : IDisposable {
		/// <summary> 根据字段TAG获取字段值 </summary>
		/// <param name="fieldTag">字段TAG</param>
		/// <returns>IHsCommTagItem，如果该TAG未定义，则返回null</returns>
		IHsCommTagItem GetItem(int fieldTag);
		/// <summary> 获取一个子消息组 </summary>
		/// <param name="groupTag">子消息组的TAG</param>
		/// <returns>IGroup</returns>
		IGroup GetGroup(int groupTag);
		/// <summary> 获取定点小数的有效小数位数 </summary>
		/// <param name="fieldTag">定点小数字段的TAG</param>
		/// <returns>有效小数位数</returns>
		int GetShift(int fieldTag);
		/// <summary> 开始遍历，定位到第一个TAG节点 </summary>
		void BeginTour();
		/// <summary> 获取数据目录表中的数据，同时返回其TAG位置，遍历数据前，确保已经调用了BeginTour方法 </summary>
		/// <param name="tagID">当前TAG的位置</param>
		/// <param name="isGroup">当前TAG是否是一个子消息组</param>
		/// <param name="group">如果是子消息组，则将子消息组对应的IGroup赋值到此变量</param>
		/// <returns>IHsCommTagItem 如果遍历到达尾部，则返回null</returns>
		IHsCommTagItem GetTag(out int tagID, out bool isGroup, out IGroup group);
		/// <summary> 增加一个子消息组 </summary>
		/// <param name="groupTag">子消息组的TAG</param>
		/// <returns>IGroup接口</returns>
		IGroup SetGroup(int groupTag);
		/// <summary>
		/// Fields and groups are removed through separate calls, one for a field tag and one for a
		/// group tag.
		/// </summary>
		void RemoveTag(int fieldTag);
		void RemoveGroup(int groupTag);
		/// <summary> 判断是否为浮点数 </summary>
		/// <param name="fieldTag">字段TAG</param>
		/// <returns>是否为浮点数</returns>
		bool IsDouble(int fieldTag);
		/// <summary> 判断某个字段是否存在 (如果是子消息的场合，则判断所有子消息中是否有该TAG的字段) </summary>
		/// <param name="fieldTag">字段TAG</param>
		bool IsExist(int fieldTag);
		/// <summary>
		/// A narrower check than IsExist, which also searches the fields of all sub messages.
		/// </summary>
		bool IsExistPure(int fieldTag);
		/// <summary> 判断某个子消息组是否存在 </summary>
		/// <param name="groupTag">子消息组TAG</param>
		bool IsExistSequence(int groupTag);
		/// <summary> 拷贝内存中的数据到当前实例 </summary>
		/// <param name="record">源IRecord</param>
		void CopyFrom(IRecord record);
	}
	/// <summary> 注册账户应答消息接口 </summary>
	public interface IRegisterAnsInfo : IAnsweredResult {
		/// <summary> 账户名 </summary>
		string UserName {
			get;
		}
		/// <summary> 账户密码 </summary>
		string Password {
			get;
		}

	}
	/// <summary>
	/// 通信通道
	/// </summary>
	public interface ISession : IDisposable {
		/// <summary>
		/// Connected and Logon are separate flags, so a session can be connected without being
		/// logged on.
		/// </summary>
		bool Connected {
			get;
		}
		bool Logon {
			get;
		}
		string PeerIP {
			get;
		}
		/// <summary>
		/// Port of the peer, held in a ushort, so it is always 0 to 65535.
		/// </summary>
		ushort PeerPort {
			get;
		}
		/// <summary> 行情吸纳入压测值()(要在SDK初始化之前设置才有效) </summary>
		int QuoteLevelTag {
			get;
			set;
		}
		/// <summary>
		/// The options this session was created with.
		/// </summary>
		ISessionOptions Options {
			get;
		}
		/// <summary> 会话状态 </summary>
		SESSION_STATUS Status {
			get;
		}
		#region event
		event OnStartEventHandler OnStartEvent;
		event OnReceivedEventHandler OnReceivedEvent;
		event OnCloseEventHandler OnCloseEvent;
		event OnErrorEventHandler OnErrorEvent;
		event OnCoreEventHandler OnCoreEvent;
		event OnRequestTimeOutEventHandler OnRequestTimeOutEvent;
		#endregion
		IHsCommMessage CreateMessage(int businessId, int functionId, int packetType = 0);
		/// <summary>
		/// The default timeout is 10000 milliseconds, which is 10 seconds.
		/// </summary>
		IHsCommMessage SyncCall(IHsCommMessage request, int timeout = 10000);
		
		/// <summary> 同步加锁发送消息，保证服务端按发送顺序收到 </summary>
		/// <param name="timeout">当前接口不生效，设置会话参数时设置</param>
		IHsCommMessage SyncCallWithLock(IHsCommMessage request, int timeout = 10000);
		void AsyncSend(IHsCommMessage request);
		IHsComMessageFactory GetMessageFactory();
		/// <summary>
		/// This overload connects to the given address; the parameterless one takes no address, so
		/// it relies on addresses set elsewhere.
		/// </summary>
		void AsyncConnect (string ip, ushort port);
		void AsyncConnect ();
		/// <summary>
		/// Returns a long feature value for one business, function and packet type combination.
		/// </summary>
		long GetTemplateFeature (int businessId, int functionId, int packetType);
		/// <summary> 创建批量应答包 </summary>
		IHsCommMessage CreateBatchMessage();
		/// <summary> 增加批量包 </summary>
		int AddMessagetoBatch(IHsCommMessage request, IHsCommMessage batchMsg);
		/// <summary> 获取批量应答中消息数 </summary>
		IAnsBatch GetBatchInfo(IHsCommMessage batchMsg);
		#region 增强功能接口

		#region 需要手机编号进行认证的用户使用的SDK功能
		/// <summary>
		/// The returned result carries HasError and Error, so registration failure is reported
		/// there rather than by an exception from this signature.
		/// </summary>
		IRegisterAnsInfo RegisterUser(string userName, string password, string phone, string email);
		/// <summary> IMEI登录接口（使用用户名与密码登入） </summary>
		ILoginAnsInfo LoginByUser(string userName, string password, string imei = null);
		/// <summary> IMEI登录接口（使用令牌登入） </summary>
		ILoginAnsInfo LoginByToken(string token, string auth_id, string imei = null);
		 
		#endregion

		/// <summary> 增加服务器地址的IP和端口列表，以供重连时使用(需要调用ReConnect接口才生效)  </summary>
		/// <param name="index">当前连接的索引</param>
		/// <returns>成功则返回0，否则返回SDK错误码</returns>
		int SwitchConnectIndex(int index);
		/// <summary> 增加服务器地址的IP和端口列表，以供重连时使用  </summary>
		/// <param name="ipaddr">IP地址</param>
		/// <param name="port">端口</param>
		/// <returns>成功将返回一个大于等于0的索引号，以便以后使用，若为-22时表示跳过该服务器，否则表示出错误了</returns>
		int AddIpAndPort(string ipaddr, ushort port);
		
		/// <summary> 修改服SessionOptions中服务器ip，端口  </summary>
		int ChangeIpAndPort(int index, string ipaddr, ushort port);

		/// <summary> 通过序号index来获取想要的服务器的ip，port  </summary>
		int GetIpAndPort(int index, ref string ipaddr, ref ushort port);
		
		/// <summary> 获取服务器列表总个数  </summary>
		int GetAddressCount();
		/// <summary> 发起SPP256标准登出请求 </summary>
		/// <returns>成功返回0，失败返回SDK错误码</returns>
		int Logout();
		/// <summary>
		/// Returns an int result like Logout.
		/// </summary>
		int Disconnect();
		#endregion
	}
	/// <summary> 异步会话参数 </summary>
	public interface ISessionOptions : IDisposable {
		/// <summary> 心跳超时时间(单位:秒),默认:600s, 取值范围为:1-65535 </summary>
		int HeartbeatTimeout {
			get;
			set;
		}
		/// <summary> 网络中断后的自动重试时间(如果小于等0，则不自动重连)(单位:毫秒) </summary>
		int ReconnInterval {
			get;
			set;
		}
		/// <summary> 网络连接最大重试次数 </summary>
		int ReconnRetries {
			get;
			set;
		}
		/// <summary>
		/// Read-only count; servers are filled in through SetServerIp and SetServerPort by index.
		/// </summary>
		int ServerCount {
			get;
		}
		/// <summary> 客户号 </summary>
		string UserName {
			get;
			set;
		}
		/// <summary> 登录密码 </summary>
		string Password {
			get;
			set;
		}
		/// <summary> 手机识别码,如果未设置(为null)，则发起登录请求时自动获取相应IMEI码填入登录包 </summary>
		string Imei {
			get;
			set;
		}
		/// <summary> 二次认证令牌 </summary>
		string DefaultUserToken {
			get;
			set;
		}
		/// <summary> 券商后台ID </summary>
		string DefaultAuthId {
			get;
			set;
		}
		/// <summary> 当前用户二次认证令牌  </summary>
		string UserToken {
			get;
			set;
		}
		/// <summary> 当前券商后台ID  </summary>
		string AuthId {
			get;
			set;
		}
		/// <summary>
		/// An index of 0 addresses the first server when none is given; the same default applies to
		/// the port and to both getters.
		/// </summary>
		void SetServerIp(string ip, int index = 0);
		void SetServerPort(ushort port, int index = 0);
		string GetServerIp(int index = 0);
		ushort GetServerPort(int index = 0);
	}
	/// <summary> 测速管理器 </summary>
	public interface IVelocimetry
	{
		/// <summary> 成功的事件 </summary>
		event OnVelocimetrySucceedEventHandler OnSucceedEvent;
		/// <summary> 失败事件 </summary>
		event OnVelocimetryFailEventHandler OnFailEvent;
		/// <summary> 完成事件 </summary>
		event OnVelocimetryCompleteEventHandler OnCompleteEvent;

		/// <summary> 开始测速任务 </summary>
		void Start(List<Endpoint> endpoints, int timeout);

		/// <summary> 结束测速任务 </summary>
		void Stop();
	}
	/// <summary>
	/// Closing passes an ErrorCode reason so a handler can tell why the session ended.
	/// </summary>
	public delegate void OnCloseEventHandler(ISession session, ErrorCode reason);
	public delegate void OnCoreEventHandler(ISession session);
	/// <summary>
	/// Errors, including a failed session creation, are reported through this handler with an
	/// ErrorCode.
	/// </summary>
	public delegate void OnErrorEventHandler(ISession session, ErrorCode reason);
	public delegate void OnReceivedEventHandler(ISession session, IHsCommMessage response);
	/// <summary>
	/// Raised when a request gets no answer in time, with an ErrorCode reason.
	/// </summary>
	public delegate void OnRequestTimeOutEventHandler(ISession session, ErrorCode reason);
	/// <summary>
	/// The optional extra parameter is only filled in when the delegate is invoked without it, so
	/// every handler must accept a null extra.
	/// </summary>
	public delegate void OnStartEventHandler(ISession session, SessionExtra extra = null);
	/// <summary>
	/// Velocimetry handlers return int, unlike the session handlers, which return void.
	/// </summary>
	public delegate int OnVelocimetryCompleteEventHandler();
	/// <summary>
	/// Called per endpoint that failed, with the reason from VelocimetryErrorNo.
	/// </summary>
	public delegate int OnVelocimetryFailEventHandler(Endpoint endpoint, VelocimetryErrorNo errorNo);
	/// <summary>
	/// Called per endpoint that answered, with its delay and load.
	/// </summary>
	public delegate int OnVelocimetrySucceedEventHandler(Endpoint endpoint, int delay, int load);
	/// <summary>
	/// SDKINVALIDPROXY is member 0, so an uninitialised SDKProxyType field holds the invalid proxy
	/// value, not a working proxy mode.
	/// </summary>
	public enum SDKProxyType {
		/// <summary> 无效代理 </summary>
		SDKINVALIDPROXY, 
		/// <summary> 使用HTTP代理模式 </summary>
		SDKHTTPPROXY, 
		/// <summary> 使用sock 4代理模式 </summary>
		SDKSOCKET4PROXY, 
		/// <summary> 使用sock 5代理模式 </summary>
		SDKSOCKET5PROXY
	}
	/// <summary>
	/// Numbering starts at 1, so the default value 0 of a VelocimetryErrorNo field or variable
	/// names no member; check for it before treating a value as a real failure reason.
	/// </summary>
	public enum VelocimetryErrorNo {
		/// <summary> 超时 </summary>
		TIME_OUT = 1, 
		/// <summary> 用户取消 </summary>
		USER_CANCEL, 
		/// <summary> 端口未开起 </summary>
		PORT_NOT_OPEN, 
		/// <summary> 远端关闭 </summary>
		SERVER_CLOSE
	}
}
namespace QUABERIX.QuoteAdapter.H5SdkImpl.Common
{
    /// <summary>
    /// Codes that name a security's trading phase, grouped by stock and option. Two phases that
    /// differ only in scope, such as TRADE and CCALL, are separate codes and do not compare equal.
    /// </summary>
    public static class TradeStatusConst
    {
        #region 股票

        /// <summary>
        /// These are const strings, so their values are copied into every assembly that uses them;
        /// changing a value requires rebuilding those callers. Comparing with == is ordinal and
        /// case-sensitive, so codes must match in upper case exactly.
        /// </summary>
        public const string START = "START"; //正常
        public const string PRETR = "PRETR"; //分离式开始
        /// <summary>
        /// Opening call auction, as opposed to PCALL, the closing call auction.
        /// </summary>
        public const string OCALL = "OCALL"; //集合竞价(开盘集合竞价)
        public const string TRADE = "TRADE"; //交易
        public const string HALT = "HALT"; //暂停
        public const string SUSP = "SUSP"; //停牌
        public const string BREAK = "BREAK"; //间隔
        public const string POSTR = "POSTR"; //分离式结束
        public const string ENDTR = "ENDTR"; //收盘
        public const string STOPT = "STOPT"; //分离式停牌
        public const string POSMT = "POSMT"; //盘后交易
        public const string PCALL = "PCALL"; //集合竞价(收盘集合竞价)
        /// <summary>
        /// Initial phase before trading starts.
        /// </summary>
        public const string INIT = "INIT"; //初始          
        /// <summary>
        /// End of after-hours trading, following POSMT.
        /// </summary>
        public const string ENDPT = "ENDPT"; //盘后交易结束
        public const string POSSP = "POSSP"; //盘后交易停牌
        #endregion

        #region 期权

        /// <summary>
        /// Option-only phase; stock status checks will not match it unless they list it too.
        /// </summary>
        public const string VOLA = "VOLA"; //波动性中断
        /// <summary>
        /// Distinct from TRADE, so code that tests for continuous trading must check both when
        /// handling options.
        /// </summary>
        public const string CCALL = "CCALL"; //连续竞价
        #endregion

    }
}
