/*
 * Tests stock in documents and their related records: the master with its item lines and tax sub
 * lines, the approval status calls, the approval rule master, transaction approvals, and the
 * filtered, paged list. Most tests go over HTTP through the Api helper and use StockIn to create a
 * master and then post its lines as one array. A few tests call StockOutSubDetailsTDBL,
 * StockWOSubDetailsTDBL and CommonOperations directly. Random store, item and transaction numbers
 * and Api.Unique document names are used, and the checks that expect a single row or an exact list
 * rely on these values matching no other rows.
 */
using CoreDomain;
using Newtonsoft.Json.Linq;
using PlatformBusiness.Business;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Stock in: a stock in with its lines and tax lines, the approvals that move its status, the paged list's filters.</summary>
    [Collection("api")]
    public class StockInTests
    {
        private readonly Api api;
        public StockInTests(Api api) { this.api = api; }

        /// <summary>A stock in into store `store` with one line an (item, qty); hands back its Id.</summary>
        internal static async Task<int> StockIn(Api api, string docType, string docNo, string date, int store, int refId, params (int Item, int Qty)[] lines)
        {
            // The master starts with Status "Open" and Amount 100, and ToStore is the same store
            // as StoreId.
            int id = (int)await api.Post("StockInMasterTM/Create", new { DocType = docType, DocNo = docNo, DocDate = date, StoreId = store, ToStore = store, RefId = refId, Amount = 100m, Status = "Open", IsActive = true });
            Assert.True(id > 0);
            // One line is built per (Item, Qty) pair and tied to the master by RefId = id;
            // FreeQty, Rate, BatchNo and ExpiryDate are the same on each line.
            var body = lines.Select(l => new { RefId = id, ItemId = l.Item, Qty = l.Qty, FreeQty = 2, Rate = 2.5m, BatchNo = "B1", ExpiryDate = "2030-01-01", IsActive = true }).ToArray();
            // Details Create takes the whole array and answers 1 rather than Ids; callers find the
            // line Ids through GetByStockInId.
            Assert.Equal(1, (int)await api.Post("StockInDetailsTD/Create", body));
            return id;
        }

        [Fact]
        public async Task StockInWithItsLinesReadBackUpdatedListedAndDeleted()
        {
            int store = Random.Shared.Next(1000, int.MaxValue), pi = Random.Shared.Next(1000, int.MaxValue), item = Random.Shared.Next(1000, int.MaxValue);
            string docNo = Api.Unique("GRN");
            // Two lines, item with 10 and item + 1 with 4. pi is sent as RefId and is later the
            // key for GetListByPIId.
            int id = await StockIn(api, "GRN", docNo, "2024-05-10", store, pi, (item, 10), (item + 1, 4));

            // GetByStockInId answers one row per line, with the quantity in ItemQuantity and the
            // master's DocNo on each row; the array assertion expects the lines in the order they
            // were posted.
            var lines = await api.Get("StockInMasterTM/GetByStockInId?id=" + id);
            Assert.Equal(new[] { (item, 10), (item + 1, 4) }, lines.Select(l => ((int)l["ItemId"], (int)l["ItemQuantity"])).ToArray());
            Assert.All(lines, l => Assert.Equal(docNo, (string)l["DocNo"]));

            // Update sets a new DocNo and Remarks; Get must show both, and StoreId must stay the
            // same.
            Assert.True((bool)await api.Post("StockInMasterTM/Update", new { Id = id, DocType = "GRN", DocNo = docNo + "-b", DocDate = "2024-05-10", StoreId = store, RefId = pi, Remarks = "checked", IsActive = true }));
            var row = await api.Get("StockInMasterTM/Get?id=" + id);
            Assert.Equal(docNo + "-b", (string)row["DocNo"]);
            Assert.Equal("checked", (string)row["Remarks"]);
            Assert.Equal(store, (int)row["StoreId"]);

            var byPi = Assert.Single(await api.Get("StockInMasterTM/GetListByPIId?Id=" + pi));
            // GetListByPIId gives one row for pi, counting its two lines in ItemCout.
            Assert.Equal(2, (int)byPi["ItemCout"]);
            Assert.Contains(await api.Get($"StockInMasterTM/ListByStockInCode?Code={docNo}&DocType=GRN&StoreId={store}"), r => (int)r["Id"] == id);
            // GetListByDocType gives one row for GRN in this store, whose SetsCount equals the two
            // lines.
            Assert.Equal(2, (int)Assert.Single(await api.Get($"StockInMasterTM/GetListByDocType?Doctype=GRN&StoreId={store}"))["SetsCount"]);

            // StockInStatusChanged takes the new status from the query string, and Get then reads
            // back "Closed".
            Assert.True((bool)await api.Put($"StockInMasterTM/StockInStatusChanged?Id={id}&Status=Closed"));
            Assert.Equal("Closed", (string)(await api.Get("StockInMasterTM/Get?id=" + id))["Status"]);

            Assert.True((bool)await api.Delete("StockInMasterTM/Delete?Id=" + id));
            // After Delete, Get answers a JSON null token rather than an error.
            Assert.Equal(JTokenType.Null, (await api.Get("StockInMasterTM/Get?id=" + id)).Type);
        }

        [Fact]
        public async Task DeletedStockInAnswersNoLines()
        {
            int id = await StockIn(api, "GRN", Api.Unique("GRN"), "2024-05-20", Random.Shared.Next(1000, int.MaxValue), 0, (Random.Shared.Next(1000, int.MaxValue), 3));
            Assert.Single(await api.Get("StockInMasterTM/GetByStockInId?id=" + id));
            Assert.True((bool)await api.Delete("StockInMasterTM/Delete?Id=" + id));
            // Once the master is deleted, GetByStockInId answers an empty list for its Id.
            Assert.Empty(await api.Get("StockInMasterTM/GetByStockInId?id=" + id));
        }

        [Fact]
        public async Task CreateWithoutDocTypeIsRefused()
        {
            var (result, error) = await api.Send(HttpMethod.Post, "StockInMasterTM/Create", new { DocType = "", StoreId = 5, IsActive = true });
            Assert.NotNull(error);
            Assert.False(result.HasValues);
        }

        [Fact]
        public async Task StockInDetailsUpdateGetListDelete()
        {
            int item = Random.Shared.Next(1000, int.MaxValue);
            int id = await StockIn(api, "GRN", Api.Unique("GRN"), "2024-06-01", Random.Shared.Next(1000, int.MaxValue), 0, (item, 3));
            // The Id of the single line comes from StockDetailsId in GetByStockInId, not from a
            // field named Id.
            int line = (int)Assert.Single(await api.Get("StockInMasterTM/GetByStockInId?id=" + id))["StockDetailsId"];

            // Qty changes from 3 to 7 and BatchNo from B1 to B2; both must come back from Get.
            Assert.True((bool)await api.Post("StockInDetailsTD/Update", new { Id = line, RefId = id, ItemId = item, Qty = 7, BatchNo = "B2", ExpiryDate = "2031-02-03", IsActive = true }));
            var row = await api.Get("StockInDetailsTD/Get?id=" + line);
            Assert.Equal(7, (int)row["Qty"]);
            Assert.Equal("B2", (string)row["BatchNo"]);
            Assert.Contains(await api.Get("StockInDetailsTD/List"), r => (int)r["Id"] == line && (int)r["ItemId"] == item);

            // An Update with ItemId 0 is refused with an error.
            var (_, error) = await api.Send(HttpMethod.Post, "StockInDetailsTD/Update", new { Id = line, RefId = id, ItemId = 0, Qty = 7 });
            Assert.NotNull(error);

            Assert.True((bool)await api.Delete("StockInDetailsTD/Delete?Id=" + line));
            Assert.DoesNotContain(await api.Get("StockInDetailsTD/List"), r => (int)r["Id"] == line);
        }

        [Fact]
        public async Task StockInSubDetailsCreateUpdateGetListDelete()
        {
            int master = Random.Shared.Next(1000, int.MaxValue);
            // Type changes from CGST to SGST between Create and Update, and Get must show SGST
            // with the same MasterId.
            int id = (int)await api.Post("StockInSubDetailsTD/Create", new { MasterId = master, DetailId = 3, SubMasterId = 4, Percentage = 9m, Amount = 12.5m, Type = "CGST", IsActive = true });
            Assert.True((bool)await api.Post("StockInSubDetailsTD/Update", new { Id = id, MasterId = master, DetailId = 3, SubMasterId = 4, Percentage = 9m, Amount = 12.5m, Type = "SGST", IsActive = true }));
            var row = await api.Get("StockInSubDetailsTD/Get?id=" + id);
            Assert.Equal("SGST", (string)row["Type"]);
            Assert.Equal(master, (int)row["MasterId"]);
            Assert.Contains(await api.Get("StockInSubDetailsTD/List"), r => (int)r["Id"] == id);

            // A Create with DetailId 0 is refused.
            Assert.NotNull((await api.Send(HttpMethod.Post, "StockInSubDetailsTD/Create", new { MasterId = master, DetailId = 0 })).Error);

            Assert.True((bool)await api.Delete("StockInSubDetailsTD/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("StockInSubDetailsTD/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task ApprovalMovesTheStatusOfTheStockInAndItsLines()
        {
            int id = await StockIn(api, "GRN", Api.Unique("GRN"), "2024-07-01", Random.Shared.Next(1000, int.MaxValue), 0, (11, 1), (12, 2));
            // Newly posted lines read IsApproved 0.
            Assert.All(await api.Get("StockInMasterTM/GetByStockInId?id=" + id), l => Assert.Equal(0, (int)l["IsApproved"]));

            // Both calls take their values from the query string with an empty body and answer the
            // text "True"; the first targets the master and the second the lines, and afterwards
            // every line reads 1.
            Assert.Equal("True", (string)await api.Post($"StockInMasterTM/UpdateApprovalStatus?EntityTransactionId={id}&IsApproved=1", new { }));
            Assert.Equal("True", (string)await api.Post($"StockInMasterTM/UpdateStockInDetailApprovalStatus?EntityTransactionId={id}&IsApproved=1", new { }));
            Assert.All(await api.Get("StockInMasterTM/GetByStockInId?id=" + id), l => Assert.Equal(1, (int)l["IsApproved"]));

            // The line status can move on from 1 to 2.
            Assert.Equal("True", (string)await api.Post($"StockInMasterTM/UpdateStockInDetailApprovalStatus?EntityTransactionId={id}&IsApproved=2", new { }));
            Assert.All(await api.Get("StockInMasterTM/GetByStockInId?id=" + id), l => Assert.Equal(2, (int)l["IsApproved"]));

            // int.MaxValue serves as an Id that no stock in is expected to have, and the master
            // call must answer "False" for it.
            Assert.Equal("False", (string)await api.Post($"StockInMasterTM/UpdateApprovalStatus?EntityTransactionId={int.MaxValue}&IsApproved=1", new { }));
        }

        [Fact]
        public async Task ListFiltersByDateWindowAndDocTypeAndPages()
        {
            // The unique DocType values leave only three rows in view: two of type grn, dated
            // January and February, and one of type ret, dated January.
            string grn = Api.Unique("G"), ret = Api.Unique("R");
            int store = Random.Shared.Next(1000, int.MaxValue);
            int jan = await StockIn(api, grn, "J", "2023-01-15", store, 0, (1, 1));
            int feb = await StockIn(api, grn, "F", "2023-02-15", store, 0, (1, 1));
            int janRet = await StockIn(api, ret, "JR", "2023-01-20", store, 0, (1, 1));
            string list = "StockInMasterTM/List/StartDate/EndDate/DocType/PageNum/PageSize";

            // January window and type grn: only jan matches.
            var rows = await api.Get($"{list}?startDate=2023-01-01&endDate=2023-01-31&DocType={grn}&pageNum=1&pageSize=10");
            Assert.Equal(new[] { jan }, rows.Select(r => (int)r["Id"]));
            // DocType takes a comma-separated list, so both January rows come back; the expected
            // order, janRet before jan, puts the later date and the later-created row first.
            rows = await api.Get($"{list}?startDate=2023-01-01&endDate=2023-01-31&DocType={grn},{ret}&pageNum=1&pageSize=10");
            Assert.Equal(new[] { janRet, jan }, rows.Select(r => (int)r["Id"]));
            // Whole year, page size 1, page 2: of the two grn rows, ordered feb then jan, page 2
            // holds jan, and rowscount carries the total of 2 across all pages.
            rows = await api.Get($"{list}?startDate=2023-01-01&endDate=2023-12-31&DocType={grn}&pageNum=2&pageSize=1");
            var only = Assert.Single(rows);
            Assert.Equal(jan, (int)only["Id"]);
            Assert.Equal(2, (int)only["rowscount"]);
            // columnName and columnValue narrow the rows by DocNo, so "F" leaves only feb.
            rows = await api.Get($"{list}?startDate=2023-01-01&endDate=2023-12-31&DocType={grn}&pageNum=1&pageSize=10&columnName=DocNo&columnValue=F");
            Assert.Equal(new[] { feb }, rows.Select(r => (int)r["Id"]));
        }

        [Fact]
        public async Task AuthorizeMASCreateUpdateGetListDelete()
        {
            string doc = Api.Unique("GRN");
            // The local builder makes Create (Id 0) and Update (existing Id) send the same rule,
            // apart from role and level.
            object Level(int id, int role, int level) => new { Id = id, DocType = doc, Category = 1, Condition = ">", Condition1 = "<=", MinAmount = 10m, MaxAmount = 5000m, RoleId = role, Level = level, SLA = 2, SLAType = "Days", HospitalId = 1, BranchId = 1, IsActive = true };
            int id = (int)await api.Post("AuthorizeMAS/Create", Level(0, 3, 1));
            Assert.True((bool)await api.Post("AuthorizeMAS/Update", Level(id, 4, 2)));
            var row = await api.Get("AuthorizeMAS/Get?id=" + id);
            Assert.Equal(4, (int)row["RoleId"]);
            Assert.Equal(2, (int)row["Level"]);
            Assert.Contains(await api.Get("AuthorizeMAS/List"), r => (int)r["Id"] == id && (string)r["DocType"] == doc);

            // A rule with RoleId 0 is refused.
            Assert.NotNull((await api.Send(HttpMethod.Post, "AuthorizeMAS/Create", new { DocType = doc, RoleId = 0, Level = 1 })).Error);

            Assert.True((bool)await api.Delete("AuthorizeMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("AuthorizeMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task StoredAmountsComeBackFromGetAndList()
        {
            int master = Random.Shared.Next(1000, int.MaxValue), item = Random.Shared.Next(1000, int.MaxValue);
            // Check reads the row twice, once from Get and once picked out of List, and compares
            // each column with exact decimal equality, so 10.25 must not come back rounded; the
            // message shows the value that was read.
            async Task Check(string ctrl, int id, params (string Column, decimal Value)[] stored)
            {
                foreach (JToken row in new[] { await api.Get($"{ctrl}/Get?id={id}"), Assert.Single(await api.Get(ctrl + "/List"), r => (int)r["Id"] == id) })
                    foreach (var (column, value) in stored)
                        Assert.True(value == (decimal)row[column], $"{ctrl} {column}: {row[column]}");
            }

            // MinAmount and MaxAmount carry fractions so that any rounding on storage would fail
            // Check; RoleId 3 converts to decimal in the tuple.
            int auth = (int)await api.Post("AuthorizeMAS/Create", new { DocType = Api.Unique("GRN"), RoleId = 3, Level = 1, MinAmount = 10.25m, MaxAmount = 5000.5m, IsActive = true });
            await Check("AuthorizeMAS", auth, ("MinAmount", 10.25m), ("MaxAmount", 5000.5m), ("RoleId", 3));
            int tax = (int)await api.Post("StockInSubDetailsTD/Create", new { MasterId = master, DetailId = 3, Percentage = 9m, Amount = 12.5m, Type = "CGST", IsActive = true });
            await Check("StockInSubDetailsTD", tax, ("Percentage", 9m), ("Amount", 12.5m));

            Assert.Equal(1, (int)await api.Post("StockInDetailsTD/Create", new[] { new { RefId = master, ItemId = item, Qty = 1, AuthorizedAmount = 7.25m, PackSizeId = 2, Rate = 1.5m, UnitMRP = 2.25m, Brand = 3, ModelNumber = 4, Size = 5, IsActive = true } }));
            // The line's Id is found in List through the random master number in RefId.
            await Check("StockInDetailsTD", (int)Assert.Single(await api.Get("StockInDetailsTD/List"), r => (int)r["RefId"] == master)["Id"], ("AuthorizedAmount", 7.25m), ("PackSizeId", 2), ("Rate", 1.5m), ("UnitMRP", 2.25m), ("Brand", 3), ("ModelNumber", 4), ("Size", 5));
            var outLine = new { RefId = master, ItemId = item, Qty = 1, AuthorizedAmount = 3.5m, PackSizeId = 2, Rate = 1.5m, DiscountPer = 2m, DiscountAmount = 0.03m, PurchaseTax = 5m,
                PurchaseTaxAmount = 0.08m, SaleTax = 6m, SaleTaxAmount = 0.09m, LendingRate = 1.6m, UnitRate = 1.4m, UnitMRP = 2.25m, CreatedBy = 4, IsActive = true };
            Assert.Equal(1, (int)await api.Post("StockOutDetailsTD/Create", new[] { outLine }));
            // Every property of outLine except RefId, ItemId and IsActive is read back and
            // compared as a decimal, including small values such as 0.03.
            await Check("StockOutDetailsTD", (int)Assert.Single(await api.Get("StockOutDetailsTD/List"), r => (int)r["RefId"] == master)["Id"],
                JObject.FromObject(outLine).Properties().Where(p => p.Name is not ("RefId" or "ItemId" or "IsActive")).Select(p => (p.Name, (decimal)p.Value)).ToArray());

            // These two tax sub line kinds are checked through their business classes rather than
            // HTTP: Create returns the Id, and both GetById and List must give back the same
            // Percentage and Amount.
            var outTaxes = new StockOutSubDetailsTDBL();
            int outTax = outTaxes.Create(new StockOutSubDetailsTDDTO { MasterId = master, DetailId = 5, Percentage = 6m, Amount = 3.25m, IsActive = true });
            foreach (var row in new[] { outTaxes.GetById(outTax), outTaxes.List().Single(r => r.Id == outTax) })
                Assert.Equal((6m, 3.25m), (row.Percentage, row.Amount));
            var woTaxes = new StockWOSubDetailsTDBL();
            int woTax = woTaxes.Create(new StockWOSubDetailsTDDTO { MasterId = master, DetailId = 5, Percentage = 12m, Amount = 4.75m, IsActive = true });
            foreach (var row in new[] { woTaxes.GetById(woTax), woTaxes.List().Single(r => r.Id == woTax) })
                Assert.Equal((12m, 4.75m), (row.Percentage, row.Amount));
        }

        [Fact]
        public async Task EntityTransactionApprovalCreateUpdateGetListDelete()
        {
            // TransactionID is a long from NextInt64, and Get must return it unchanged when read
            // as long.
            long transaction = Random.Shared.NextInt64(1000, long.MaxValue);
            // DateOfApproval is sent as a number in yyyyMMdd form and changes by one day in the
            // Update.
            int id = (int)await api.Post("EntityTransactionApproval/Create", new { EntityID = 3, TransactionID = transaction, ApproverID = 7, DateOfApproval = 20240305, ApprovalStatus = "Pending", ApprovalLevel = 1 });
            Assert.True((bool)await api.Post("EntityTransactionApproval/Update", new { ID = id, EntityID = 3, TransactionID = transaction, ApproverID = 7, DateOfApproval = 20240306, ApprovalStatus = "Approved", ApprovalLevel = 1 }));
            var row = await api.Get("EntityTransactionApproval/Get?id=" + id);
            Assert.Equal("Approved", (string)row["ApprovalStatus"]);
            Assert.Equal(transaction, (long)row["TransactionID"]);
            Assert.Contains(await api.Get("EntityTransactionApproval/List"), r => (int)r["ID"] == id);

            // A Create with TransactionID 0 is refused.
            Assert.NotNull((await api.Send(HttpMethod.Post, "EntityTransactionApproval/Create", new { EntityID = 3, TransactionID = 0, ApprovalStatus = "Pending" })).Error);

            // This controller's key is ID in upper case, in the Delete query as well as in the
            // rows.
            Assert.True((bool)await api.Delete("EntityTransactionApproval/Delete?ID=" + id));
            Assert.DoesNotContain(await api.Get("EntityTransactionApproval/List"), r => (int)r["ID"] == id);
        }

        [Fact]
        public async Task ApprovalPendingAtOneOfTwoLevelsThenRejectedThenApproved()
        {
            long transaction = Random.Shared.NextInt64(1000, long.MaxValue);
            // Two empty level mappings: as the steps below show, approvals at levels 1 and 2 are
            // both needed before IsEntityTransactionApproved returns true.
            var levels = new List<EntityApprovalMapDTO> { new EntityApprovalMapDTO(), new EntityApprovalMapDTO() };
            var ops = new CommonOperations();
            // Given rebuilds this transaction's approvals from List, keeping only the level and
            // the status.
            async Task<List<EntityTransactionApprovalDTO>> Given() =>
                (await api.Get("EntityTransactionApproval/List")).Where(r => (long)r["TransactionID"] == transaction)
                    .Select(r => new EntityTransactionApprovalDTO { ApprovalLevel = (short)r["ApprovalLevel"], ApprovalStatus = (string)r["ApprovalStatus"] }).ToList();

            await api.Post("EntityTransactionApproval/Create", new { EntityID = 3, TransactionID = transaction, ApproverID = 7, ApprovalStatus = "Approved", ApprovalLevel = 1 });
            // With level 1 approved and no level 2 row yet, the result is false with the message
            // "Approval(s) are pending.".
            Assert.False(ops.IsEntityTransactionApproved(levels, await Given(), out string info));
            Assert.Equal("Approval(s) are pending.", info);

            int second = (int)await api.Post("EntityTransactionApproval/Create", new { EntityID = 3, TransactionID = transaction, ApproverID = 8, ApprovalStatus = "Rejected", ApprovalLevel = 2 });
            // With level 2 rejected the result is still false; the expected message lacks the
            // final period of the one above, and both are compared exactly.
            Assert.False(ops.IsEntityTransactionApproved(levels, await Given(), out info));
            Assert.Equal("Approval(s) are pending", info);

            await api.Post("EntityTransactionApproval/Update", new { ID = second, EntityID = 3, TransactionID = transaction, ApproverID = 8, ApprovalStatus = "Approved", ApprovalLevel = 2 });
            // After level 2 is updated to Approved, both levels are approved and the check passes.
            Assert.True(ops.IsEntityTransactionApproved(levels, await Given(), out info));
            Assert.Equal("Approved at all levels", info);
        }

        [Fact]
        public void ApprovalAtTheLastLevelOverridesTheLevelsBelow()
        {
            var levels = new List<EntityApprovalMapDTO> { new EntityApprovalMapDTO(), new EntityApprovalMapDTO() };
            var given = new List<EntityTransactionApprovalDTO> {
                new EntityTransactionApprovalDTO { ApprovalLevel = 1, ApprovalStatus = "Pending" },
                new EntityTransactionApprovalDTO { ApprovalLevel = 2, ApprovalStatus = "Approved" } };
            // Level 2, the last of the two levels, is Approved, so SetApprovalOverride must return
            // level 1 as Approved too, even though it was Pending.
            Assert.All(new CommonOperations().SetApprovalOverride(levels, given), a => Assert.Equal("Approved", a.ApprovalStatus));
        }
    }
}
