using System;
using GALRONOR.DBAccess;
using Xunit;

namespace GALRONOR.DBAccess.Tests
{
    [Collection("DefaultDB")]
    public class ArbitrageRiskFreeRecordCRUDTests
    {
        private readonly string client = Guid.NewGuid().ToString("N");

        public ArbitrageRiskFreeRecordCRUDTests()
        {
            ClientStrategyCRUDTests.CreateSchema();
        }

        [Fact]
        public void LiveRecordsAreListedNewestFirstUntilDeleted()
        {
            var first = new ArbitrageRiskFreeRecord { client_id = client, record_name = "box 1", high_strike_price = "3.0", low_strike_price = "2.9", unique_id = "u1", expire_date = DateTime.Today };
            var second = new ArbitrageRiskFreeRecord { client_id = client, record_name = "box 2", unique_id = "u2", expire_date = DateTime.Today.AddDays(10) };
            ArbitrageRiskFreeRecordCRUD.saveArbitrageRiskFreeRecord(first);
            int secondId = ArbitrageRiskFreeRecordCRUD.saveArbitrageRiskFreeRecord(second);
            ArbitrageRiskFreeRecordCRUD.saveArbitrageRiskFreeRecord(new ArbitrageRiskFreeRecord { client_id = client, unique_id = "u3", expire_date = DateTime.Today.AddDays(-1) });

            var listed = ArbitrageRiskFreeRecordCRUD.LoadArbitrageRiskFreeRecordList(client);
            Assert.Equal(new[] { "box 2", "box 1" }, listed.ConvertAll(r => r.record_name));
            Assert.Equal(secondId, listed[0].record_id);
            Assert.Equal("2.9", listed[1].low_strike_price);

            ArbitrageRiskFreeRecordCRUD.deleteArbitrageRiskFreeRecord(second);

            Assert.Equal("u1", Assert.Single(ArbitrageRiskFreeRecordCRUD.LoadArbitrageRiskFreeRecordList(client)).unique_id);
        }
    }
}
