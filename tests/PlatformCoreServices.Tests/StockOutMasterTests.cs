/*
 * Exercises the stock-out master through its business class and its item lines through the HTTP
 * API of the shared "api" collection. Each test draws random store, item and reference numbers and
 * unique document numbers, so the filters match only rows the test wrote. The issue test first
 * receives stock into a store through StockInTests.StockIn. It then issues from that same store
 * and reads the remaining holding back from the master row.
 */
using CoreDomain;
using Newtonsoft.Json.Linq;
using PlatformBusiness.Business;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Stock out: the stock-out master (StockOutMasterTMBL, no controller) and its item lines (StockOutDetailsTD),
    /// what a store holds before and after an issue.</summary>
    [Collection("api")]
    public class StockOutMasterTests
    {
        private readonly Api api;
        public StockOutMasterTests(Api api) { this.api = api; }

        /// <summary>
        /// Builds an open, active issue dated from the given text. The destination store is the
        /// number after the source, so FromStore and ToStore differ.
        /// </summary>
        private static StockOutMasterTMDTO Issue(int store, string docNo, string date) =>
            new StockOutMasterTMDTO { DocType = "Issue", DocNo = docNo, DocDate = DateTime.Parse(date), StoreId = store, FromStore = store, ToStore = store + 1, Status = "Open", IsActive = true };

        [Fact]
        public void StockOutMasterCreateUpdateGetListStatusDelete()
        {
            var bl = new StockOutMasterTMBL();
            // Numbers from 1000 up to int.MaxValue - 1 keep the keys apart from rows of other
            // tests. pi is used as both RefId and BillingNo, so GetListByPIId and DeleteByBillNo
            // can both reach this master.
            int store = Random.Shared.Next(1000, int.MaxValue), pi = Random.Shared.Next(1000, int.MaxValue);
            string doc = Api.Unique("ISS");
            var issue = Issue(store, doc, "2022-03-04");
            issue.RefId = pi;
            issue.BillingNo = pi;
            (issue.Amount, issue.TaxAmount, issue.CrNoteAmt, issue.DueAmount) = (12.5m, 1.5m, 3m, 9.5m);
            issue.Id = bl.Create(issue);
            Assert.True(issue.Id > 0);

            issue.Remarks = "to ward";
            Assert.True(bl.Update(issue));
            var row = bl.GetById(issue.Id);
            Assert.Equal("to ward", row.Remarks);
            Assert.Equal(store, row.StoreId);
            issue.DocNo = doc + "-c";
            // UpdateCustom is expected to report one affected row. GetByStockOutId is read with
            // Last, so the changed DocNo is checked on the last row it returns.
            Assert.Equal(1, bl.UpdateCustom(issue));
            Assert.Equal(doc + "-c", bl.GetByStockOutId(issue.Id).Last().DocNo);

            // Filtered by DocNo on the unique doc, the March window yields exactly this issue and
            // the April window yields nothing, so List filters on the document date as well as the
            // search text.
            var listed = Assert.Single(bl.List("2022-03-01", "2022-03-31", "Issue", 1, 10, "DocNo", doc, null, null, null, null, null, null, 0, null));
            Assert.Equal((issue.Id, 12.5m, 1.5m, 3m, 9.5m), (listed.Id, listed.Amount, listed.TaxAmount, listed.CrNoteAmt, listed.DueAmount));
            Assert.Empty(bl.List("2022-04-01", "2022-04-30", "Issue", 1, 10, "DocNo", doc, null, null, null, null, null, null, 0, null));
            Assert.Equal(new[] { issue.Id }, bl.GetListByPIId(pi).Select(r => r.Id));

            Assert.True(bl.StockOutStatusChanged(issue.Id, "Closed"));
            Assert.Equal("Closed", bl.GetById(issue.Id).Status);
            // A store of zero is expected to make Create throw.
            Assert.ThrowsAny<Exception>(() => bl.Create(Issue(0, doc, "2022-03-04")));

            Assert.True(bl.Delete(issue.Id));
            Assert.Null(bl.GetById(issue.Id));
            // After Delete, the same DTO is written again through the HMS create. DeleteByBillNo
            // with the same pi is then expected to remove that new master.
            int billed = bl.CreateHMSStockOutMasterTM(issue);
            Assert.True(bl.DeleteByBillNo(pi));
            Assert.Null(bl.GetById(billed));
        }

        [Fact]
        public async Task StockIssuedLowersWhatTheStoreHolds()
        {
            int store = Random.Shared.Next(1000, int.MaxValue), item = Random.Shared.Next(1000, int.MaxValue);
            await StockInTests.StockIn(api, "GRN", Api.Unique("GRN"), "2022-05-01", store, 0, (item, 10)); // 10 + 2 free
            var bl = new StockOutMasterTMBL();
            int issue = bl.Create(Issue(store, Api.Unique("ISS"), "2022-05-02"));

            Assert.Equal(1, (int)await api.Post("StockOutDetailsTD/Create", new[] { new { RefId = issue, ItemId = item, Qty = 5, IsActive = true } }));
            // The GRN above puts 12 units in the store and this line issues 5, so StockInHand
            // reads 12 - 5 = 7.
            Assert.Equal(7, bl.GetById(issue).StockInHand);
            Assert.Single(bl.GetListByDocType("Issue", store, 0));
        }

        [Fact]
        public async Task StockOutDetailsCreateUpdateGetListDelete()
        {
            int store = Random.Shared.Next(1000, int.MaxValue), item = Random.Shared.Next(1000, int.MaxValue);
            await StockInTests.StockIn(api, "GRN", Api.Unique("GRN"), "2022-06-01", store, 0, (item, 20));
            int issue = new StockOutMasterTMBL().Create(Issue(store, Api.Unique("ISS"), "2022-06-02"));
            Assert.Equal(1, (int)await api.Post("StockOutDetailsTD/Create", new[] { new { RefId = issue, ItemId = item, Qty = 2, BatchNo = "B1", IsActive = true } }));
            Assert.Equal(1, (int)await api.Post("StockOutDetailsTD/CreateHMSStockOutDetailsTD", new[] { new { RefId = issue, ItemId = item, Qty = 3, IsActive = true } }));
            Assert.Equal(1, (int)await api.Post("StockOutDetailsTD/CreateStockOutDetailsByBilling", new[] { new { RefId = issue, ItemId = item, Qty = 4, BillDtlId = 77, IsActive = true } }));
            // List returns the lines of every master, so the rows are filtered to this issue. The
            // quantities 2, 3 and 4 follow the order of the three create calls, one call per
            // create path.
            var lines = (await api.Get("StockOutDetailsTD/List")).Where(r => (int)r["RefId"] == issue).ToList();
            Assert.Equal(new[] { 2, 3, 4 }, lines.Select(r => (int)r["Qty"]));
            int line = (int)lines[0]["Id"];

            Assert.True((bool)await api.Post("StockOutDetailsTD/Update", new { Id = line, RefId = issue, ItemId = item, Qty = 6, BatchNo = "B9", IsActive = true }));
            var row = await api.Get("StockOutDetailsTD/Get?id=" + line);
            Assert.Equal(6, (int)row["Qty"]);
            Assert.Equal("B9", (string)row["BatchNo"]);

            Assert.True((bool)await api.Delete("StockOutDetailsTD/Delete?Id=" + line));
            Assert.Equal(JTokenType.Null, (await api.Get("StockOutDetailsTD/Get?id=" + line)).Type);
            // DeleteCustom takes the master id, not a line id, and clears the lines still under
            // that master.
            Assert.True((bool)await api.Delete("StockOutDetailsTD/DeleteCustom?Id=" + issue));
            Assert.DoesNotContain(await api.Get("StockOutDetailsTD/List"), r => (int)r["RefId"] == issue);
        }
    }
}
