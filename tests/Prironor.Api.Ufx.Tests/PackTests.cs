using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Xunit;

namespace Prironor.Api.Ufx.Tests
{
    public class PackTests
    {
        [Fact]
        public void RequestPacksItsFieldsUnderTheirNames()
        {
            var req = new Req8106006
            {
                OpBranchNo = 8, OpEntrustWay = '7', OpStation = "st", BranchNo = 3, OperatorNo = "op1", Password = "pw1",
                FundAccount = "F001", FutuCode = "IF2409", ExchangeType = "F4", HedgeType = '0', RequestNum = 2,
            };
            var packer = new T2Packer();
            packer.BeginPack();
            req.InitParams(packer);
            packer.EndPack();

            var unpacker = new T2UnPacker(packer.PackerBuffer);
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
    }
}
