/*
 * Packs a batch order request under function number 6500000. InitParams declares the header fields
 * (operator, station, password, batch and so on) on the caller's packer, then up to two raw fields
 * that each hold a nested pack of order rows: one for securities orders and one for futures
 * orders. InitParams is the single entry point and reads the public properties, so set them before
 * calling it. The password goes out as bytes derived from Password each time Pwd is read. Nested
 * packers are borrowed from the supplied data handler and returned to it once their buffer has
 * been added to the outer pack.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using System.Collections.Generic;
    
    /// <summary>
    /// 委托报盘,适合自营交易
    /// </summary>
    public class Req6500000 : IApiReq
    {
        ///<summary>
        /// 外部系统编号
        ///</summary>
        public int RequestID {  get; set; }

        ///<summary>
        /// 营业部代码
        ///</summary>
        public int OpBranchNo {  get; set; }

        ///<summary>
        /// 委托方式
        ///</summary>
        public char OpEntrustWay {  get; set; }

        ///<summary>
        /// 站点地址
        ///</summary>
        public string OpStation {  get; set; }

        ///<summary>
        /// 操作员代码
        ///</summary>
        public string OperatorNo {  get; set; }

        ///<summary>
        /// 用户口令
        ///</summary>
        public string Password {  get; set; }

        ///<summary>
        /// 口令类型
        ///</summary>
        public char PasswordType {  get; set; }

        ///<summary>
        /// 某些交易类型如配股、申购、第三方基金开户时需要返回口令的 某些交易类型如配股、申购、第三方基金开户时需要返 回口令的 和通讯版本有关：当版本低于 6.45 版或没有定义返回口 令的交易类型，则可以不用管本字段;  当交易类型定义为配股、申购、第三方基金开户、 第三方基金开放式基金交易时，报盘须将返回的口令 存入此字段.  当版本为 6.45，系统将根据交易的返回要求返回 加密的通讯口令给前端程序.加密方式将把口令明 文与 token 拼接.客户端程序只需提取通讯口令存入该字段 即可。
        ///</summary>
        public string UserToken {  get; set; }

        ///<summary>
        /// 批次号
        ///</summary>
        public string BatchNo {  get; set; }

        ///<summary>
        /// 拆分组合编号
        ///</summary>
        public string ComboNo {  get; set; }

        ///<summary>
        /// 委托列表
        ///</summary>
        public List<UfxSecuEntrustClob> SecuEntrustClobs {  get; set; }

        /// <summary>
        /// 委托列表
        /// </summary>
        public List<UfxFutuEntrustClob> FutuEntrustClobs { get; set; }

        /// <summary>
        /// Pwd
        /// </summary>
        public byte[] Pwd
        {
            // Recomputed on every read: Tool.PwdString2Byte turns Password into bytes and
            // Crypto.EncodeExCSharp processes the result, so changing Password changes the packed
            // password with no other step.
            get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); }
        }
        
        ///<summary>
        /// 构造函数
        ///</summary>
        public Req6500000()
        {
            // Both lists start empty rather than null, so InitParams still builds both nested
            // packs, with field headers and zero rows, unless a caller assigns null.
            this.SecuEntrustClobs = new List<UfxSecuEntrustClob>();
            this.FutuEntrustClobs = new List<UfxFutuEntrustClob>(); 
        }
        
        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID
        {
            // Fixed function number that identifies this request type; it does not depend on any
            // property.
            get { return 6500000; }
        }
        
        /// <summary>
        /// 根据参数初始化打包数据
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Eleven fields are declared here, and the values below are added in the same order
            // because each AddValue fills the next declared field. The last two are raw fields
            // whose values are nested pack buffers. RequestID has no field and is not written.
            packer.AddField("operation_orgid", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("station_addr", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("combi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("Trdacct_tradeunit_stockcode_array_in",T2PackerFieldType.TYPE_RAW,16000000,4);
            packer.AddField("arrFutuordAccounts", T2PackerFieldType.TYPE_RAW, 16000000, 4);

            // Header values in field order: operation_orgid takes OpBranchNo and password takes
            // the processed Pwd bytes.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(BatchNo);
            packer.AddValue(ComboNo);

            // The nested packs need t2 to lend packers; when t2 is null, only the nine header
            // values above are added.
            if (t2 != null)
            {
                // Setting SecuEntrustClobs to null skips this nested pack entirely, while an empty
                // list still produces one with headers and no rows.
                if (SecuEntrustClobs != null)
                {
                    // Borrowed from t2 and handed back by ReleaseT2Packer at the end of this
                    // block, after its buffer has been added to the outer pack.
                    IT2Packer pack2 = t2.GetT2Packer(); //声明一个子包
                    pack2.BeginPack(); //开始打包
                    pack2.AddField("trdacct", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pack2.AddField("trdacct_exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("tradeunit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("stockcode", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pack2.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pack2.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                    pack2.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pack2.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("cashgroup_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pack2.AddField("entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                    // Each order becomes one row of eleven values matching the eleven fields above
                    // by position, so adding a field means adding a value at the same place.
                    foreach (var secuEntrust in SecuEntrustClobs)
                    {
                        pack2.AddValue(secuEntrust.BranchNo);
                        pack2.AddValue(secuEntrust.TradeUnit);
                        pack2.AddValue(secuEntrust.ExchangeType);
                        pack2.AddValue(secuEntrust.Code);
                        pack2.AddValue(secuEntrust.EntrustBs);
                        pack2.AddValue(secuEntrust.EntrustAmount);
                        pack2.AddValue(secuEntrust.EntrustPrice);
                        pack2.AddValue(secuEntrust.EntrustType);
                        pack2.AddValue(secuEntrust.EntrustProp);
                        pack2.AddValue(secuEntrust.CashgroupProp);
                        pack2.AddValue(secuEntrust.EntrustReference);
                    }

                    // EndPack closes the nested pack before PackerBuffer is read.
                    pack2.EndPack(); //结束打包

                    // The finished nested buffer fills the Trdacct_tradeunit_stockcode_array_in
                    // raw field, the tenth declared outer field.
                    packer.AddValue(pack2.PackerBuffer);

                    // Returned after use so t2 can reuse it; pack2 is not touched afterwards.
                    t2.ReleaseT2Packer(pack2);
                }


                // Same borrow, pack, add and release sequence as the securities block, with the
                // futures field set. Its buffer fills arrFutuordAccounts, so this block must run
                // after the securities block to keep the outer field order.
                if (FutuEntrustClobs != null )
                {
                    IT2Packer pack2 = t2.GetT2Packer(); //声明一个子包
                    pack2.BeginPack(); //开始打包
                    // Nineteen fields; the loop below adds nineteen values per order in this same
                    // order.
                    pack2.AddField("fund_account", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pack2.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("tradeunit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("contract_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pack2.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pack2.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pack2.AddField("hedge_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pack2.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                    pack2.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("time_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pack2.AddField("volume_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pack2.AddField("fex_min_volume", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                    pack2.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pack2.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pack2.AddField("spring_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                    pack2.AddField("valid_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pack2.AddField("entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                    // Each futures order becomes one row, matched to fields by position rather
                    // than by name; for example, HedgeType fills hedge_flag.
                    foreach (var futuEntrust in FutuEntrustClobs)
                    {
                        pack2.AddValue(futuEntrust.BranchNo);
                        pack2.AddValue(futuEntrust.TradeUnit);
                        pack2.AddValue(futuEntrust.ExchangeType);
                        pack2.AddValue(futuEntrust.Code);
                        pack2.AddValue(futuEntrust.EntrustBs);
                        pack2.AddValue(futuEntrust.EntrustAmount);
                        pack2.AddValue(futuEntrust.FuturesDirection);
                        pack2.AddValue(futuEntrust.HedgeType);
                        pack2.AddValue(futuEntrust.EntrustPrice);
                        pack2.AddValue(futuEntrust.EntrustProp);
                        pack2.AddValue(futuEntrust.TimeCondition);
                        pack2.AddValue(futuEntrust.VolumeCondition);
                        pack2.AddValue(futuEntrust.FexMinVolume);
                        pack2.AddValue(futuEntrust.ArbitCode);
                        pack2.AddValue(futuEntrust.SecondCode);
                        pack2.AddValue(futuEntrust.WeaveType);
                        pack2.AddValue(futuEntrust.SpringPrice);
                        pack2.AddValue(futuEntrust.ValidDate);
                        pack2.AddValue(futuEntrust.EntrustReference );
                    }

                    pack2.EndPack(); //结束打包

                    // Added as the value of arrFutuordAccounts, the last declared outer field,
                    // before pack2 goes back to t2.
                    packer.AddValue(pack2.PackerBuffer);

                    t2.ReleaseT2Packer(pack2);
                }
            }
        }

       
    }
}
