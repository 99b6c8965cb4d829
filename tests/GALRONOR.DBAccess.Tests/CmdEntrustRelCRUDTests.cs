using System;
using GALRONOR.DBAccess;
using Xunit;

namespace GALRONOR.DBAccess.Tests
{
    [Collection("DefaultDB")]
    public class CmdEntrustRelCRUDTests
    {
        private readonly string client = Guid.NewGuid().ToString("N");

        public CmdEntrustRelCRUDTests()
        {
            ClientStrategyCRUDTests.CreateSchema();
        }

        [Fact]
        public void ARequestIsLinkedToItsCommandAndFoundByIt()
        {
            CmdEntrustRelCRUD.saveCmdEntrustRel(new CmdEntrustRel
            {
                request_id = 7, client_id = client, entrust_code = "10005001", entrust_bs = '1', entrust_kp = 'O',
                entrust_amount = 3, request_status = 0, src_page_id = "page1", create_time = "09:30:00"
            });

            CmdEntrustRelCRUD.updateCmdEntrustRel(new CmdEntrustRel { request_id = 7, client_id = client, cmd_id = "C7", request_status = 1, update_time = "09:30:01" });

            CmdEntrustRel rel = CmdEntrustRelCRUD.SelectCmdEntrustRelByCmdId("C7", client);
            Assert.Equal(7, rel.request_id);
            Assert.Equal('O', rel.entrust_kp);
            Assert.Equal(1, rel.request_status);
            Assert.Equal("C7", CmdEntrustRelCRUD.SelectCmdEntrustRelByRequestId(7, client).cmd_id);
            Assert.Single(CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("page1", 1, client));
        }

        [Fact]
        public void LookupsWithoutMatchGiveNull()
        {
            Assert.Null(CmdEntrustRelCRUD.SelectCmdEntrustRelByCmdId("none", client));
            Assert.Null(CmdEntrustRelCRUD.SelectCmdEntrustRelByRequestId(1, client));
            Assert.Null(CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("page1", 0, client));
        }
    }
}
