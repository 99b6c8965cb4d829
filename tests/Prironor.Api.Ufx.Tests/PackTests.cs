using System;
using System.Linq;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.Response.Cmd;
using Prironor.Api.Ufx.VELMENIA.Response;
using Xunit;

namespace Prironor.Api.Ufx.Tests
{
    public class PackTests
    {
        private static T2UnPacker Packed(T2Conn.IApiReq req)
        {
            var packer = new T2Packer();
            packer.BeginPack();
            req.InitParams(packer);
            packer.EndPack();
            return new T2UnPacker(packer.PackerBuffer);
        }

        private static T2UnPacker Row(params string[] namesAndValues)
        {
            var packer = new T2Packer();
            packer.BeginPack();
            for (int i = 0; i < namesAndValues.Length; i += 2) packer.AddField(namesAndValues[i]);
            for (int i = 1; i < namesAndValues.Length; i += 2) packer.AddValue(namesAndValues[i]);
            packer.EndPack();
            return new T2UnPacker(packer.PackerBuffer);
        }

        private static string Joined(int count, Func<int, string> value)
        {
            return string.Join("\u0001", Enumerable.Range(0, count).Select(value));
        }

        [Fact]
        public void RequestPacksItsFieldsUnderTheirNames()
        {
            var req = new Req8106006
            {
                OpBranchNo = 8, OpEntrustWay = '7', OpStation = "st", BranchNo = 3, OperatorNo = "op1", Password = "pw1",
                FundAccount = "F001", FutuCode = "IF2409", ExchangeType = "F4", HedgeType = '0', RequestNum = 2,
            };
            var unpacker = Packed(req);
            Assert.Equal(8, unpacker.GetInt("op_branch_no"));
            Assert.Equal('7', unpacker.GetChar("op_entrust_way"));
            Assert.Equal("F001", unpacker.GetStr("future_account"));
            Assert.Equal("IF2409", unpacker.GetStr("main_code"));
            Assert.Equal(2, unpacker.GetInt("entrust_amount"));
            Assert.Equal(req.Pwd, unpacker.GetRaw("password"));
            Assert.Throws<T2Exception>(() => unpacker.GetStr("no_such_field"));
        }

        [Fact]
        public void ResponseIsParsedRowByRowFromAPackedDataset()
        {
            var packer = new T2Packer();
            packer.BeginPack();
            packer.AddField("fund_account");
            packer.AddFieldChar("entrust_bs");
            packer.AddFieldDouble("open_ratio");
            packer.AddValue("F001"); packer.AddValue('1'); packer.AddValue(0.125);
            packer.AddValue("F002"); packer.AddValue('2'); packer.AddValue(0.5);
            packer.EndPack();

            var unpacker = new T2UnPacker(packer.PackerBuffer);
            var rows = new System.Collections.Generic.List<Rsp8106006>();
            while (!unpacker.IsEOF)
            {
                var rsp = new Rsp8106006();
                rsp.Parser(unpacker);
                rows.Add(rsp);
                unpacker.Next();
            }

            Assert.Equal(2, rows.Count);
            Assert.Equal("F002", rows[1].FundAccount);
            Assert.Equal('1', rows[0].EntrustBs);
            Assert.Equal(0.5, rows[1].OpenRatio);
            Assert.Equal("", rows[0].FutuCode);
        }

        [Fact]
        public void FundQueryPacksOperatorAndStationUnderTheirOwnNames()
        {
            var req = new Req8106000
            {
                OpBranchNo = 8, OpEntrustWay = '7', OpStation = "st", OperatorNo = "op1", Password = "pw1", BranchNo = 3, FundAccount = "F001",
            };
            var unpacker = Packed(req);
            Assert.Equal(8, unpacker.GetInt("op_branch_no"));
            Assert.Equal('7', unpacker.GetChar("op_entrust_way"));
            Assert.Equal("op1", unpacker.GetStr("operator_no"));
            Assert.Equal("st", unpacker.GetStr("op_station"));
            Assert.Equal(3, unpacker.GetInt("branch_no"));
        }

        [Fact]
        public void QuotePushWithTwentyNineFieldsKeepsItsDepth()
        {
            var list = "1,600000,10.5,10.2,0,10.8,10.1,52000.5,5000,"
                + "10.4,10.3,10.2,10.1,10.0,10.6,10.7,10.8,10.9,11.0,"
                + "100,200,300,400,500,110,210,310,410,510";
            var push = new Push11();
            push.Parser(Row("876", "0" + list.Length.ToString().PadLeft(5) + list));

            Assert.Equal("600000", push.Code);
            Assert.Equal(10.8, push.HighPrice);
            Assert.Equal(10.4, push.BuyPrice[0]);
            Assert.Equal(510, push.SellVolume[4]);
        }

