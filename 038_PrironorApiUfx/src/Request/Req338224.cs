using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Log;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
	///<summary>
	///商品期货下单
	///</summary>
	public class Req338224 : T2Conn.IApiReq
	{
		///<summary>
		///<para>Format : i </para>
		///<para>Desc : 请求唯一序列号,框架使用</para>
		///</summary>
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : c8 </para>
		///<para>Desc : 委托营业部,操作员所在的营业部，在BF上配置，通过查询 操作员权限(338007)进行查询，可选</para>
		///</summary>
		public int OpBranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : c1 </para>
		///<para>Desc : 委托方式</para>
		///<para>0         网上委托</para> 
		///<para>1         柜台委托</para> 
		///<para>2         电话委托</para> 
		///<para>3         手机委托</para> 
		///<para>4         自助委托</para> 
		///<para>5         触摸屏委托</para> 
		///<para>6         二维码委托</para> 
		///<para>7         主站外围</para> 
		///<para>8         Ip5000</para> 
		///<para>9         应急委托</para> 
		///<para>A         报盘委托</para> 
		///<para>B         短信委托</para> 
		///<para>D         外围移动</para> 
		///<para>E         外围网站</para> 
		///<para>F         外部委托</para> 
		///<para>G         mac 电话委托</para> 
		///<para>Z         未知来源</para> 
		///<para>O         定时委托</para> 
		///</summary>
		public char OpEntrustWay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : s20 </para>
		///<para>Desc : 站点地址:只能以下规格，否则无交易权限 网上交易:IBS 电谈委托:TEL 手机交易:MOB 电话委托:TEL 中金和讯:ZJHX 自助xtp:XTP 二维码委托:MER 短信委托:DXWT 主站外围:WBZZ 自助:FSY 触摸屏:CMP 柜台委托:RZPT 移动委托:YDWT 外部委托:OUTPUT 外部委托:WB 外围网站:WBWZ 代服务器下单:DFWQ</para>
		///</summary>
		public string OpStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : i </para>
		///<para>Desc : 该笔委托的下单营业部，如果为0，则采用客户开户营业部，只有当营利账户和资金账户对应不同营业部的时候才会有意义</para>
		///</summary>
		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : s14 </para>
		///<para>Desc : 客户代码,留空或者不填则为单资金账户的默认营利账户</para>
		///</summary>
		public string ClientId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : s18 </para>
		///<para>Desc : 现货资金账户</para>
		///</summary>
		public string FundAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : S </para>
		///<para>Desc : 密码，当passwordType=3时为会话ID</para>
		///</summary>
		public string Password
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		/// <summary>
		/// Encodes the password again on every read, from the current Password value. It is read
		/// once, when the message is filled, so a Password change made after filling does not reach
		/// an already packed message.
		/// </summary>
		public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Password.PwdString2Byte()); } }

		///<summary>
		///<para>Format : c1 </para>
		///<para>Desc : 现货密码类型,为"3"时表示会话ID</para>
		///<para>1	资金密码</para> 
		///<para>2	通讯密码</para> 
		///<para>3	会话ID</para> 
		///</summary>
		public char PasswordType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : i8 </para>
		///<para>Desc : 服务器标识</para>
		///</summary>
		public string UserToken
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : s18 </para>
		///<para>Desc : 期货资金账户,留空或者不填则为单资金账户的默认资金账户</para>
		///</summary>
		public string FuturesAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : c3 </para>
		///<para>Desc : 市场代码,用于区分不同的期货市场,品种与市场绑定</para>
		///<para>SHF	上海期货交易所</para> 
		///<para>DCE	大连商品交易所</para> 
		///<para>ZCE	郑州商品交易所</para> 
		///<para>CFE	中国金融期货交易所</para> 
		///</summary>
		public string FutuExchType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : c </para>
		///<para>Desc : 买卖方向</para>
		///<para>0	买入</para> 
		///<para>1	卖出</para> 
		///<para>3	行权</para> 
		///<para>5	行权配对</para> 
		///<para>6	放弃行权</para> 
		///<para>D	备兑开仓</para> 
		///<para>k	备兑平仓</para> 
		///<para>d	期权备兑转入</para> 
		///<para>h	期权备兑转出</para> 
		///<para>7	处理行权申请</para> 
		///<para>F	委托期货普通平仓 (普通平今、平昨交易所统一使用F)</para> 
		///<para>I	期权转抵押</para> 
		///<para>J	期权解抵押</para> 
		///<para>p	标认标委托申请和拆分合并委托申请撤单状态</para> 
		///<para>S	标认标委托申请</para> 
		///<para>U	拆分合并委托申请</para> 
		///<para>2	开仓</para> 
		///<para>a	战略锁仓 或 组合持仓(策略组合方式下)</para> 
		///</summary>
		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : c </para>
		///<para>Desc : 刚投标识</para>
		///</summary>
		public char HedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : c </para>
		///<para>Desc : 备兑投标识</para>
		///</summary>
		public char SecondHedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : c </para>
		///<para>Desc : 组合策略交易方向</para>
		///<para>A	买</para> 
		///<para>B	卖</para> 
		///</summary>
		public char Combdirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : i </para>
		///<para>Desc : 委托数量</para>
		///</summary>
		public int EntrustAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : s6 </para>
		///<para>Desc : 套利交易代码</para>
		///</summary>
		public string ArbitCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : s5 </para>
		///<para>Desc : 开平标志</para>
		///</summary>
		public string EntrustOccasion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		///<summary>
		///<para>Format : s20 </para>
		///<para>Desc : 后五投参考</para>
		///</summary>
		public string EntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]get;
			[MethodImpl(MethodImplOptions.NoInlining)]set;
		}

		/// <summary>
		/// The constructor sets nothing. Every field left unset is packed with its type's default
		/// value: 0, '\0' or null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req338224()
		{
		}

		///<summary>
		///<para>功能号</para>
		///</summary>
		public int FunctionID
		{
			// Fixed function number that tells the gateway which request this message is. It must
			// stay 338224 to match this request's field layout.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 338224; }
		}

		/// <summary>
		/// Declares the message layout, then fills one row. The values are written by position, not
		/// by name, so the AddValue calls below must follow the same order as the AddField calls.
		/// Inserting, removing or reordering a field in only one of the two lists shifts every
		/// later value into the wrong column.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
		{
			// The wire field branch_no carries OpBranchNo, the operator's branch, and
			// entrust_branch_no carries BranchNo. The wire names do not match the property names,
			// so keep this pairing when editing either list.
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared as raw because the value written for it is the encoded byte array from Pwd,
			// not the Password string.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// The description gives an integer format, but the field is declared and packed as a
			// string, so the packer sends the UserToken text as is.
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("second_hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("combdirection", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_occasion", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// Wire field branch_no.
			packer.AddValue(OpBranchNo);
			
			packer.AddValue(OpEntrustWay);
			
			packer.AddValue(OpStation);
			
			// Written into entrust_branch_no. Per its description, 0 selects the client's
			// account-opening branch.
			packer.AddValue(BranchNo);
			
			// Per its description, an empty client code selects the default account of a single
			// fund account.
			packer.AddValue(ClientId);
			
			packer.AddValue(FundAccount);
			
			// Sends the encoded bytes, never the plain Password text.
			packer.AddValue(Pwd);
			
			// Per its description, "3" makes the gateway read the password field as a session ID
			// rather than a password.
			packer.AddValue(PasswordType);
			
			packer.AddValue(UserToken);
			
			// Per its description, an empty futures account selects the default fund account.
			packer.AddValue(FuturesAccount);
			
			packer.AddValue(FutuExchType);
			
			packer.AddValue(EntrustBs);
			
			packer.AddValue(HedgeType);
			
			packer.AddValue(SecondHedgeType);
			
			packer.AddValue(Combdirection);
			
			// Packed as an int with no range check here, so zero or negative quantities are passed
			// through as they are.
			packer.AddValue(EntrustAmount);
			
			packer.AddValue(ArbitCode);
			
			packer.AddValue(EntrustOccasion);
			
			packer.AddValue(EntrustReference);
			
		}
	}
}
