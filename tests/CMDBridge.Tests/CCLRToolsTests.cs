using System.Runtime.InteropServices;
using System.Text;
using CMDBridge;
using Xunit;

namespace CMDBridge.Tests
{
    public class CCLRToolsTests
    {
        private static void Text(byte[] buffer, int offset, string value)
        {
            Encoding.ASCII.GetBytes(value).CopyTo(buffer, offset);
        }

        [Fact]
        public unsafe void OrderFieldsAreReadAtTheirOffsets()
        {
            byte[] order = new byte[968];
            Text(order, 99, "CMD1");
            Text(order, 132, "CMD1-2");
            Text(order, 230, "880001");
            Text(order, 249, "C77");
            Text(order, 282, "1234");
            System.BitConverter.GetBytes(9).CopyTo(order, 316);
            Text(order, 320, "REF5");
            Text(order, 386, "F1");
            Text(order, 391, "IF2406");
            order[424] = (byte)'1';
            order[425] = (byte)'2';
            order[444] = (byte)'8';
            System.BitConverter.GetBytes(3550.2).CopyTo(order, 432);
            System.BitConverter.GetBytes(5).CopyTo(order, 440);
            System.BitConverter.GetBytes(3).CopyTo(order, 448);
            System.BitConverter.GetBytes(2).CopyTo(order, 452);
            System.BitConverter.GetBytes(93015).CopyTo(order, 472);
            Text(order, 860, "P100");

            CSSTCmdOrderField field;
            fixed (byte* p = order)
            {
                field = CCLRTools.STOrderFieldToTALBERIAEntrust((l.RX*)p);
            }

            Assert.Equal("CMD1", field.CmdId);
            Assert.Equal("CMD1-2", field.ChildCmdId);
            Assert.Equal("880001", field.FundAccount);
            Assert.Equal("C77", field.ConfirmNo);
            Assert.Equal(1234, field.EntrustNo);
            Assert.Equal(9, field.SessionNo);
            Assert.Equal("REF5", field.EntrustReference);
            Assert.Equal("F1", field.ExchangeType);
            Assert.Equal("IF2406", field.Code);
            Assert.Equal((sbyte)'1', field.EntrustBs);
            Assert.Equal((sbyte)'2', field.FuturesDirection);
            Assert.Equal((sbyte)'8', field.EntrustStatus);
            Assert.Equal(3550.2, field.EntrustPrice);
            Assert.Equal(5.0, field.EntrustAmount);
            Assert.Equal(3.0, field.BusinessAmount);
            Assert.Equal(2.0, field.WithdrawAmount);
            Assert.Equal(93015, field.EntrustTime);
            Assert.Equal("P100", field.PositionStr);
        }

        [Fact]
        public unsafe void EntrustNoThatIsNotNumericReadsAsZero()
        {
            byte[] order = new byte[968];
            Text(order, 282, "ABC");
            fixed (byte* p = order)
            {
                Assert.Equal(0, CCLRTools.STOrderFieldToTALBERIAEntrust((l.RX*)p).EntrustNo);
            }
        }

        [Fact]
        public unsafe void ExtraParamIsCopiedSoTheSourceMayGo()
        {
            byte[] source = { 1, 2, 3 };
            TALBERIATradeCmdParam param = new TALBERIATradeCmdParam();
            fixed (byte* p = source)
            {
                param.SetExtraParam(3, p);
            }
            source[0] = 9;

            Assert.Equal(3, param.ExtraParamLen);
            Assert.Equal(1, param.ExtraParam[0]);
            Assert.Equal(3, param.ExtraParam[2]);
        }

        [Fact]
        public unsafe void EmptyExtraParamLeavesNoBuffer()
        {
            CSSTCmdField cmd = new CSSTCmdField();
            byte[] source = { 1 };
            fixed (byte* p = source)
            {
                cmd.SetTriggerExtraParamByCopy(0, p);
            }
            Assert.Equal(0, cmd.TriggerExtraParamLen);
            Assert.True(cmd.TriggerExtraParam == null);
        }
    }
}
