/*
 * Exercises the item and item-store mapping endpoints over HTTP through the shared Api client,
 * covering round trips, duplicate-name answers, refusals and the stock and re-order look-ups.
 * Stock is never made through the API: StockIn and StockOut write master and detail rows straight
 * into the database through Sql. The detail id returned by StockIn is what the look-ups later
 * report as a BarCodeNo. Stock tests take a random store id from NewStoreId, so the quantities
 * they expect come only from their own rows, traced as stock in plus free quantity minus stock
 * out. Item and Map give back the ids parsed from Create's string answer, and later calls use
 * those ids as keys.
 */
using Newtonsoft.Json.Linq;
using PlatformBaseLibrary;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Items (ItemMAS) and the items of stores (ItemStoreMappingMAP): their jobs, duplicates, stock and re-order levels.</summary>
    [Collection("api")]
    public class ItemTests
    {
        /// <summary>
        /// Given by xUnit through the constructor; the "api" collection makes these tests share it
        /// with the other API test classes.
        /// </summary>
        private readonly Api api;
        public ItemTests(Api api) { this.api = api; }

        /// <summary>
        /// One body serves both Create (id 0) and Update (a real id); the name fills both Code and
        /// Name, and every other field stays fixed unless passed.
        /// </summary>
        private static object Item(string name, int id = 0, double mrp = 10, int type = 0, bool active = true) =>
            new { Id = id, Code = name, Name = name, ItemTypeId = type, UnitId = 1, OrderUnitId = 1, MRP = mrp, SalesPrice = 9.5, PurchasePrice = 8, HospitalId = 1, BranchId = 1, IsActive = active };

        /// <summary>
        /// Create answers the new id as text, so a name that is already taken, answered "Already",
        /// makes int.Parse throw; callers therefore pass Api.Unique names.
        /// </summary>
        private async Task<int> NewItem(string name, int type = 0) => int.Parse((string)await api.Post("ItemMAS/Create", Item(name, type: type)));

        /// <summary>
        /// Answers the mapping id, also parsed from text; category 0 is the default for tests that
        /// don't care about categories.
        /// </summary>
        private async Task<int> Map(int store, int item, int reOrderLevel, int category = 0) =>
            int.Parse((string)await api.Post("ItemStoreMappingMAP/Create",
                new { StoreId = store, ItemId = item, ItemCategoryId = category, ReOrderLevel = reOrderLevel, HospitalId = 1, BranchId = 1, IsActive = true }));

        /// <summary>
        /// Next's upper bound is exclusive, so ids fall in 100000 to int.MaxValue - 1; no StoreMAS
        /// row is made for them, they only label stock rows.
        /// </summary>
        private static int NewStoreId() => Random.Shared.Next(100000, int.MaxValue);

        /// <summary>Runs one statement on the database and gives back the id it made: the stock rows belong to the stock jobs.</summary>
        private static int Sql(string statement)
        {
            using var connection = DataFactory.CreateConnection();
            connection.Open();
            // LAST_INSERT_ID is kept per connection, so it must run in the same batch and
            // connection as the insert; ExecuteScalar reads it from the SELECT, the insert itself
            // giving no result set.
            using var command = DataFactory.CreateCommand(statement + "; SELECT LAST_INSERT_ID();", connection);
            return Convert.ToInt32(command.ExecuteScalar());
        }

        private static int StockIn(int store, int item, int qty, int free = 0)
        {
            // Every stock-in gets its own GRN master, so two StockIn calls on one store make two
            // separate documents.
            int master = Sql($"INSERT INTO StockInMasterTM (DocType, StoreId, HospitalId, BranchId, DocDate, IsActive) VALUES ('GRN', {store}, 1, 1, NOW(), 1)");
            // The returned detail id doubles as the barcode: the look-ups report it as BarCodeNo
            // and StockOut refers to it.
            return Sql($"INSERT INTO StockInDetailsTD (RefId, ItemId, Qty, FreeQty, IsActive) VALUES ({master}, {item}, {qty}, {free}, 1)");
        }

        private static void StockOut(int store, int item, int qty, int barCodeNo)
        {
            // The issue master is written without hospital or branch columns; only store, type,
            // date and active flag are set.
            int master = Sql($"INSERT INTO StockOutMasterTM (DocType, StoreId, DocDate, IsActive) VALUES ('Issue', {store}, NOW(), 1)");
            // barCodeNo ties the issued quantity to one stock-in detail, which is how 4 issued
            // against the first barcode leaves it at 8 in StockDetailsOfAnItemInAStore.
            Sql($"INSERT INTO StockOutDetailsTD (RefId, ItemId, Qty, BarCodeNo, IsActive) VALUES ({master}, {item}, {qty}, {barCodeNo}, 1)");
        }

        [Fact]
        public async Task ItemCreateUpdateGetListActiveDelete()
        {
            string name = Api.Unique("Item");
            int id = await NewItem(name);
            Assert.True(id > 0);

            // Update answers the string "True"; the new name and MRP 12.5 must then come back from
            // Get.
            Assert.Equal("True", (string)await api.Post("ItemMAS/Update", Item(name + "-b", id, mrp: 12.5)));
            var row = await api.Get("ItemMAS/Get?id=" + id);
            Assert.Equal(name + "-b", (string)row["Name"]);
            Assert.Equal(12.5, (double)row["MRP"]);
            Assert.True((bool)row["IsActive"]);

            // List names the key ItemId, while ListItemByMultipleItemIds and Get name it Id.
            Assert.Contains(await api.Get("ItemMAS/List"), r => (int)r["ItemId"] == id && (string)r["Name"] == name + "-b");
            Assert.Equal(id, (int)Assert.Single(await api.Get("ItemMAS/ListItemByMultipleItemIds?ItemIds=" + id))["Id"]);

            // Deactivating keeps the row readable by Get, only IsActive turns false.
            Assert.True((bool)await api.Put($"ItemMAS/Active?Id={id}&Status=false"));
            Assert.False((bool)(await api.Get("ItemMAS/Get?id=" + id))["IsActive"]);

            // After Delete, Get answers a JSON null token rather than an error, and List leaves
            // the row out.
            Assert.True((bool)await api.Delete("ItemMAS/Delete?Id=" + id));
            Assert.Equal(JTokenType.Null, (await api.Get("ItemMAS/Get?id=" + id)).Type);
            Assert.DoesNotContain(await api.Get("ItemMAS/List"), r => (int)r["ItemId"] == id);
        }

        [Fact]
        public async Task DuplicateItemNameIsAnsweredAlready()
        {
            string name = Api.Unique("Item");
            int id = await NewItem(name);
            // The duplicate check ignores case: the upper-case copy of an existing name is
            // answered "Already" instead of an id.
            Assert.Equal("Already", (string)await api.Post("ItemMAS/Create", Item(name.ToUpper())));

            int other = await NewItem(name + "-b");
            Assert.Equal("Already", (string)await api.Post("ItemMAS/Update", Item(name, other)));
            Assert.Equal("True", (string)await api.Post("ItemMAS/Update", Item(name, id, mrp: 11)));
        }

        [Fact]
        public async Task ItemWithoutNameIsRefused()
        {
            // Send returns the answer and the error together instead of throwing, so a refusal can
            // be asserted as a non-null error with an empty result.
            var (result, error) = await api.Send(HttpMethod.Post, "ItemMAS/Create", Item(""));
            Assert.NotNull(error);
            Assert.False(result.HasValues);
        }

        [Fact]
        public async Task StockDetailsOfAnItemInAStore()
        {
            int store = NewStoreId();
            string name = Api.Unique("Item");
            int id = await NewItem(name);
            await Map(store, id, 0);
            // Barcode first holds 10 + 2 free = 12; second holds 5.
            int first = StockIn(store, id, 10, 2);
            int second = StockIn(store, id, 5);
            // 12 - 4 issued leaves first at 8.
            StockOut(store, id, 4, first);
            StockIn(NewStoreId(), id, 50); // another store's stock is not counted

            // An empty BarCodeNo lists every barcode of the item in the store with what remains,
            // in stock-in order: (first, 8), (second, 5).
            var details = await api.Get($"ItemMAS/GetItemStockDetails?ItemId={id}&BarCodeNo=&StoreId={store}");
            Assert.Equal(new[] { (first, 8), (second, 5) }, details.Select(r => ((int)r["BarCodeNo"], (int)r["Quantity"])));
            Assert.Equal(5, (int)Assert.Single(await api.Get($"ItemMAS/GetItemStockDetails?ItemId={id}&BarCodeNo={second}&StoreId={store}"))["Quantity"]);

            // The store total is 8 + 5 = 13; the 50 put into another store is not added.
            var inStore = Assert.Single(await api.Get($"ItemMAS/GetItemInStoreById?ItemId={id}&StoreId={store}"));
            Assert.Equal(13, (int)inStore["Quantity"]);
            Assert.Equal(13, (int)Assert.Single(await api.Get("ItemMAS/ListItemByStoreId?StoreId=" + store))["Quantity"]);
            // ToStoreId, Type and SupplierId of 0 and the item's own name narrow the search to
            // this single item.
            Assert.Equal(13, (int)Assert.Single(await api.Get($"ItemMAS/GetItemByStoreId?FromStoreId={store}&ToStoreId=0&ItemName={name}&Type=0&SupplierId=0"))["Quantity"]);

            // the barcodes that make up a quantity, oldest first
            var picked = await api.Post("ItemMAS/GetBarCodeNoByItemId", new[] { new { Id = id, Name = name, Quantity = 9, StoreId = store } });
            // 9 is more than first's 8, so the remaining 1 is taken from second and both barcodes
            // come back, oldest first.
            Assert.Equal(new[] { first, second }, picked.Select(r => (int)r["BarCodeNo"]));
            picked = await api.Post("ItemMAS/GetBarCodeNoByItemId", new[] { new { Id = id, Name = name, Quantity = 3, StoreId = store } });
            // 3 fits within first's 8, so only first is needed.
            Assert.Equal(first, (int)Assert.Single(picked)["BarCodeNo"]);
        }

        [Fact]
        public async Task ItemStoreMappingCreateUpdateGetListDelete()
        {
            string storeName = Api.Unique("Store");
            // StoreMAS/Create answers the id as text, whereas ProductTypeMAS/Create on the next
            // lines answers a number.
            int store = int.Parse((string)await api.Post("StoreMAS/Create", new { Name = storeName, StoreTypeId = 1, Code = storeName, IsActive = true, HospitalId = 1, BranchId = 1 }));
            string category = Api.Unique("Category");
            int categoryId = (int)await api.Post("ProductTypeMAS/Create", new { Code = category, Name = category, Prefix = "P", StartValue = 1, IsActive = true, HospitalId = 1, BranchId = 1 });
            // The item's type is set to the new category, the same category the mapping uses.
            int item = await NewItem(Api.Unique("Item"), categoryId);
            int id = await Map(store, item, 5, categoryId);
            // A second mapping of the same store, item and category is answered "Already".
            Assert.Equal("Already", (string)await api.Post("ItemStoreMappingMAP/Create", new { StoreId = store, ItemId = item, ItemCategoryId = categoryId, IsActive = true }));

            Assert.True((bool)await api.Post("ItemStoreMappingMAP/Update",
                new { Id = id, StoreId = store, ItemId = item, ItemCategoryId = categoryId, ReOrderLevel = 7, RackId = 3, HospitalId = 1, BranchId = 1, IsActive = true }));
            var row = await api.Get("ItemStoreMappingMAP/Get?id=" + id);
            Assert.Equal(7, (int)row["ReOrderLevel"]);
            Assert.Equal(3, (int)row["RackId"]);
            Assert.Contains(await api.Get("ItemStoreMappingMAP/List"), r => (int)r["Id"] == id && (int)r["StoreId"] == store);

            // GetByStoreId lists the categories mapped to the store, with Name holding the
            // category's name.
            var categories = await api.Get("ItemStoreMappingMAP/GetByStoreId?StoreId=" + store);
            Assert.Equal(category, (string)Assert.Single(categories)["Name"]);
            Assert.Equal(item, (int)Assert.Single(await api.Get($"ItemStoreMappingMAP/GetItem?StoreId={store}&CategoryId={categoryId}"))["ItemId"]);
            var located = Assert.Single(await api.Get("ItemStoreMappingMAP/StoreCategoryMappingListByStoreId?id=" + store));
            // The located row joins the store's name, the category's name and the re-order level 7
            // set by the update.
            Assert.Equal((storeName, category, 7), ((string)located["Name"], (string)located["CategoryName"], (int)located["ReOrderLevel"]));
            // Switching the mapping to inactive is enough to hide the item from GetItem, as the
            // next assertion shows.
            Assert.True((bool)await api.Post("ItemStoreMappingMAP/Update",
                new { Id = id, StoreId = store, ItemId = item, ItemCategoryId = categoryId, ReOrderLevel = 7, RackId = 3, HospitalId = 1, BranchId = 1, IsActive = false }));
            Assert.Empty(await api.Get($"ItemStoreMappingMAP/GetItem?StoreId={store}&CategoryId={categoryId}")); // an inactive mapping offers no item

            Assert.True((bool)await api.Delete("ItemStoreMappingMAP/Delete?id=" + id));
            Assert.DoesNotContain(await api.Get("ItemStoreMappingMAP/List"), r => (int)r["Id"] == id);

            // A fresh mapping is made so the delete by store and category has a row to remove,
            // after which no category is left on the store.
            await Map(store, item, 5, categoryId);
            Assert.True((bool)await api.Delete($"ItemStoreMappingMAP/ItemDeleteByStoreIdCategoryId?StoreId={store}&categoryId={categoryId}"));
            Assert.Empty(await api.Get("ItemStoreMappingMAP/GetByStoreId?StoreId=" + store));
        }

        [Fact]
        public async Task ReOrderLevelListPicksOnlyItemsUnderTheirLevel()
        {
            int store = NewStoreId();
            int low = await NewItem(Api.Unique("Low"));
            int high = await NewItem(Api.Unique("High"));
            // Both items have a level of 10: low holds 3, under it; high holds 15, over it.
            await Map(store, low, 10);
            await Map(store, high, 10);
            StockIn(store, low, 3);
            StockIn(store, high, 15);

            var row = Assert.Single(await api.Get("ItemStoreMappingMAP/GetReOrderLevelItem?StoreId=" + store));
            Assert.Equal(low, (int)row["ItemId"]);
            Assert.Equal(3, (int)row["StockInHand"]);
            // ItemQuantity is what is missing up to the level: 10 - 3 = 7.
            Assert.Equal(7, (int)row["ItemQuantity"]);
        }

        [Fact]
        public async Task ReOrderLevelCountsOnlyLiveRateContractRows()
        {
            // With no stock at all the item's 0 is under its level of 10, so it is the single row
            // GetReOrderLevelItem returns.
            int store = NewStoreId(), item = await NewItem(Api.Unique("Low"));
            await Map(store, item, 10);
            // Contract rows hang on the store through RefId; the two rows differ only in UnitRate.
            object Rate(decimal rate) => new { RefId = store, ItemId = item, Qty = 10, UnitRate = rate, IsActive = true, IsValid = true };
            // Create takes both rows in one call and answers 1.
            Assert.Equal(1, (int)await api.Post("RateContractMappingMAP/Create", new[] { Rate(2), Rate(3) }));
            // The first row that GetByItemId lists is deleted, leaving one of the two.
            Assert.True((bool)await api.Delete("RateContractMappingMAP/Delete?Id=" + (int)(await api.Get("RateContractMappingMAP/GetByItemId?Id=" + item)).First()["Id"]));
            // The deleted row is not counted, so RateContractCount is 1, not 2.
            Assert.Equal(1, (int)Assert.Single(await api.Get("ItemStoreMappingMAP/GetReOrderLevelItem?StoreId=" + store))["RateContractCount"]);
        }

        [Fact]
        public async Task StockLookUpsAnswerTheItemsColumns()
        {
            int store = NewStoreId(), unit = NewStoreId(), orderUnit = NewStoreId(), hsn = NewStoreId(); // ids no unit or HSN row has
            // Today's date in yyyy-MM-dd bounds CheckItemAvailability to a one-day window.
            string name = Api.Unique("Item"), today = DateTime.Today.ToString("yyyy-MM-dd");
            // Every checked column gets a value unlike the other fixtures' defaults (hospital 5,
            // branch 6, random unit, order unit and HSN ids), so a look-up that fills a column
            // from elsewhere fails.
            int id = int.Parse((string)await api.Post("ItemMAS/Create", new { Code = name, Name = name, StandardRate = 4.5, UnitId = unit, OrderUnitId = orderUnit, HSNId = hsn, HospitalId = 5, BranchId = 6, IsActive = true }));
            await Map(store, id, 0);
            StockIn(store, id, 4);

            // GetBarCodeNoByItemId is a POST with a body, so it is called here; the rest are GETs
            // added by the loop.
            var answers = new Dictionary<string, JToken> { ["GetBarCodeNoByItemId"] = await api.Post("ItemMAS/GetBarCodeNoByItemId", new[] { new { Id = id, Name = name, Quantity = 1, StoreId = store } }) };
            foreach (string call in new[] { $"GetItemInStoreById?ItemId={id}&StoreId={store}", $"ListItemByStoreId?StoreId={store}", $"ListCustomByStoreId?StoreId={store}",
                $"GetItemByStoreId?FromStoreId={store}&ToStoreId=0&ItemName={name}&Type=0&SupplierId=0", $"GetByItemId?ItemId={id}&StoreId={store}&BarCodeNo=0&BrandId=0&ModelNumberId=0&SizeId=0",
                $"GetItemStockDetails?ItemId={id}&BarCodeNo=&StoreId={store}", $"GetByItemIdHMS?ItemId={id}&BrandId=0&ModelNumberId=0&SizeId=0&HospitalId=HOSP1&BranchId=1",
                $"CheckItemAvailability?ItemId={id}&FromDate={today}&ToDate={today}" })
                answers[call] = await api.Get("ItemMAS/" + call);
            foreach (var (call, answer) in answers)
            {
                // Each look-up must return the item as exactly one row even though its unit and
                // HSN ids match no row.
                JToken row = Assert.Single(answer);
                var read = ((int)row["HSNId"], (int)row["OrderUnitId"], (double)row["StandardRate"], (int)row["UnitId"], (int)row["HospitalId"], (int)row["BranchId"], (bool)row["IsActive"]);
                // Comparing the whole tuple at once, with the call and what was read in the
                // message, shows which look-up returned which column wrong.
                Assert.True(read == (hsn, orderUnit, 4.5, unit, 5, 6, true), call + ": " + read);
            }
        }
    }
}
