/*
 * Exercises stock request, indent and order documents, their item rows, tax parts and terms, and
 * also stock reasons and the stock transaction history. No endpoint creates these documents, so
 * NewDocument writes them through StockWOTransTMBL, while items, product types and reasons are
 * created through the API. The Custom look-ups are then read over HTTP and compared field by field
 * with what was written. Random numbers from one million upward are used as store, document and
 * master keys, so the filters match only rows the test made.
 */
using CoreDomain;
using PlatformBusiness;
using PlatformBusiness.Business;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Stock requests and transfers (the Custom look-ups and the business calls of their rows, tax parts and terms),
    /// stock reasons and the stock transaction history.</summary>
    [Collection("api")]
    public class StockRequestTests
    {
        private readonly Api api;
        public StockRequestTests(Api api) { this.api = api; }

        /// <summary>
        /// Draws from 1,000,000 up to int.MaxValue - 1, because Next excludes its upper bound.
        /// </summary>
        private static int NewNumber() => Random.Shared.Next(1_000_000, int.MaxValue);

        /// <summary>A request (DocType 1), indent (2)...: no controller creates them, so the business call does.</summary>
        private static int NewDocument(string docType, int from, int to, string status = "0") =>
            new StockWOTransTMBL().Create(new StockWOTransTMDTO
            {
                DocType = docType, DocNo = Api.Unique("DOC"), DocDate = DateTime.Today, StoreId = from, FromStore = from, ToStore = to,
                Status = status, Amount = 50, HospitalId = 1, BranchId = 1, IsActive = true, CreatedBy = 1
            });

        /// <summary>
        /// Builds an item row on document doc with fixed rate, unit rate, pack size, HSN and tax
        /// ids. Pass id only when the row is meant to replace an existing one through Update.
        /// </summary>
        private static StockWODetailsTDDTO Row(int doc, int item, int qty, int id = 0) => new StockWODetailsTDDTO
        {
            Id = id, RefId = doc, ItemId = item, Qty = qty, Rate = 10, UnitRate = 2, PackSizeId = 3, HSNId = 4, TaxId = 5,
            EffectiveTo = DateTime.Today, IsActive = true
        };

        /// <summary>
        /// ItemMAS/Create answers with the new id as a string, hence the parse. A type of zero
        /// means the item has no product type.
        /// </summary>
        private async Task<int> NewItem(string name, int type = 0) =>
            int.Parse((string)await api.Post("ItemMAS/Create", new { Name = name, Code = name, ItemTypeId = type, HospitalId = 1, BranchId = 1, IsActive = true }));

        [Fact]
        public async Task RequestItemsReadBackByRequest()
        {
            string name = Api.Unique("Item");
            int item = await NewItem(name), other = await NewItem(name + "-2");
            // Two requests between unrelated random stores, so each look-up can be checked against
            // the other request's row.
            int request = NewDocument("1", NewNumber(), NewNumber()), request2 = NewDocument("1", NewNumber(), NewNumber());
            int row = new StockWODetailsTDBL().Create(Row(request, item, 5));
            new StockWODetailsTDBL().Create(Row(request2, other, 7));

            // GetRequestItems is expected to give one entry for the single row. The entry carries
            // the request id as Id, the item's name as Itemname1, the quantity as ItemQuantity and
            // the row id as StockDetailsId.
            var items = Assert.Single(await api.Get("Custom/GetRequestItems?id=" + request));
            Assert.Equal(request, (int)items["Id"]);
            Assert.Equal(item, (int)items["ItemId"]);
            Assert.Equal(name, (string)items["Itemname1"]);
            Assert.Equal(5, (int)items["ItemQuantity"]);
            Assert.Equal(row, (int)items["StockDetailsId"]);
            // The id parameter takes a comma-separated list of requests. The quantities 5 and 7
            // come back in the order of the two requests.
            var both = await api.Get($"Custom/GetItemsByRequstId?id={request},{request2}");
            Assert.Equal(new[] { 5, 7 }, both.Select(r => (int)r["RequestedQty"]).ToArray());
            var forPIPR = Assert.Single(await api.Get("Custom/GetItemsByRequstIdForPIPR?id=" + request2));
            Assert.Equal(other, (int)forPIPR["ItemId"]);
            // No rate contract was made for the new item, so RateContractCount is zero.
            Assert.Equal(0, (int)forPIPR["RateContractCount"]);
        }

        [Fact]
        public async Task TransferListedForItsReceivingStoreOnly()
        {
            int store = NewNumber(), elsewhere = NewNumber();
            // Two documents go to store: mine is pending with status 0 and issued has status 1. A
            // third document goes from store to another store.
            int mine = NewDocument("1", NewNumber(), store), issued = NewDocument("1", NewNumber(), store, "1");
            int theirs = NewDocument("1", store, elsewhere);

            var list = await api.Get($"Custom/ListStockWOTransTMByToStoreId?id={store}&DocType=1");
            Assert.Equal(new[] { mine, issued }, list.Select(r => (int)r["Id"]).ToArray());
            Assert.All(list, r => Assert.Equal(store, (int)r["ToStore"]));
            // Adding status=0 narrows the list to the pending document only. theirs is missing
            // from both calls because the list follows the receiving store.
            var pending = Assert.Single(await api.Get($"Custom/ListStockWOTransTMByToStoreId?id={store}&status=0&DocType=1"));
            Assert.Equal(mine, (int)pending["Id"]);
            Assert.Contains(await api.Get("Custom/ListStockWOTransTMCustom"), r => (int)r["Id"] == theirs && (int)r["ToStore"] == elsewhere);
        }

        [Fact]
        public async Task IndentItemsAndDocumentById()
        {
            string name = Api.Unique("Indent");
            // The product type's name is reused as the item name, so ItemName and ItemTypeName in
            // the look-up below both equal name.
            int type = (int)await api.Post("ProductTypeMAS/Create", new { Code = "PT", Name = name, Prefix = "P", StartValue = 1, IsActive = true, HospitalId = 1, BranchId = 1 });
            int item = await NewItem(name, type);
            int indent = NewDocument("2", NewNumber(), NewNumber());
            new StockWODetailsTDBL().Create(Row(indent, item, 4));

            var pi = Assert.Single(await api.Get("Custom/GetPIItems?id=" + indent));
            Assert.Equal(indent, (int)pi["PIId"]);
            Assert.Equal(name, (string)pi["ItemName"]);
            Assert.Equal(4, (int)pi["Qty"]);
            var doc = Assert.Single(await api.Get("Custom/GetByStockWOTransId?id=" + indent));
            Assert.Equal(name, (string)doc["ItemName"]);
            Assert.Equal(name, (string)doc["ItemTypeName"]);
            // DocDate is compared as a yyyy-MM-dd string. Amount 50 is the value NewDocument sets.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), (string)doc["DocDate"]);
            Assert.Equal(50m, (decimal)doc["Amount"]);
        }

        [Fact]
        public void RowBusinessCalls()
        {
            var bl = new StockWODetailsTDBL();
            int doc = NewNumber(), pack = NewNumber();
            // CreateCustom inserts both rows in one call and is expected to answer 1, not the row
            // count.
            Assert.Equal(1, bl.CreateCustom(new List<StockWODetailsTDDTO> { Row(doc, 11, 1), Row(doc, 12, 2) }));
            var first = Row(doc, 13, 3);
            // Only first carries pack as its HSN and tax ids, while second shares just the pack
            // size. So the HSN and tax look-ups find one row and the pack-size look-up finds two.
            first.PackSizeId = first.HSNId = first.TaxId = pack;
            int id = bl.Create(first);
            var second = Row(doc, 14, 4);
            second.PackSizeId = pack;
            bl.Create(second);

            var changed = Row(doc, 13, 9, id);
            changed.PackSizeId = changed.HSNId = changed.TaxId = pack;
            Assert.True(bl.Update(changed));
            Assert.Equal(9, bl.GetById(id).Qty);
            Assert.Contains(bl.List(), r => r.Id == id && r.Qty == 9);
            // Page 0 with size 0 still returns all four rows of doc: two from CreateCustom and two
            // created one at a time.
            Assert.Equal(4, bl.ListStockWODetailsTDByStockWOTransTMId(doc, DateTime.Today, DateTime.Today, 0, 0).Count);
            // Page 1 of size 1 holds the earlier of the two pack-size rows, which is id.
            Assert.Equal(id, Assert.Single(bl.ListStockWODetailsTDByPackSizeMASId(pack, DateTime.Today, DateTime.Today, 1, 1)).Id);
            Assert.Equal(2, bl.ListStockWODetailsTDByPackSizeMASId(pack, DateTime.Today, DateTime.Today, 1, 10).Count);
            Assert.Equal(id, Assert.Single(bl.ListStockWODetailsTDByHSNMASId(pack, DateTime.Today, DateTime.Today, 1, 10)).Id);
            Assert.Equal(id, Assert.Single(bl.ListStockWODetailsTDByTaxMASId(pack, DateTime.Today, DateTime.Today, 1, 10)).Id);

            int indent = NewNumber();
            // The order document starts with stores 0 and 0. Update then points it at a random
            // indent through RefId, and it is given one row of 6.
            int order = NewDocument("3", 0, 0);
            new StockWOTransTMBL().Update(new StockWOTransTMDTO { Id = order, DocType = "3", DocNo = "PO", DocDate = DateTime.Today, RefId = indent, IsActive = true });
            bl.Create(Row(order, 15, 6));
            // ListGetByRefId finds documents of type 3 whose RefId is the indent. It reports the
            // order as StockWOTransId and the row's quantity as RefQuantity.
            var byRef = Assert.Single(bl.ListGetByRefId(indent, "3"));
            Assert.Equal(order, byRef.StockWOTransId);
            Assert.Equal(6, byRef.RefQuantity);

            Assert.True(bl.Delete(id));
            Assert.DoesNotContain(bl.List(), r => r.Id == id);
        }

        [Fact]
        public void TaxPartBusinessCalls()
        {
            var bl = new StockWOSubDetailsTDBL();
            int doc = NewNumber(), row = NewNumber(), tax = NewNumber();
            // The document, row and tax keys are random and unrelated, so each of the three
            // look-ups below must find only this tax part.
            int id = bl.Create(new StockWOSubDetailsTDDTO { MasterId = doc, DetailId = row, SubMasterId = tax, Percentage = 5, Amount = 2.5m, Type = "Tax", IsActive = true });
            Assert.True(bl.Update(new StockWOSubDetailsTDDTO { Id = id, MasterId = doc, DetailId = row, SubMasterId = tax, Percentage = 6, Amount = 3, Type = "Discount", IsActive = true }));
            Assert.Equal("Discount", bl.GetById(id).Type);
            Assert.Contains(bl.List(), r => r.Id == id);
            Assert.Equal(id, Assert.Single(bl.ListStockWOSubDetailsTDByStockWOTransTMId(doc, DateTime.Today, DateTime.Today, 1, 10)).Id);
            Assert.Equal(id, Assert.Single(bl.ListStockWOSubDetailsTDByStockWODetailsTDId(row, DateTime.Today, DateTime.Today, 1, 10)).Id);
            Assert.Equal(id, Assert.Single(bl.ListStockWOSubDetailsTDBySubTaxMasterMASId(tax, DateTime.Today, DateTime.Today, 1, 10)).Id);
            Assert.True(bl.Delete(id));
            Assert.DoesNotContain(bl.List(), r => r.Id == id);
        }

        [Fact]
        public void TermsBusinessCalls()
        {
            var bl = new StockWOTermsTransTMBL();
            int doc = NewNumber(), terms = NewNumber();
            int id = bl.Create(new StockWOTermsTransTMDTO { RefId = doc, TermsId = terms, TermsType = "Delivery", Status = "0", IsActive = true });
            Assert.True(bl.Update(new StockWOTermsTransTMDTO { Id = id, RefId = doc, TermsId = terms, TermsType = "Delivery", Status = "1", IsActive = true }));
            Assert.Equal("1", bl.GetById(id).Status);
            Assert.Contains(bl.List(DateTime.Today, DateTime.Today), r => r.Id == id);
            Assert.Equal(id, Assert.Single(bl.ListStockWOTermsTransTMByStockWOTransTMId(doc, DateTime.Today, DateTime.Today, 1, 10)).Id);
            Assert.Equal(id, Assert.Single(bl.ListStockWOTermsTransTMByDeliveryTermsMASId(terms, DateTime.Today, DateTime.Today, 1, 10)).Id);
            Assert.True(bl.Delete(id));
            Assert.DoesNotContain(bl.List(DateTime.Today, DateTime.Today), r => r.Id == id);
        }

        [Fact]
        public void TermsListKeepsToItsDateWindowAndPage()
        {
            var bl = new StockWOTermsTransTMBL();
            int first = bl.Create(new StockWOTermsTransTMDTO { RefId = NewNumber(), TermsId = NewNumber(), TermsType = "Delivery", Status = "0", IsActive = true });
            int second = bl.Create(new StockWOTermsTransTMDTO { RefId = NewNumber(), TermsId = NewNumber(), TermsType = "Delivery", Status = "0", IsActive = true });
            // Neither new record appears in a window that ends yesterday.
            Assert.DoesNotContain(bl.List(DateTime.Today.AddDays(-10), DateTime.Today.AddDays(-1)), r => r.Id == first || r.Id == second);
            // With page size 1, pages count - 1 and count are the last two rows of today's list,
            // expected to be first and then second. For example, if today holds 8 rows, page 7
            // gives first and page 8 gives second.
            int count = bl.List(DateTime.Today, DateTime.Today).Count;
            Assert.Equal(first, Assert.Single(bl.List(DateTime.Today, DateTime.Today, count - 1, 1)).Id);
            Assert.Equal(second, Assert.Single(bl.List(DateTime.Today, DateTime.Today, count, 1)).Id);
        }

        [Fact]
        public async Task StockReasonCreateUpdateGetListActiveDeleteAndDuplicate()
        {
            // Builds AppCache on the cache connection string, then nulls StockReasonList and reads
            // it once before any reason is written.
            new AppCache(PlatformBaseLibrary.DataFactory.GetCacheConnectionstring());
            AppCache.StockReasonList = null; _ = AppCache.StockReasonList;
            string name = Api.Unique("Reason");
            int id = int.Parse((string)await api.Post("StockReasonMAS/Create", new { Code = "R1", ReasonName = name, Remarks = "r", HospitalId = 1, BranchId = 1, IsActive = true }));
            // A second create with the same ReasonName but another Code is answered Already, so
            // the duplicate check goes by name.
            Assert.Equal("Already", (string)await api.Post("StockReasonMAS/Create", new { Code = "R2", ReasonName = name, HospitalId = 1, BranchId = 1, IsActive = true }));
            Assert.Equal("True", (string)await api.Post("StockReasonMAS/Update", new { Id = id, Code = "R1", ReasonName = name + "-b", Remarks = "s", HospitalId = 1, BranchId = 1, IsActive = true }));
            // The rename frees the old name, so a new reason can take it. Renaming that reason to
            // the first one's new name is then refused with Already.
            int other = int.Parse((string)await api.Post("StockReasonMAS/Create", new { Code = "R3", ReasonName = name, HospitalId = 1, BranchId = 1, IsActive = true }));
            Assert.Equal("Already", (string)await api.Post("StockReasonMAS/Update", new { Id = other, Code = "R3", ReasonName = name + "-b", HospitalId = 1, BranchId = 1, IsActive = true }));

            var row = await api.Get("StockReasonMAS/Get?id=" + id);
            Assert.Equal(name + "-b", (string)row["ReasonName"]);
            Assert.Equal("s", (string)row["Remarks"]);
            Assert.Contains(await api.Get("StockReasonMAS/List"), r => (int)r["Id"] == id && (string)r["ReasonName"] == name + "-b");
            Assert.True((bool)await api.Put($"StockReasonMAS/Active?Id={id}&Status=false"));
            Assert.False((bool)(await api.Get("StockReasonMAS/Get?id=" + id))["IsActive"]);
            Assert.True((bool)await api.Delete("StockReasonMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("StockReasonMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task StockTransactionHistoryCreateUpdateGetListDelete()
        {
            int store = NewNumber(), item = NewNumber();
            var move = new { DocType = "1", DocNo = Api.Unique("GRN"), DocDate = DateTime.Today, LotNo = 3, ItemId = item, Qty = 5, InOut = "IN", StoreId = store, HospitalId = 1, BranchId = 1, IsActive = true };
            int id = (int)await api.Post("StockTransactionHIS/Create", move);
            // The same move is posted twice, so the item look-up finds two rows.
            await api.Post("StockTransactionHIS/Create", move);
            // The update resends every field and changes only Qty to 6 and InOut to OUT. The other
            // values are taken from the anonymous move.
            Assert.True((bool)await api.Post("StockTransactionHIS/Update", new { Id = id, move.DocType, move.DocNo, move.DocDate, move.LotNo, ItemId = item, Qty = 6, InOut = "OUT", StoreId = store, move.HospitalId, move.BranchId, move.IsActive }));

            var row = await api.Get("StockTransactionHIS/Get?id=" + id);
            Assert.Equal(6, (int)row["Qty"]);
            Assert.Equal("OUT", (string)row["InOut"]);
            Assert.Contains(await api.Get("StockTransactionHIS/List"), r => (int)r["Id"] == id && (int)r["StoreId"] == store);
            var bl = new StockTransactionHISBL();
            // Page 1 of size 1 by store gives the first posted move, id.
            Assert.Equal(id, Assert.Single(bl.ListStockTransactionHISByStoreMASId(store, DateTime.Today, DateTime.Today, 1, 1)).Id);
            Assert.Equal(2, bl.ListStockTransactionHISByItemMASId(item, DateTime.Today, DateTime.Today, 1, 10).Count);

            Assert.True((bool)await api.Delete("StockTransactionHIS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("StockTransactionHIS/List"), r => (int)r["Id"] == id);
        }
    }
}
