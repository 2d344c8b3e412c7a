/*
 * Integration tests drive the supplier endpoints over HTTP through the shared api fixture and call
 * the manufacturer business classes directly. Each test builds its own records from an Api.Unique
 * name, and uses a random number wherever an id only has to be new. NewCategory feeds NewSupplier,
 * because a supplier is created with a category id. HTTP answers come back as JToken and are cast
 * to string, int or bool to match what each endpoint returns. Only ManufacturerCalls fills the
 * AppCache lists first.
 */
using CoreDomain;
using Newtonsoft.Json.Linq;
using PlatformBusiness;
using PlatformBusiness.Business;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Supplier jobs (suppliers, categories, category mappings, contacts, images) and the manufacturer business calls.</summary>
    [Collection("api")]
    public class SupplierTests
    {
        /// <summary>
        /// The fixture handed in by xUnit for the "api" collection; tests sharing a collection run
        /// one after another rather than in parallel.
        /// </summary>
        private readonly Api api;
        public SupplierTests(Api api) { this.api = api; }

        /// <summary>Fills the cached lists that the supplier and manufacturer calls read, as the start does.</summary>
        private static void FillCache()
        {
            // The instance is built only for its constructor's effect and then dropped; the four
            // lists below are reached through static members.
            new AppCache(PlatformBaseLibrary.DataFactory.GetCacheConnectionstring());
            // Each list is set to null and then read once through a discard, so its getter runs
            // from a null state before any business call reads it.
            AppCache.SupplierMASList = null; _ = AppCache.SupplierMASList;
            AppCache.ManufactureList = null; _ = AppCache.ManufactureList;
            AppCache.ProductTypeMASList = null; _ = AppCache.ProductTypeMASList;
            AppCache.ItemMASList = null; _ = AppCache.ItemMASList;
        }

        /// <summary>
        /// Gives 1,000,000 up to int.MaxValue minus one, since Next's upper bound is exclusive.
        /// These numbers stand for item categories and stores that are never created as records;
        /// the mapping endpoints take them as plain ids.
        /// </summary>
        private static int NewNumber() => Random.Shared.Next(1_000_000, int.MaxValue);

        /// <summary>
        /// This Create answers the new id as a JSON number, so a direct cast works.
        /// </summary>
        private async Task<int> NewCategory(string name) =>
            (int)await api.Post("SupplierCategoryMAS/Create", new { SupplierCatName = name, IsActive = true });

        /// <summary>
        /// This Create answers a string, which is either the id or "Already" (see
        /// DuplicateSupplierAnsweredAlready). int.Parse throws FormatException on the latter, so
        /// callers must pass a name not used before.
        /// </summary>
        private async Task<int> NewSupplier(string name, int category) =>
            int.Parse((string)await api.Post("SupplierMAS/Create", new { Name = name, Code = "S1", SupplierCategory = category, HospitalId = 1, BranchId = 1, IsActive = true }));

        [Fact]
        public async Task SupplierCreateUpdateGetListActiveDeleteAndByStore()
        {
            string name = Api.Unique("Supplier");
            int category = await NewCategory(name);
            int id = await NewSupplier(name, category);
            // Supplier Update answers the string "True", not a bool.
            Assert.Equal("True", (string)await api.Post("SupplierMAS/Update", new { Id = id, Name = name + "-b", Code = "S2", SupplierCategory = category, City = 4, Email = "a@b.c", DiscountPer = 2.5, HospitalId = 1, BranchId = 1, IsActive = true }));

            // Get answers an array even for one id; Single also asserts that there is exactly one
            // row.
            JToken row = (await api.Get("SupplierMAS/Get?id=" + id)).Single();
            Assert.Equal(name + "-b", (string)row["Name"]);
            Assert.Equal("S2", (string)row["Code"]);
            Assert.Equal("a@b.c", (string)row["Email"]);
            Assert.Equal(2.5, (double)row["DiscountPer"]);
            // The category was created under the same name as the supplier, so the joined category
            // name must equal name.
            Assert.Equal(name, (string)row["SupplierCatName"]);

            // the suppliers of a store: those mapped to an item category that the store is mapped to
            int itemCategory = NewNumber(), store = NewNumber();
            // The store chain is supplier → item category X and store S → X. Looking up S must
            // then find this supplier alone, because X is a random number used nowhere else.
            await api.Post("SupplierCategoryMapping/Create", new { SupplierId = id, ItemCategoryId = itemCategory, IsActive = true });
            await api.Post("StoreCategoryMapping/Create", new { StoreId = store, ItemCategoryId = itemCategory, IsActive = true });
            Assert.Equal(id, (int)(await api.Get("SupplierMAS/GetSuppliersByStoreId?StoreId=" + store)).Single()["Id"]);

            // Status travels in the query string of a PUT. The row stays in List with IsActive
            // false until the Delete below removes it from the list.
            Assert.Equal("True", (string)await api.Put("SupplierMAS/Active?Id=" + id + "&Status=false"));
            Assert.False((bool)(await api.Get("SupplierMAS/List")).Single(r => (int)r["Id"] == id)["IsActive"]);
            Assert.True((bool)await api.Delete("SupplierMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("SupplierMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task SupplierCategoryCreateUpdateGetListDelete()
        {
            string name = Api.Unique("SupCat");
            int id = (int)await api.Post("SupplierCategoryMAS/Create", new { SupplierCatName = name, IsActive = true });
            // Category Update answers a bool, unlike the supplier Update's string.
            Assert.True((bool)await api.Post("SupplierCategoryMAS/Update", new { Id = id, SupplierCatName = name + "-b", IsActive = true }));
            Assert.Equal(name + "-b", (string)(await api.Get("SupplierCategoryMAS/Get?id=" + id))["SupplierCatName"]);
            Assert.Contains(await api.Get("SupplierCategoryMAS/List"), r => (int)r["Id"] == id);
            // Delete with Status=0 does not remove the category: the Get that follows still finds
            // it, now with IsActive false.
            Assert.True((bool)await api.Delete("SupplierCategoryMAS/Delete?Id=" + id + "&Status=0"));
            Assert.False((bool)(await api.Get("SupplierCategoryMAS/Get?id=" + id))["IsActive"]);
        }

        [Fact]
        public async Task SupplierCategoryMappingCreateUpdateGetListsDelete()
        {
            string name = Api.Unique("Mapping");
            int supplier = await NewSupplier(name, await NewCategory(name));
            int type1 = int.Parse((string)await api.Post("ProductTypeMAS/Create", new { Code = "P1", Name = name + "-1", HospitalId = 1, BranchId = 1, IsActive = true }));
            int type2 = int.Parse((string)await api.Post("ProductTypeMAS/Create", new { Code = "P2", Name = name + "-2", HospitalId = 1, BranchId = 1, IsActive = true }));

            // The mapping starts on a random category and is then moved to type1, so the lookups
            // below also check that Update took effect.
            int id = (int)await api.Post("SupplierCategoryMapping/Create", new { SupplierId = supplier, ItemCategoryId = NewNumber(), IsActive = true });
            Assert.True((bool)await api.Post("SupplierCategoryMapping/Update", new { Id = id, SupplierId = supplier, ItemCategoryId = type1, IsActive = true }));
            await api.Post("SupplierCategoryMapping/Create", new { SupplierId = supplier, ItemCategoryId = type2, IsActive = true });
            Assert.Equal(type1, (int)(await api.Get("SupplierCategoryMapping/Get?id=" + id))["ItemCategoryId"]);
            Assert.Contains(await api.Get("SupplierCategoryMapping/ListView"), r => (int)r["Id"] == id);
            // Only the updated mapping points at type1, so Single must find exactly that supplier.
            Assert.Equal(supplier, (int)(await api.Get("SupplierCategoryMapping/GetByCategoryId?CategoryId=" + type1)).Single()["SupplierId"]);

            // List groups mappings by supplier: the row's Id is the supplier id, Count is 2 and
            // ItemCategoryId holds both categories. The ids are sorted because their order isn't
            // fixed.
            JToken grouped = (await api.Get("SupplierCategoryMapping/List")).Single(r => (int)r["Id"] == supplier);
            Assert.Equal(2, (int)grouped["Count"]);
            Assert.Equal(new[] { type1, type2 }, grouped["ItemCategoryId"].Select(c => (int)c).OrderBy(c => c));

            Assert.True((bool)await api.Delete("SupplierCategoryMapping/Delete?Id=" + id));
            // With its one mapping deleted, type1 has no suppliers left.
            Assert.Empty(await api.Get("SupplierCategoryMapping/GetByCategoryId?CategoryId=" + type1));
        }

        [Fact]
        public async Task SupplierContactsCreateUpdateGetListDelete()
        {
            string name = Api.Unique("Contact");
            int supplier = await NewSupplier(name, await NewCategory(name));
            // Create takes an array of contacts and answers 1 for the two rows, so the answer is
            // not a row count.
            Assert.Equal(1, (int)await api.Post("SupplierContactDetails/Create", new[] {
                new { SupplierId = supplier, ContactPerson = name + "-a", Phone = "111", IsActive = true },
                new { SupplierId = supplier, ContactPerson = name + "-b", Phone = "222", IsActive = true } }));
            // Get takes the supplier id and answers all its contacts; the assertion also fixes
            // their order as posted.
            JToken contacts = await api.Get("SupplierContactDetails/Get?id=" + supplier);
            Assert.Equal(new[] { name + "-a", name + "-b" }, contacts.Select(c => (string)c["ContactPerson"]));

            int first = (int)contacts[0]["Id"];
            // Update takes an array too and answers 1 for one changed contact.
            Assert.Equal(1, (int)await api.Post("SupplierContactDetails/Update", new[] { new { Id = first, SupplierId = supplier, ContactPerson = name + "-c", Email = "c@d.e", IsActive = true } }));
            Assert.Contains(await api.Get("SupplierContactDetails/List"), r => (int)r["Id"] == first && (string)r["ContactPerson"] == name + "-c" && (string)r["Email"] == "c@d.e");

            Assert.True((bool)await api.Delete("SupplierContactDetails/Delete?Id=" + first));
            // Of the two contacts, one is left after the delete.
            Assert.Single(await api.Get("SupplierContactDetails/Get?id=" + supplier));
        }

        [Fact]
        public async Task SupplierImagesCreateUpdateGetListDelete()
        {
            string name = Api.Unique("Image");
            int supplier = await NewSupplier(name, await NewCategory(name));
            int id = (int)await api.Post("SupplierImagesMAS/Create", new { SupplierId = supplier, ImageFile = name + ".png", IsActive = true });
            Assert.True((bool)await api.Post("SupplierImagesMAS/Update", new { Id = id, SupplierId = supplier, ImageFile = name + ".jpg", IsActive = true }));
            Assert.Equal(name + ".jpg", (string)(await api.Get("SupplierImagesMAS/Get?id=" + id))["ImageFile"]);
            Assert.Contains(await api.Get("SupplierImagesMAS/List"), r => (int)r["Id"] == id);
            // The by-supplier listing must hold only this image, since the supplier is new.
            Assert.Equal(id, (int)(await api.Get("SupplierImagesMAS/ListSupplierImagesMASBySupplierMASId?SupplierId=" + supplier)).Single()["Id"]);
            Assert.True((bool)await api.Delete("SupplierImagesMAS/Delete?Id=" + id));
            Assert.Empty(await api.Get("SupplierImagesMAS/ListSupplierImagesMASBySupplierMASId?SupplierId=" + supplier));
        }

        [Fact]
        public void ManufacturerCalls()
        {
            // Must run before the business calls below, which read the cached lists.
            FillCache();
            string name = Api.Unique("Maker");
            var bl = new ManufactureMASBL();
            int id = int.Parse(bl.CreateCustom(new ManufactureMASDTO { Code = "M1", Name = name, HospitalId = 1, BranchId = 1, IsActive = true }));
            // Name.ToUpper() still gives "Already", so the duplicate check ignores case; Code
            // plays no part, as M9 differs from M1.
            Assert.Equal("Already", bl.CreateCustom(new ManufactureMASDTO { Code = "M9", Name = name.ToUpper(), HospitalId = 1, BranchId = 1 }));
            Assert.Equal("True", bl.UpdateCustom(new ManufactureMASDTO { Id = id, Code = "M2", Name = name + "-b", Phone = "123", CdscApproval = true, HospitalId = 1, BranchId = 1, IsActive = true }));
            ManufactureMASDTO row = bl.GetById(id);
            Assert.Equal(name + "-b", row.Name);
            Assert.True(row.CdscApproval);
            // ListCustom is serialised to JSON to read it: its key is the lower-case "id", while
            // Phone keeps its case.
            Assert.Contains(JArray.FromObject(bl.ListCustom()), m => (int)m["id"] == id && (string)m["Phone"] == "123");
            Assert.Equal("True", bl.Active(id, false));
            Assert.False(bl.List().Single(m => m.Id == id).IsActive);
            // After DeleteCustom, GetById answers null, so this delete removes the row rather than
            // only clearing a flag.
            Assert.Equal("True", bl.DeleteCustom(id));
            Assert.Null(bl.GetById(id));

            // The plain Create and Update answer an int id and a bool, where the Custom calls
            // answer strings.
            int plain = bl.Create(new ManufactureMASDTO { Code = "M3", Name = name + "-c" });
            Assert.True(bl.Update(new ManufactureMASDTO { Id = plain, Code = "M3", Name = name + "-d" }));
            Assert.Equal(name + "-d", bl.GetById(plain).Name);
            // Assert.Throws needs the exact type Exception, so a derived exception would fail the
            // test.
            Assert.Throws<Exception>(() => bl.Create(new ManufactureMASDTO { Code = "M4", Name = "" }));
        }

        [Fact]
        public void ManufacturerContactsAndImagesCalls()
        {
            // The maker comes from the plain Create; this test does not fill the cache.
            int maker = new ManufactureMASBL().Create(new ManufactureMASDTO { Code = "M1", Name = Api.Unique("Maker") });
            var contacts = new ManufactureContactDetailsBL();
            // As with supplier contacts, CreateCustom answers 1 for a list of two.
            Assert.Equal(1, contacts.CreateCustom(new List<ManufactureContactDetailsDTO> {
                new ManufactureContactDetailsDTO { ManufactureId = maker, ContactPerson = "A", IsActive = true },
                new ManufactureContactDetailsDTO { ManufactureId = maker, ContactPerson = "B", IsActive = true } }));
            int c = contacts.Create(new ManufactureContactDetailsDTO { ManufactureId = maker, ContactPerson = "C", IsActive = true });
            Assert.Equal(1, contacts.Update(new ManufactureContactDetailsDTO { Id = c, ManufactureId = maker, ContactPerson = "D", Fax = "9" }));
            // The plain Update renames C to D, then UpdateCustom renames it to E, which is the
            // name checked below.
            Assert.Equal(1, contacts.UpdateCustom(new List<ManufactureContactDetailsDTO> { new ManufactureContactDetailsDTO { Id = c, ManufactureId = maker, ContactPerson = "E" } }));
            // GetById takes the manufacturer id and answers its contacts in creation order: A, B,
            // then C renamed E.
            Assert.Equal(new[] { "A", "B", "E" }, contacts.GetById(maker).Select(d => d.ContactPerson));
            Assert.Contains(contacts.List(), d => d.Id == c);
            Assert.True(contacts.Delete(c));
            // Deleting E leaves A and B.
            Assert.Equal(2, contacts.GetById(maker).Count);

            var images = new ManufactureImagesMASBL();
            int i = images.Create(new ManufactureImagesMASDTO { ManufactureId = maker, ImageFile = "a.png", IsActive = true });
            Assert.True(images.Update(new ManufactureImagesMASDTO { Id = i, ManufactureId = maker, ImageFile = "b.png", IsActive = true }));
            Assert.Equal("b.png", images.GetById(i).ImageFile);
            Assert.Contains(images.List(), m => m.Id == i);
            Assert.Equal(i, images.ListManufactureImagesMASByManufactureMASId(maker).Single().Id);
            // The Custom listing is serialised to read an UploadPath field, which the plain
            // listing is not checked for.
            JToken shown = JArray.FromObject(images.ListManufactureImagesMASByManufactureMASIdCustom(maker)).Single();
            Assert.Equal("uploads", (string)shown["UploadPath"]);
            Assert.True(images.Delete(i));
            Assert.Empty(images.ListManufactureImagesMASByManufactureMASId(maker));
            // A ManufactureId of 0 must raise exactly Exception.
            Assert.Throws<Exception>(() => images.Create(new ManufactureImagesMASDTO { ManufactureId = 0, ImageFile = "c.png" }));
        }

        [Fact]
        public async Task DuplicateSupplierAnsweredAlready()
        {
            string name = Api.Unique("DupSupplier");
            int category = await NewCategory(name);
            await NewSupplier(name, category);
            // A lower-cased name is refused as well, so the match ignores case; no Code is sent,
            // and the answer is still "Already".
            Assert.Equal("Already", (string)await api.Post("SupplierMAS/Create", new { Name = name.ToLower(), SupplierCategory = category, HospitalId = 1, BranchId = 1 }));
            int other = await NewSupplier(name + "-2", category);
            // Renaming a second supplier to a name already used is refused by Update in the same
            // way.
            Assert.Equal("Already", (string)await api.Post("SupplierMAS/Update", new { Id = other, Name = name, SupplierCategory = category, HospitalId = 1, BranchId = 1 }));
        }

        [Fact]
        public async Task RequiredFieldMissingIsRefused()
        {
            // Send answers the result together with an error, so a refused call can be checked
            // without an exception.
            var (result, error) = await api.Send(HttpMethod.Post, "SupplierMAS/Create", new { Name = "", SupplierCategory = 1, HospitalId = 1, BranchId = 1 });
            Assert.NotNull(error);
            Assert.False(result.HasValues);
            (result, error) = await api.Send(HttpMethod.Post, "SupplierCategoryMapping/Create", new { SupplierId = 0, ItemCategoryId = 5 });
            Assert.NotNull(error);
        }

        [Fact]
        public async Task SuppliersFoundForSeveralCategories()
        {
            string name = Api.Unique("Several");
            int category = await NewCategory(name);
            int a = await NewSupplier(name + "-a", category), b = await NewSupplier(name + "-b", category), c = await NewSupplier(name + "-c", category);
            int c1 = NewNumber(), c2 = NewNumber(), c3 = NewNumber();
            await api.Post("SupplierCategoryMapping/Create", new { SupplierId = a, ItemCategoryId = c1, IsActive = true });
            await api.Post("SupplierCategoryMapping/Create", new { SupplierId = a, ItemCategoryId = c2, IsActive = true });
            await api.Post("SupplierCategoryMapping/Create", new { SupplierId = b, ItemCategoryId = c2, IsActive = true });
            await api.Post("SupplierCategoryMapping/Create", new { SupplierId = c, ItemCategoryId = c3, IsActive = true });

            // CategoryIds is a comma-separated list. Here a matches c1 and c2 and b matches c2,
            // while c's c3 mapping is left out. The expected and found pairs are both sorted
            // because the row order isn't fixed.
            JToken found = await api.Get("SupplierCategoryMapping/GetSupplierByMultipleCategory?CategoryIds=" + c1 + "," + c2);
            Assert.Equal(new[] { (a, c1), (a, c2), (b, c2) }.OrderBy(r => r), found.Select(r => ((int)r["SupplierId"], (int)r["ItemCategoryId"])).OrderBy(r => r));
        }
    }
}
