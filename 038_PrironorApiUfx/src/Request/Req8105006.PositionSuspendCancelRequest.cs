/*
 * Builds the outgoing request for function 8105006. It carries the same eleven fields as
 * Req8105004, in the same order and with the same types. The caller sets the properties, then
 * calls InitParams. InitParams declares the field layout on the packer and then calls
 * packerParams, which appends the values positionally. The password is the only field that is
 * transformed: Pwd encodes Password on every read, and the packed value is the resulting byte
 * array.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    //项目名称:Asyn_trade
    //文件说明：
    //  1）8105006:仓位挂起撤单申请 接口文件
    //  2）创建日期:20171016 14:10:35
    //  3）生成平台:UF2.0
    //包含的交易：
    //  1）8105006:仓位挂起申请撤单
    public class Req8105006 : IApiReq
    {
        #region 3.1 功能号
        /// <summary>
        /// Fixed function number on every read. Everything else in the class matches Req8105004, so
        /// this number is the only difference between the two requests.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8105006;
            }
        }
        #endregion
        #region 3.2 请求字段
        /// <summary>
        /// 属性说明:请求编号,通信包版本每次升级需要进行调整
        /// 字段名:request_id
        /// 类型:int
        /// 取值范围:
        /// </summary>
        private int request_id;
        public int RequestID
        {
            get { return this.request_id; }
            set { this.request_id = value; }
        }
        /// <summary>
        /// 属性说明:操作分支机构,操作人所在分支机构
        /// 字段名:op_branch_no
        /// 类型:int
        /// 取值范围:
        /// </summary>
        private int op_branch_no;
        public int OpBranchNo
        {
            get { return this.op_branch_no; }
            set { this.op_branch_no = value; }
        }
        /// <summary>
        /// 属性说明:操作方向,柜台，电话等等
        /// 字段名:op_entrust_way
        /// 类型:char
        /// 取值范围:柜台委托=0000000000000001; IOS委托=5; 普通网络委托(NORMAL)=6; 组合委托(混合委托)=q; 自助终端委托=d; 电话委托=5; 驻地委托=p; 触控屏委托=8; 编码器委托=D; 小键盘委托=3; 约定委托(B STATES)=r; 短信委托=8; 外部系统委托=7; WAP委托=6; 语音线路委托=a; DELPHI控件委托=4; 核心B网BS操作=!; 核心B网CS操作=g; 柜台工作站(定时出错重发)=Z; 外部查询委托=I; 4.0委托=a; 分级基金转托管=k;
        /// </summary>
        private char op_entrust_way;
        public char OpEntrustWay
        {
            get { return this.op_entrust_way; }
            set { this.op_entrust_way = value; }
        }
        /// <summary>
        /// 属性说明:操作站点,操作站点地址(MAC,IP)
        /// 字段名:op_station
        /// 类型:string
        /// 取值范围:
        /// </summary>
        private string op_station;
        public string OpStation
        {
            get { return this.op_station; }
            set { this.op_station = value; }
        }
        /// <summary>
        /// 属性说明:操作员,下单用户柜台号/营业部操作工号
        /// 字段名:operator_no
        /// 类型:string
        /// 取值范围:
        /// </summary>
        private string operator_no;
        public string OperatorNo
        {
            get { return this.operator_no; }
            set { this.operator_no = value; }
        }
        /// <summary>
        /// Computed each time it is read: Tool.PwdString2Byte turns the Password text into bytes,
        /// and Crypto.EncodeExCSharp encodes them. With no setter, the encoded form can only be
        /// influenced by setting Password.
        /// </summary>
        public byte[] Pwd
        {
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }
        /// <summary>
        /// Plain-text store behind Password. Only the encoded Pwd value is packed; this field
        /// itself is never added to the packer.
        /// </summary>
        private string password;
        /// <summary>
        /// 属性说明:密码,密码一定保持一个就行了，密文传送输
        /// 字段名:password
        /// 类型:string
        /// 取值范围:
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }
        /// <summary>
        /// 属性说明:密码类型,密码或者管理员密码或者授权码,1:登陆密码 2:交易密码 3:委托密码 5:资金密码  6:数字证书;  K:K宝密码;  w：资产业务密码;  j:短信验证码; s:快捷支付 
        /// 字段名:password_type
        /// 类型:char
        /// 取值范围:
        /// </summary>
        private char password_type;
        public char PasswordType
        {
            get { return this.password_type; }
            set { this.password_type = value; }
        }
        /// <summary>
        /// 属性说明:操作员令牌,操作员登录令牌(可选项)
        /// 字段名:user_token
        /// 类型:string
        /// 取值范围:
        /// </summary>
        private string user_token;
        public string UserToken
        {
            get { return this.user_token; }
            set { this.user_token = value; }
        }
        /// <summary>
        /// 属性说明:交易所代码,证券的交易所
        /// 字段名:exchange_type
        /// 类型:string
        /// 取值范围:沪A=1;深A=2;沪B=3;深B=4;三板=G; 港股通(沪)=H;港股通(深)=S;
        /// </summary>
        private string exchange_type;
        public string ExchangeType
        {
            get { return this.exchange_type; }
            set { this.exchange_type = value; }
        }
        /// <summary>
        /// 属性说明:证券代码,买卖股票代码
        /// 字段名:futu_code
        /// 类型:string
        /// 取值范围:
        /// </summary>
        private string futu_code;
        public string FutuCode
        {
            get { return this.futu_code; }
            set { this.futu_code = value; }
        }
        /// <summary>
        /// 属性说明:撤销数量,本次请求要撤销的数量,可以输入0,表示委托剩余全部撤销，如果输入的数值大于委托剩余数量，那只撤销委托委托剩余数量，不会报错
        /// 字段名:request_num
        /// 类型:int
        /// 取值范围:
        /// </summary>
        private int request_num;
        public int RequestNum
        {
            get { return this.request_num; }
            set { this.request_num = value; }
        }
        /// <summary>
        /// 属性说明:粘贴信息
        /// 字段名:position_str
        /// 类型:string
        /// 取值范围:
        /// </summary>
        private string position_str;
        public string PositionStr
        {
            get { return this.position_str; }
            set { this.position_str = value; }
        }
        #endregion
        #region 3.3 返回字段
        #endregion
        #region 3.4 请求参数打包
        /// <summary>
        /// Declares the layout, then fills it, all on one packer. Because values are read from the
        /// properties during this call, they must all be set beforehand. The t2 argument is
        /// optional and is not read here.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW matches the byte array that packerParams supplies from Pwd; the plain
            // Password string is never used for this field.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Runs after the last AddField so that every value has a declared field to land in.
            this.packerParams(packer);
        }
        /// <summary>
        /// Values carry no field name and bind to fields by position. This sequence must therefore
        /// stay in step with the AddField calls above, one value per field in the same order. A
        /// mismatch would put, for example, the request_num integer under a string field.
        /// </summary>
        private void packerParams(IT2Packer packer)
        {
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.OperatorNo);
            // Packs the encoded bytes, matching the raw password field declared in InitParams.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
        #endregion
    }
}