        [Fact]
        public void CommandPushCarriesItsUser()
        {
            var push = new Push33333();
            push.Parser(Row("cmd_id", "C7", "user_id", "u1"));

            Assert.Equal("C7", push.CmdID);
            Assert.Equal("u1", push.UserID);
        }

        [Fact]
        public void FundPasswordCheckPacksEachValueUnderItsOwnField()
        {
            var req = new Req331124 { OpBranchNo = 8, OpEntrustWay = '7', OpStation = "st", BranchNo = 3, ClientId = "C001", FundAccount = "F001", UserToken = "tok", PasswordType = '2', Password = "pw1" };
            var unpacker = Packed(req);
            Assert.Equal(8, unpacker.GetInt("op_branch_no"));
            Assert.Equal("C001", unpacker.GetStr("client_id"));
            Assert.Equal("F001", unpacker.GetStr("fund_account"));
            Assert.Equal(req.Pwd, unpacker.GetRaw("password"));
            Assert.Equal("tok", unpacker.GetStr("user_token"));
            Assert.Equal('2', unpacker.GetChar("password_type"));
        }

        [Fact]
        public void OrderAndPasswordChangeSendTheirPasswordsEncoded()
        {
            var order = new Req338208 { Password = "pw1" };
            Assert.Equal(order.Pwd, Packed(order).GetRaw("20"));
            var change = Packed(new Req8020001 { Password = "pw1", NewPassword = "np2" });
            Assert.Equal(new Req8020001 { Password = "np2" }.Pwd, change.GetRaw("new_password"));
        }

        [Fact]
        public void SessionRequestsSendTheirStation()
        {
            Assert.Equal("st", Packed(new Req331480 { FundAccount = "F001", Password = "pw1", OpStation = "st" }).GetStr("I11078"));
            Assert.Equal("st", Packed(new Req331481 { FundAccount = "F001", OpStation = "st" }).GetStr("I11078"));
        }

        [Fact]
        public void WithdrawPacksTheTokenUnderTheTokenField()
        {
            var unpacker = Packed(new Req338217 { UserToken = "tok", ExchangeType = "F4", Password = "pw1" });
            Assert.Equal("tok", unpacker.GetStr("164"));
            Assert.Equal("F4", unpacker.GetStr("161"));
        }

        [Fact]
        public void ExchangeStatusQuerySendsItsPositionString()
        {
            Assert.Equal("p9", Packed(new Req338313 { PositionStr = "p9" }).GetStr("5758"));
        }

        [Fact]
        public void ShortQuotePushLeavesMissingDepthVolumesAtZero()
        {
            var push = new Push33100();
            push.Parser(Row("out_list", Joined(30, i => "100")));

            Assert.Equal(100u, push.Quota.BidGrd[0].EntrustCount);
            Assert.Equal(0u, push.Quota.BidGrd[1].EntrustCount);
            Assert.Equal(0u, push.Quota.OfferGrp[4].EntrustCount);
            Assert.Equal(-1, push.Quota.BidGrd[1].EntrustPx);
        }

        [Fact]
        public void SnapshotPushBeforeTheCloseRatesTheLastPrice()
        {
            // Entry 5 is the previous close, 9 the last price and 21 the day's close, not known yet.
            var push = new Push10008();
            push.Parser(Row("à", Joined(46, i => i == 5 ? "10" : i == 9 ? "11" : i == 21 ? "0" : "1")));

            Assert.Equal(1, push.Quota.PxChange, 6);
            Assert.Equal(0.1, push.Quota.PxChangeRate, 6);
        }

        [Fact]
        public void OrderPushWithAnEmptyDirectionIsStillParsed()
        {
            var push = new Push33101();
            push.Parser(Row("out_list", "12\u0001F001\u0001F4\u0001IF2409\u00011\u0001\u0001\u0001U1"));

            Assert.Equal(12, push.OrdRtn.EntrustNo);
            Assert.Equal("IF2409", push.OrdRtn.FutuCode);
            Assert.Equal('\0', push.OrdRtn.FuturesDirection);
            Assert.Equal("U1", push.OrdRtn.TradeUnit);
        }

        [Fact]
        public void TransferReplyKeepsTheCentsOfItsAmount()
        {
            var packer = new T2Packer();
            packer.BeginPack();
            packer.AddFieldDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10860));
            packer.AddValue(1234.56);
            packer.EndPack();

            var rsp = new Rsp332200();
            rsp.Parser(new T2UnPacker(packer.PackerBuffer));

