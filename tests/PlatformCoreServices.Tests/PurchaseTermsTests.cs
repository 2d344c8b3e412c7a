/*
 * Drives the four purchase terms masters through their HTTP controllers. The tests cover create,
 * update, read, list, status change and delete, the refusal of a blank or duplicate description,
 * and the refusal to delete terms that a supplier points to. Most tests call FillCache first, so
 * the cached lists that the duplicate checks read are loaded before any request is sent. Terms
 * builds the request body for the three controllers that share a shape, which lets one Theory
 * cover all of them by passing the controller name and its two field names.
 */
using PlatformBusiness;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Purchase terms masters: payment terms, delivery terms, delivery modes and other terms.</summary>
    [Collection("api")]
    public class PurchaseTermsTests
    {
        private readonly Api api;
        public PurchaseTermsTests(Api api) { this.api = api; }

        /// <summary>The duplicate checks read the cached lists without a null check: fill them as the start does.</summary>
        private static void FillCache()
        {
            // The new AppCache is not kept; it is built with the cache connection string only for
            // what its constructor does, before the static lists are touched.
            new AppCache(PlatformBaseLibrary.DataFactory.GetCacheConnectionstring());
            // Each list is set to null and then read through a discard, so its getter runs; the
            // value read is thrown away.
            AppCache.DeliveryTermsMASList = null; _ = AppCache.DeliveryTermsMASList;
            AppCache.DeliveryModeMASList = null; _ = AppCache.DeliveryModeMASList;
            AppCache.OtherTermsMASList = null; _ = AppCache.OtherTermsMASList;
            AppCache.PaymentTermsMASList = null; _ = AppCache.PaymentTermsMASList;
        }

        /// <summary>
        /// The code and description keys come from the caller because each controller names them
        /// differently. Id 0 is used for Create, and Update passes an existing row's Id. The code
        /// is always "C1", so only the description tells rows apart.
        /// </summary>
        private static Dictionary<string, object> Terms(string codeField, string descField, string desc, int id = 0) => new()
        {
            ["Id"] = id, [codeField] = "C1", [descField] = desc, ["HospitalId"] = 1, ["BranchId"] = 1, ["IsActive"] = true
        };

        [Fact]
        public async Task PaymentTermsCreateUpdateGetListActiveDelete()
        {
            FillCache();
            string desc = Api.Unique("Net");
            // Payment terms answer Create with a number that is cast straight to int, while the
            // other three controllers answer with a string that is parsed with int.Parse.
            int id = (int)await api.Post("PaymentTermsMAS/Create", new { PaymentTermsCode = "P1", PaymentTermsDesc = desc, NoofDays = 30, PercentageOfAdvance = 12.5, HospitalId = 1, BranchId = 1, IsActive = true });
            Assert.True(id > 0);
            Assert.True((bool)await api.Post("PaymentTermsMAS/Update", new { Id = id, PaymentTermsCode = "P1", PaymentTermsDesc = desc + "-b", NoofDays = 45, PercentageOfAdvance = 10, HospitalId = 1, BranchId = 1, IsActive = true }));

            var row = await api.Get("PaymentTermsMAS/Get?id=" + id);
            Assert.Equal(desc + "-b", (string)row["PaymentTermsDesc"]);
            Assert.Equal(45, (int)row["NoofDays"]);
            // PercentageOfAdvance was sent as 10 in the Update and is read back as the double
            // 10.0.
            Assert.Equal(10.0, (double)row["PercentageOfAdvance"]);
            Assert.Contains(await api.Get("PaymentTermsMAS/List"), r => (int)r["Id"] == id && (string)r["PaymentTermsDesc"] == desc + "-b");

            // Active and Delete answer the text "True" here, so the answer is compared as a string
            // rather than cast to bool.
            Assert.Equal("True", (string)await api.Put($"PaymentTermsMAS/Active?Id={id}&Status=false"));
            Assert.False((bool)(await api.Get("PaymentTermsMAS/Get?id=" + id))["IsActive"]);
            Assert.Equal("True", (string)await api.Delete("PaymentTermsMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("PaymentTermsMAS/List"), r => (int)r["Id"] == id);
        }

        [Theory]
        [InlineData("DeliveryTermsMAS", "DeliTermsCode", "DeliTermsDesc")]
        [InlineData("DeliveryModeMAS", "DeliveryModeCode", "DeliveryModeDesc")]
        [InlineData("OtherTermsMAS", "OtherTermCode", "OtherTermDesc")]
        public async Task TermsCreateUpdateGetListActiveDelete(string ctrl, string codeField, string descField)
        {
            FillCache();
            string desc = Api.Unique(ctrl);
            // These controllers answer Create with the new Id as a string and answer Update with
            // the text "True".
            int id = int.Parse((string)await api.Post(ctrl + "/Create", Terms(codeField, descField, desc)));
            Assert.Equal("True", (string)await api.Post(ctrl + "/Update", Terms(codeField, descField, desc + "-b", id)));

            var row = await api.Get(ctrl + "/Get?id=" + id);
            Assert.Equal(desc + "-b", (string)row[descField]);
            Assert.Equal("C1", (string)row[codeField]);
            Assert.Contains(await api.Get(ctrl + "/List"), r => (int)r["Id"] == id && (string)r[descField] == desc + "-b");

            Assert.Equal("True", (string)await api.Put($"{ctrl}/Active?Id={id}&Status=false"));
            Assert.False((bool)(await api.Get(ctrl + "/Get?id=" + id))["IsActive"]);
            Assert.Equal("True", (string)await api.Delete(ctrl + "/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get(ctrl + "/List"), r => (int)r["Id"] == id);
        }

        [Theory]
        [InlineData("DeliveryTermsMAS", "DeliTermsCode", "DeliTermsDesc")]
        [InlineData("DeliveryModeMAS", "DeliveryModeCode", "DeliveryModeDesc")]
        [InlineData("OtherTermsMAS", "OtherTermCode", "OtherTermDesc")]
        public async Task DuplicateDescriptionIsAnsweredAlready(string ctrl, string codeField, string descField)
        {
            FillCache();
            string desc = Api.Unique(ctrl);
            int.Parse((string)await api.Post(ctrl + "/Create", Terms(codeField, descField, desc)));
            // The same description in upper case is still answered "Already", so the duplicate
            // check ignores case.
            Assert.Equal("Already", (string)await api.Post(ctrl + "/Create", Terms(codeField, descField, desc.ToUpper())));
            // A second row gets a different description; renaming it by Update to the first row's
            // description must also be answered "Already".
            int other = int.Parse((string)await api.Post(ctrl + "/Create", Terms(codeField, descField, desc + "-2")));
            Assert.Equal("Already", (string)await api.Post(ctrl + "/Update", Terms(codeField, descField, desc, other)));
        }

        [Theory]
        [InlineData("PaymentTermsMAS", "PaymentTermsCode", "PaymentTermsDesc")]
        [InlineData("DeliveryTermsMAS", "DeliTermsCode", "DeliTermsDesc")]
        [InlineData("DeliveryModeMAS", "DeliveryModeCode", "DeliveryModeDesc")]
        [InlineData("OtherTermsMAS", "OtherTermCode", "OtherTermDesc")]
        public async Task DescriptionMissingIsRefused(string ctrl, string codeField, string descField)
        {
            // A blank description is refused by all four controllers. No FillCache runs first, and
            // the PaymentTermsMAS body is built by Terms as well.
            var (result, error) = await api.Send(HttpMethod.Post, ctrl + "/Create", Terms(codeField, descField, ""));
            Assert.NotNull(error);
            Assert.False(result.HasValues);
        }

        [Fact]
        public async Task DeleteRefusedWhileASupplierNamesTheTerms()
        {
            FillCache();
            string name = Api.Unique("Terms");
            // All the created rows share one name. The supplier below points to pay, delivery and
            // other, and SupplierMAS/Create's answer is not checked.
            int pay = (int)await api.Post("PaymentTermsMAS/Create", new { PaymentTermsCode = "P1", PaymentTermsDesc = name, NoofDays = 30, HospitalId = 1, BranchId = 1, IsActive = true });
            int delivery = int.Parse((string)await api.Post("DeliveryTermsMAS/Create", Terms("DeliTermsCode", "DeliTermsDesc", name)));
            int other = int.Parse((string)await api.Post("OtherTermsMAS/Create", Terms("OtherTermCode", "OtherTermDesc", name)));
            int category = (int)await api.Post("SupplierCategoryMAS/Create", new { SupplierCatName = name, IsActive = true });
            await api.Post("SupplierMAS/Create", new { Name = name, Code = "S1", SupplierCategory = category, PayTermsId = pay, DeliveryTermsId = delivery, OtherTermsId = other, HospitalId = 1, BranchId = 1, IsActive = true });

            // Each delete is answered with the text "Supplier Master" instead of "True" while the
            // supplier points to the terms.
            Assert.Equal("Supplier Master", (string)await api.Delete("PaymentTermsMAS/Delete?Id=" + pay));
            Assert.Equal("Supplier Master", (string)await api.Delete("DeliveryTermsMAS/Delete?Id=" + delivery));
            Assert.Equal("Supplier Master", (string)await api.Delete("OtherTermsMAS/Delete?Id=" + other));
            // The payment terms row is still listed, so the refused delete left it in place.
            Assert.Contains(await api.Get("PaymentTermsMAS/List"), r => (int)r["Id"] == pay);
        }
    }
}
