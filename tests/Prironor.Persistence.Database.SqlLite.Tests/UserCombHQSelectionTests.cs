using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;
using Xunit;

namespace Prironor.Persistence.Database.SqlLite.Tests
{
    [Collection("LocalDb")]
    public class UserCombHQSelectionTests
    {
        private readonly string account = Guid.NewGuid().ToString("N");
        private readonly UserCombHQSelectionSqlLiteService selection = UserCombHQSelectionSqlLiteService.GetInstance();

        public UserCombHQSelectionTests()
        {
            SqlService.GetInstance().OpenConn();
        }

        [Fact]
        public void APageComesBackWithItsContractsInDisplayOrder()
        {
            UserCombPageModel page = new UserCombPageModel { PageName = "跨期", AccountID = account };
            page.UserCustomHqInfos.Add(new SelfHqInfo { LocalID = 1, Code = "IF2406-IF2409", ExchangeType = "F3", DisplayIndex = 0 });
            page.UserCustomHqInfos.Add(new SelfHqInfo { LocalID = 2, Code = "IH2406-IH2409", ExchangeType = "F3", DisplayIndex = 1 });
            Assert.True(selection.InsertUserCombPage(page));
            Assert.True(selection.InsertCombPageHQ(page));

            Assert.True(selection.UpdateCombPageHQDisplayIndex(new SelfHqInfo { LocalID = 1, Code = "IF2406-IF2409", DisplayIndex = 5 }, page.PageID));

            UserCombPageModel loaded = Assert.Single(selection.SelectAllCombPage(account));
            Assert.Equal(page.PageID, loaded.PageID);
            Assert.Equal("跨期", loaded.PageName);
            Assert.Equal(new long[] { 2, 1 }, loaded.UserCustomHqInfos.Select(h => h.LocalID));
            Assert.Equal("F3", loaded.UserCustomHqInfos[0].ExchangeType);
        }

        [Fact]
        public void DeletingAPageRemovesItAndItsContracts()
        {
            UserCombPageModel page = new UserCombPageModel { PageName = "跨品种", AccountID = account };
            page.UserCustomHqInfos.Add(new SelfHqInfo { LocalID = 3, Code = "IF2406-IH2406" });
            selection.InsertUserCombPage(page);
            selection.InsertCombPageHQ(page);

            selection.DeleteAll(page.PageID);

            Assert.Empty(selection.SelectAllCombPage(account));
            Assert.False(selection.UpdateCombPageHQCode(new SelfHqInfo { LocalID = 3, Code = "X" }, "IF2406-IH2406", page.PageID));
        }

        [Fact]
        public void APageWithoutNameIsNotStored()
        {
            Assert.False(selection.InsertUserCombPage(new UserCombPageModel { PageName = " ", AccountID = account }));
            Assert.Empty(selection.SelectAllCombPage(account));
        }

        [Fact]
        public void ASortOrderReplacesThePreviousOne()
        {
            selection.UpdateProductSort(new List<ProductIDSortItem> { new ProductIDSortItem { ProductID = "IF", Index = 0 }, new ProductIDSortItem { ProductID = "IH", Index = 1 } });
            selection.UpdateProductSort(new List<ProductIDSortItem> { new ProductIDSortItem { ProductID = "IH", Index = 0 }, new ProductIDSortItem { ProductID = "IF", Index = 1 } });
            selection.UpdateCodeSort(new List<UserCombSortItem> { new UserCombSortItem { LocalID = 7, Index = 2 } });

            Assert.Equal(new[] { "IH", "IF" }, selection.SelectProductSort().Select(s => s.ProductID));
            UserCombSortItem code = Assert.Single(selection.SelectCodeSort());
            Assert.Equal(7, code.LocalID);
            Assert.Equal(2, code.Index);
        }
    }
}