            Assert.Equal(1234.56, rsp.OccurBalance, 6);
        }

        [Fact]
        public void OrderRequestsSendTheOperatorBranchUnderItsField()
        {
            Assert.Equal(8, Packed(new Req6111002 { OpBranchNo = 8, Password = "pw1" }).GetInt("op_branch_no"));
            Assert.Equal(8, Packed(new Req6117001 { OpBranchNo = 8, Password = "pw1" }).GetInt("op_branch_no"));
        }

        [Fact]
        public void QuoteQuerySendsStationAndOperatorUnderTheirOwnFields()
        {
            var unpacker = Packed(new VELMENIA.Request.Req8106008 { OpStation = "st", OperatorNo = "op1", Password = "pw1" });
            Assert.Equal("st", unpacker.GetStr("op_station"));
            Assert.Equal("op1", unpacker.GetStr("operator_no"));
        }

        [Fact]
        public void RepliesFillEveryFieldTheyHold()
        {
            var fund = new Rsp6111500();
            fund.Parser(Row("11344", "12.5", "real_buy_balance", "3.25"));
            Assert.Equal(12.5, fund.FetchBalance);
            Assert.Equal(3.25, fund.RealBuyBalance);

            var contract = new FuturesContractResponse();
            contract.Parser(Row("dropunit", "1500"));
            Assert.Equal(1500, contract.DropUnit);

            var fares = new Rsp338304();
            fares.Parser(Row("fund_account", "F001", "stop_flag", "1", "open_ratio", "0.1", "amount_per_hand", "10", "drop_fare", "2.5"));
            Assert.Equal("F001", fares.FundAccount);
            Assert.Equal('1', fares.StopFlag);
            Assert.Equal(0.1, fares.OpenRatio);
            Assert.Equal(10, fares.AmountPerHand);
            Assert.Equal(2.5, fares.DropFare);

            var position = new Rsp338307();
            position.Parser(Row("20772", "88.5"));
            Assert.Equal(88.5, position.DropBalance);

            var history = new Rsp339854();
            history.Parser(Row("18586", "100.25", "18610", "-7.5"));
            Assert.Equal(100.25, history.SumIncome);
            Assert.Equal(-7.5, history.SumIncomeFloat);

            var holding = new Rsp6111503();
            holding.Parser(Row("income_balance_nofare", "42.5"));
            Assert.Equal(42.5, holding.IncomeBalanceNofare);

            var market = new Rsp6411000();
            market.Parser(Row("11312", "9000", "6094", "10.5", "6228", "7", "6026", "10.1", "2606", "1"));
            Assert.Equal(9000, market.EnableBalance);
            Assert.Equal(10.5, market.HighBuyPrice);
            Assert.Equal(7, market.LowSellAmount);
            Assert.Equal(10.1, market.FutuOpenPrice);
            Assert.Equal('1', market.HedgeType);

            var order = new Rsp6411002();
            order.Parser(Row("10824", "7"));
            Assert.Equal("7", order.EntrustOccasion);

            var combination = new Rsp6411504();
            combination.Parser(Row("amount_per_hand", "300", "cmb_num", "2"));
            Assert.Equal(300, combination.AmountPerHand);

            var margin = new Rsp6411505();
            margin.Parser(Row("5852", "2", "3722", "F"));
            Assert.Equal('2', margin.FutuProductType);
            Assert.Equal("F", margin.FutucodeType);

            var entrust = new Rsp8020008();
            entrust.Parser(Row("hedge_type", "1", "fare_type", "3"));
            Assert.Equal('1', entrust.HedgeType);
        }

        [Fact]
        public void MultiLevelQueryReportsTheGatewaysError()
        {
            var rsp = new Rsp338341();
            rsp.Parser(Row("832", "-61", "852", "no such contract"));
            Assert.Equal(-61, rsp.ErrorNo);
            Assert.Equal("no such contract", rsp.ErrorInfo);
        }

        [Fact]
        public void OrderPushKeepsTheOrderedQuantityBesideTheOpenOne()
        {
            var packer = new T2Packer();
            packer.BeginPack("POSITIONSTR");
            packer.AddField("Result");
            packer.AddValue("F001\u000193000\u0001p1");
            packer.NewDataset("MX", 0);
            packer.AddField("Result");
            packer.AddFieldChar("EntrustReturnType");
            packer.AddValue(Joined(34, i => i == 11 ? "10" : i == 14 ? "6" : "1"));
            packer.AddValue('O');
            foreach (var name in new[] { "TRMX", "QAR", "HSR" })
            {
                packer.NewDataset(name, 0);
                packer.AddField("Result");
            }
            packer.EndPack();
            var unpacker = new T2UnPacker(packer.PackerBuffer);

            var push = new Push33115();
            push.Parser(unpacker);

            Assert.Equal(10, push.orlist[0].EntrustAmount);
            Assert.Equal(6, push.orlist[0].CurrEntrustAmount);
        }
    }
}
