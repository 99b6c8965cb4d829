using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Controls.DragDropControl.Utilities;
using Xunit;

namespace QUABERIX.Common.Controls.Tests
{
    public class TypeUtilitiesTests
    {
        private class Row { }

        private class StockRow : Row { }

        private class FundRow : Row { }

        [Fact]
        public void SeveralDraggedItemsTravelAsAListOfTheirCommonBaseClass()
        {
            var stock = new StockRow();
            var fund = new FundRow();

            var data = TypeUtilities.CreateDynamicallyTypedList(new object[] { stock, fund });

            var list = Assert.IsType<List<Row>>(data);
            Assert.Equal(new Row[] { stock, fund }, list);
            Assert.Equal(typeof(object), TypeUtilities.GetCommonBaseClass(new object[] { stock, "text" }));
            Assert.Equal(typeof(object), TypeUtilities.GetCommonBaseClass(new object[0]));
        }

        [Fact]
        public void AListIsUsedAsItIsAndOtherCollectionsAreCopied()
        {
            IList rows = new List<Row> { new StockRow() };
            var query = rows.Cast<Row>().Where(r => r is StockRow);

            Assert.Same(rows, TypeUtilities.TryGetList(rows));
            var copy = TypeUtilities.TryGetList(query);
            Assert.NotSame(rows, copy);
            Assert.Equal(rows.Cast<object>(), copy.Cast<object>());
            Assert.Null(TypeUtilities.TryGetList(null));
        }
    }
}
