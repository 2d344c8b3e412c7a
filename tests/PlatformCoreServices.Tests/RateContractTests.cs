/*
 * Tests rate contracts, their item mapping rows and two calculation endpoints over HTTP. Contracts
 * are made through NewContract, and Row builds the mapping rows tied to a contract by RefId. The
 * store, supplier and item numbers come from NewNumber at random, and the Single checks on store
 * and item lookups rely on those numbers matching only the rows made here. The lookup tests read
 * the rows back by contract, item, supplier and store. The two calculation tests post plain
 * numbers and check each derived figure.
 */
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Rate contracts, their item rows, and the quantity/tax/discount calculations.</summary>
    [Collection("api")]
    public class RateContractTests
    {
        private readonly Api api;
        public RateContractTests(Api api) { this.api = api; }

        /// <summary>
        /// Numbers run from 1,000,000 up; Random.Next never returns its upper bound, int.MaxValue.
        /// </summary>
        private static int NewNumber() => Random.Shared.Next(1_000_000, int.MaxValue);

        private async Task<int> NewContract(int store, int supplier) =>
            (int)await api.Post("RateContract/Create", new { StoreId = store, SupplierId = supplier, HospitalId = 1, BranchId = 1, IsActive = true });

        /// <summary>
        /// Only the contract, item, rate and Id vary. Id 0 is used for Create and an existing Id
        /// for Update. FromDate is a string that the mapping Get test expects back in the same
        /// yyyy-MM-dd form.
        /// </summary>
        private static object Row(int contract, int item, decimal rate, int id = 0) => new
        {
            Id = id, RefId = contract, ItemId = item, Qty = 10, UnitRate = rate, FromDate = "2026-01-01", ToDate = "2026-12-31",
            MRP = 15.5m, Tax = 5, TaxId = 2, Discount = 1, IsActive = true, IsValid = true
        };

        [Fact]
        public async Task RateContractCreateUpdateGetListDelete()
        {
            int store = NewNumber(), supplier = NewNumber();
            int id = await NewContract(store, supplier);
            Assert.True(id > 0);
            // Update moves SupplierId to supplier + 1 and leaves StoreId as it was; Get and List
            // must both show the new supplier.
            Assert.True((bool)await api.Post("RateContract/Update", new { Id = id, StoreId = store, SupplierId = supplier + 1, HospitalId = 1, BranchId = 1, IsActive = true }));

            var row = await api.Get("RateContract/Get?id=" + id);
            Assert.Equal(supplier + 1, (int)row["SupplierId"]);
            Assert.Equal(store, (int)row["StoreId"]);
            Assert.Contains(await api.Get("RateContract/List"), r => (int)r["Id"] == id && (int)r["SupplierId"] == supplier + 1);
            // Two mapping rows are sent in one Create call, so ListCustom's ItemCount for this
            // contract comes to 2.
            await api.Post("RateContractMappingMAP/Create", new[] { Row(id, NewNumber(), 2), Row(id, NewNumber(), 3) });
            // ListCustom filtered by the random store must return exactly this contract.
            var mine = Assert.Single(await api.Get("RateContract/ListCustom?StoreId=" + store));
            Assert.Equal(id, (int)mine["Id"]);
            Assert.Equal(2, (int)mine["ItemCount"]);

            Assert.True((bool)await api.Delete("RateContract/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("RateContract/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task MappingCreateUpdateGetListByContractByItemDelete()
        {
            int contract = await NewContract(NewNumber(), NewNumber());
            int item = NewNumber(), item2 = NewNumber();
            // Create takes an array of rows and answers 1 rather than an Id, so the new rows' Ids
            // are found by filtering List on RefId and then on ItemId.
            Assert.Equal(1, (int)await api.Post("RateContractMappingMAP/Create", new[] { Row(contract, item, 12.5m), Row(contract, item2, 4) }));
            var rows = (await api.Get("RateContractMappingMAP/List")).Where(r => (int)r["RefId"] == contract).ToList();
            Assert.Equal(2, rows.Count);
            int id = (int)rows.Single(r => (int)r["ItemId"] == item)["Id"];

            Assert.True((bool)await api.Post("RateContractMappingMAP/Update", Row(contract, item, 13.25m, id)));
            var row = await api.Get("RateContractMappingMAP/Get?Id=" + id);
            // 13.25 replaces 12.5, while the other fields from Row, such as MRP 15.5 and FromDate,
            // come back unchanged.
            Assert.Equal(13.25m, (decimal)row["UnitRate"]);
            Assert.Equal("2026-01-01", (string)row["FromDate"]);
            Assert.Equal(15.5m, (decimal)row["MRP"]);
            // GetByRateContractId answers a single object rather than a list, with the contract in
            // RefId.
            Assert.Equal(contract, (int)(await api.Get("RateContractMappingMAP/GetByRateContractId?Id=" + contract))["RefId"]);
            var byItem = Assert.Single(await api.Get("RateContractMappingMAP/GetByItemId?Id=" + item));
            Assert.Equal(id, (int)byItem["Id"]);

            Assert.True((bool)await api.Delete("RateContractMappingMAP/Delete?Id=" + id));
            // After Delete, GetByItemId for that item answers an empty list.
            Assert.Empty(await api.Get("RateContractMappingMAP/GetByItemId?Id=" + item));
        }

        [Fact]
        public async Task ItemsFoundByContractAndBySupplierAndStore()
        {
            // The name is used for the category, the supplier and the item, so ItemName and
            // SupplierName can both be checked against it below.
            string name = Api.Unique("RC");
            int category = (int)await api.Post("SupplierCategoryMAS/Create", new { SupplierCatName = name, IsActive = true });
            int supplier = int.Parse((string)await api.Post("SupplierMAS/Create", new { Name = name, Code = "S1", SupplierCategory = category, HospitalId = 1, BranchId = 1, IsActive = true }));
            int item = int.Parse((string)await api.Post("ItemMAS/Create", new { Name = name, Code = "I1", HospitalId = 1, BranchId = 1, IsActive = true }));
            int store = NewNumber();
            int contract = await NewContract(store, supplier);
            await api.Post("RateContractMappingMAP/Create", new[] { Row(contract, item, 12.5m) });
            // The same item and supplier appear in a second contract with another random store,
            // priced 99 instead of 12.5.
            int otherContract = await NewContract(NewNumber(), supplier);
            await api.Post("RateContractMappingMAP/Create", new[] { Row(otherContract, item, 99) });

            // The query key is spelled SuplierId. The supplier and store pair must pick only the
            // first contract's row, with the item and supplier names joined in.
            var found = Assert.Single(await api.Get($"RateContract/GetItemsBySupplierAndStoreId?SuplierId={supplier}&StoreId={store}"));
            Assert.Equal(contract, (int)found["RateContractId"]);
            Assert.Equal(item, (int)found["ItemId"]);
            Assert.Equal(name, (string)found["ItemName"]);
            Assert.Equal(name, (string)found["SupplierName"]);
            Assert.Equal(12.5m, (decimal)found["UnitRate"]);
            // Looked up by contract Id, the second contract yields its own row with rate 99.
            var byContract = Assert.Single(await api.Get("RateContract/GetItemsByRateContractId?Id=" + otherContract));
            Assert.Equal(99m, (decimal)byContract["UnitRate"]);
        }

        [Fact]
        public async Task QuantityTimesRateAddsToTheTotals()
        {
            // Trace: Rate = 3 × 2.5 = 7.5; TotalQty = 10 + 3 = 13; Totalrate = 100 + 7.5 = 107.5.
            var r = await api.Post("CalculationLogic/QtyRateCaluclation", new { Qty = 3, UnitRate = 2.5, TotalQty = 10, Totalrate = 100 });
            Assert.Equal(7.5m, (decimal)r["Rate"]);
            Assert.Equal(13m, (decimal)r["TotalQty"]);
            Assert.Equal(107.5m, (decimal)r["Totalrate"]);
        }

        [Fact]
        public async Task TaxAndDiscountByPercentageAndByAmount()
        {
            // Types 1: the sales and purchase taxes are percentages. rate = 4 x 25 = 100; tax 12% of the total rate 100 = 12;
            // sales tax 18% of 200 = 36; discount 10% of 100 = 10; purchase tax 5% of 100 = 5;
            // value = 100 + 5 + 3 + 2 + 1 - 10 = 101; net = 100 + 1 + 2 + 3 + 5 - 10 = 101.
            var a = await api.Post("CalculationLogic/TaxDisCalulation", new
            {
                Qty = 4, unitrate = 25, TaxPercentage = 12, SalesType = 1, Salesrate = 200, Salestaxpercentage = 18, Discountpercentage = 10,
                PurchaseType = 1, Purchasetaxpercentage = 5, Othercharges = 3, Servicecharges = 2, Transportcharges = 1
            });
            Assert.Equal(100m, (decimal)a["rate"]);
            Assert.Equal(12m, (decimal)a["Taxamount"]);
            Assert.Equal(36m, (decimal)a["Salestaxamount"]);
            Assert.Equal(10m, (decimal)a["Discountamount"]);
            Assert.Equal(5m, (decimal)a["Purchasetaxamount"]);
            Assert.Equal(101m, (decimal)a["Totalvalue"]);
            Assert.Equal(101m, (decimal)a["Netvalue"]);

            // Other types: the taxes are given as amounts (7 and 8), added to running totals. rate = 2 x 50 = 100; total rate 200 + 100 = 300;
            // tax 10% of 300 = 30; discount 5% of 100 = 5; total tax 20 + 8 = 28; total discount 4 + 5 = 9; charges 3 + 2, 0 + 1, 6 + 4;
            // value = 100 + 8 + 2 + 1 + 4 - 5 = 110; gross 200 + 100 = 300; net = 300 + 10 + 1 + 5 + 28 - 9 = 335.
            var b = await api.Post("CalculationLogic/TaxDisCalulation", new
            {
                Qty = 2, unitrate = 50, TotalQty = 4, Totalrate = 200, TaxPercentage = 10, SalesType = 0, Salestaxpercentage = 7, Discountpercentage = 5,
                PurchaseType = 0, Purchasetaxpercentage = 8, Toatltaxamount = 20, Totaldiscountamount = 4, Othercharges = 2, Totalothercharges = 3,
                Servicecharges = 1, Transportcharges = 4, Totaltransportcharges = 6, grossamount = 200
            });
            // TotalQty = 4 + 2 = 6: the running total is sent in and the new quantity is added to
            // it.
            Assert.Equal(6m, (decimal)b["TotalQty"]);
            Assert.Equal(30m, (decimal)b["Taxamount"]);
            Assert.Equal(7m, (decimal)b["Salestaxamount"]);
            Assert.Equal(8m, (decimal)b["Purchasetaxamount"]);
            Assert.Equal(28m, (decimal)b["Toatltaxamount"]);
            Assert.Equal(9m, (decimal)b["Totaldiscountamount"]);
            Assert.Equal(110m, (decimal)b["Totalvalue"]);
            Assert.Equal(335m, (decimal)b["Netvalue"]);
        }
    }
}
