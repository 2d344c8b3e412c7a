/*
 * Tests for the package business classes, which build and change package and package-item DTOs and
 * then read them back. Each test makes its own package through the Package helper and a fresh
 * business object per call, so what is checked is what was saved, not object state. Reads after
 * deactivation and deletion show which queries still return a row. The HMS test checks the JSON
 * each HMS method returns, with nothing written to the database.
 */
using CoreDomain;
using Newtonsoft.Json.Linq;
using PlatformBusiness.Business;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Packages (PackageMASBL, with PackageItemMASDBMgr) and their items (PackageItemMappingMAPBL): no controller calls them,
    /// so the test calls their public methods; the program runs so that the settings, Redis and the HMS stand-in are there.</summary>
    [Collection("api")]
    public class PackageTests
    {
        /// <summary>
        /// The fixture is shared across the "api" collection and is used only to make the request
        /// the HMS test needs first.
        /// </summary>
        private readonly Api api;
        public PackageTests(Api api) { this.api = api; }

        /// <summary>
        /// Every field gets a fixed value, so tests differ only by name; Price 1500 and the 30-day
        /// ValidityToDate are checked after the update.
        /// </summary>
        private static PackageItemMASDTO Package(string name) => new PackageItemMASDTO
        {
            Code = name, PackageName = name, DisplayName = name, Price = 1500, PackageCategory = "Surgery", BaseAmountType = 1, BaseAmount = "1200",
            RangeMin = "1000", RangeMax = "2000", IsSurgical = 1, IsActivate = 1, IsActive = true, HospitalId = 1, BranchId = 1, StoreId = 3,
            ValidityFromDate = DateTime.Today, ValidityToDate = DateTime.Today.AddDays(30), PackageValidityDate = DateTime.Today.AddDays(30)
        };

        [Fact]
        public void PackageCreateUpdateGetListActiveDelete()
        {
            string name = Api.Unique("Package");
            PackageItemMASDTO created = new PackageMASBL().CreateCustom(Package(name));
            Assert.True(created.Id > 0);

            // A fresh DTO with the same Id is sent, so the whole row is rewritten; the reads below
            // confirm the new name and the kept price and dates.
            PackageItemMASDTO changed = Package(name + "-b");
            changed.Id = created.Id;
            changed.Service_id = 77;
            Assert.Equal(77, new PackageMASBL().UpdateCustom(changed).Service_id);
            PackageItemMASDTO row = new PackageMASBL().GetByIdCustom(created.Id);
            Assert.Equal(name + "-b", row.PackageName);
            Assert.Equal(1500m, row.Price);
            Assert.Equal(DateTime.Today.AddDays(30), row.ValidityToDate);
            Assert.Contains(new PackageMASBL().ListCustom(), p => p.Id == created.Id);

            // Active and DeleteCustom report success as the string "True". A deactivated package
            // is still returned with IsActive false, while a deleted one reads back null and
            // leaves the list.
            Assert.Equal("True", new PackageMASBL().Active(created.Id, false));
            Assert.False(new PackageMASBL().GetByIdCustom(created.Id).IsActive);
            Assert.Equal("True", new PackageMASBL().DeleteCustom(created.Id));
            Assert.Null(new PackageMASBL().GetByIdCustom(created.Id));
            Assert.DoesNotContain(new PackageMASBL().ListCustom(), p => p.Id == created.Id);
        }

        [Fact]
        public async Task PackageIsSentToTheHms()
        {
            await api.Get("Common/OrganizationConfigList"); // the organisation configuration (HMS address and token) is read from Redis
            PackageItemMASDTO package = Package(Api.Unique("Package"));
            package.Id = 41;
            package.BaseAmount = "1200.50";
            // The create payload carries action type "IPM", and the string BaseAmount "1200.50"
            // comes out as the decimal 1200.50 in dcBaseAmount.
            var sent = (JToken)new PackageMASBL().CreateHMSPackageMAS(package);
            Assert.Equal("IPM", (string)sent["sActionType"]);
            Assert.Equal(package.PackageName, (string)sent["sPackageName"]);
            Assert.Equal(1200.50m, (decimal)sent["dcBaseAmount"]);
            Assert.Equal("UPM", (string)((JToken)new PackageMASBL().UpdateHMSPackageMAS(package))["sActionType"]);
            // HMSDelete echoes the package id, and HMSActive with false sends status 0.
            Assert.Equal(41, (int)((JToken)new PackageMASBL().HMSDelete(41, 1))["intPackageMasterId"]);
            Assert.Equal(0, (int)((JToken)new PackageMASBL().HMSActive(41, false, 1))["IntStatus"]);
        }

        [Fact]
        public void PackageItemsCreateUpdateListActiveDelete()
        {
            int package = new PackageMASBL().CreateCustom(Package(Api.Unique("Package"))).Id;
            var items = new List<PackageItemMappingMAPDTO>
            {
                new PackageItemMappingMAPDTO { PackageId = package, ItemId = 501, ItemName = "Gauze", Quantity = "2", UOMId = 1, UOM = "Nos", IsActive = true },
                new PackageItemMappingMAPDTO { PackageId = package, ItemId = 502, ItemName = "Syringe", Quantity = "4", UOMId = 1, UOM = "Nos", IsActive = true }
            };
            // CreateCustom returns "1" and fills each DTO's Id in place, and the later steps use
            // those ids.
            Assert.Equal("1", new PackageItemMappingMAPBL().CreateCustom(items));
            Assert.All(items, i => Assert.True(i.Id > 0));

            items[0].Quantity = "3";
            Assert.Equal("1", new PackageItemMappingMAPBL().UpdateCustom(new List<PackageItemMappingMAPDTO> { items[0] }));
            var byPackage = new PackageItemMappingMAPBL().ListItemByPackageId(package.ToString());
            // The id is passed as a string, and the rows come back in creation order with the
            // updated quantity 3.
            Assert.Equal(new[] { ("Gauze", "3"), ("Syringe", "4") }, byPackage.Select(i => (i.ItemName, i.Quantity)));
            Assert.Equal(2, new PackageItemMappingMAPBL().GetByIdCustom(package).Count());

            Assert.Equal("True", new PackageItemMappingMAPBL().Active(items[1].Id, false));
            // After Syringe is deactivated, ListItemByPackageId shows only one row. GetByIdCustom
            // still returns the inactive Syringe, which is why it is the single row left after
            // Gauze is deleted.
            Assert.Single(new PackageItemMappingMAPBL().ListItemByPackageId(package.ToString()));
            Assert.Equal("True", new PackageItemMappingMAPBL().DeleteCustom(items[0].Id));
            Assert.Equal(items[1].Id, ((PackageItemMappingMAPDTO)Assert.Single(new PackageItemMappingMAPBL().GetByIdCustom(package))).Id);
            Assert.DoesNotContain(new PackageItemMappingMAPBL().ListCustom(), i => i.Id == items[0].Id);
        }

        [Fact]
        public void PackageWithoutNameIsRefused()
        {
            // An empty package name, and an item with PackageId 0, must each make creation throw;
            // any exception type passes.
            PackageItemMASDTO package = Package("");
            Assert.ThrowsAny<Exception>(() => new PackageMASBL().CreateCustom(package));
            var item = new PackageItemMappingMAPDTO { PackageId = 0, ItemId = 5, ItemName = "Gauze" };
            Assert.ThrowsAny<Exception>(() => new PackageItemMappingMAPBL().CreateCustom(new List<PackageItemMappingMAPDTO> { item }));
        }
    }
}
