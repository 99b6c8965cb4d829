using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;
using System.Linq;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 个股 委托确认通知
    /// </summary>
    public class Push33106 : IApiRsp
    {
        // 1-2 委托确认请求服务2
        // 菜单名称：交易管理|委托确认
        public int EntrustNo; //当前委托编号
        public string FuturesAccount; //期货账号
        public string FutuExchType; //期货交易所类型
        public string ArbitCode; //套利合约代码
        public string FutuCode; //期货合约代码
        public string SecondCode; //套利成交的第二腿代码
        public char EntrustBs; //买卖方向
        public char HedgeType; //投保标志
        public char CombDirection; //期货委托合约套利方向
        public string FundAccount; //资金账号
        public string ReportID; //出场合同号
        public string FirmID; //营业部
        public string OperatorNo; //操作员代码
        public int ClientGroup; //客户组代码
        public int EntrustAmount; //委托数量
        public char EntrustStatus; //委托状态
        public int BranchNo; //分钱委托序号
        public int BatchNo; //批次号
        public char EntrustType; //委托类型
        public int InitDate; //委托日期
        public int EntrustTime; //委托时间
        public string EntrustProp; //委托属性
        public char WeaveType; //报单类型
        public string EntrustOccasion; //委托场合
        public string EntrustReference; //委托用户代码
        public string ErrorMessage; //提示信息
        public string PositionStr; //定位串
        public int SessionNo; //会话号
        public double FirstHoldMargin; //套利合约1费前占用保证金
        public double SecondHoldMargin; //套利合约2费前占用保证金
        public double DeltaHoldMargin; //套利对冲预计保证金减免
        public char SecondHedgeType; //套利成交的第二腿的投保标志
        public int CurrDate; //系统日期
        public int ErrorNo { get; set; }//(0)错误代码
        public string ErrorInfo { get; set; } //(256)错误提示
        public int RequestID { get; set; }//(4)请求ID

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            string text = unPacker.GetStr("OutBuff", "");
            string[] value = text.Split('\u0001');
            // The highest index read below is 32, so 33 parts is the smallest record that can be
            // mapped without going out of range.
            if (value.Length < 33)
            {
                // 错误
                var msg = string.Format("数据格式错误Push33106=?", value.Length);
                Prironor.Log.NLogger.LogSysError(msg, "");
                return;
            }




            // TryParse writes 0 to v1 when parsing fails, so an empty or non-numeric part yields 0
            // rather than an exception.
            int.TryParse(value[0], out int v1);
            this.EntrustNo = v1;
            this.FuturesAccount = value[1];
            this.FutuExchType = value[2];
            this.ArbitCode = value[3];
            this.FutuCode = value[4];
            this.SecondCode = value[5];
            // FirstOrDefault on a string returns its first character, or '\0' for an empty string.
            // For example, "1" gives '1', "10" also gives '1', and "" gives '\0'.
            this.EntrustBs = value[6].FirstOrDefault();
            this.HedgeType = value[7].FirstOrDefault();
            this.CombDirection = value[8].FirstOrDefault();
            this.FundAccount = value[9];
            this.ReportID = value[10];
            this.FirmID = value[11];
            this.OperatorNo = value[12];
            int.TryParse(value[13], out int v14);
            this.ClientGroup = v14;
            int.TryParse(value[14], out int v15);
            this.EntrustAmount = v15;
            this.EntrustStatus = value[16].FirstOrDefault();
            int.TryParse(value[17], out int v18);
            this.BranchNo = v18;
            int.TryParse(value[18], out int v19);
            this.BatchNo = v19;
            this.EntrustType = value[19].FirstOrDefault();
            int.TryParse(value[20], out int v21);
            this.InitDate = v21;
            int.TryParse(value[21], out int v22);
            this.EntrustTime = v22;
            this.EntrustProp = value[22];
            this.WeaveType = value[23].FirstOrDefault();
            this.EntrustOccasion = value[24];
            this.EntrustReference = value[25];
            this.ErrorMessage = value[26];
            this.PositionStr = value[27];
            int.TryParse(value[28], out int v29);
            this.SessionNo = v29;
            // With no culture argument, double.TryParse uses the current culture's number format.
            // A part that fails to parse leaves 0.0.
            double.TryParse(value[29], out double v30);
            this.FirstHoldMargin = v30;
            double.TryParse(value[30], out double v31);
            this.SecondHoldMargin = v31;
            double.TryParse(value[31], out double v32);
            this.DeltaHoldMargin = v32;
            // After this line every part from index 0 through 32 has been read.
            int.TryParse(value[32], out int v33);
            this.CurrDate = v33;
        }
    }
}
