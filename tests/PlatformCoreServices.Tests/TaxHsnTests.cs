/*
 * Integration tests for HSN codes, HSN tax links, sub taxes and supplier taxes, driven through the
 * HTTP endpoints of the shared Api object, and for tax master and tax details, driven through the
 * business classes directly. Most tests first call FillCache so that duplicate and in-use checks
 * read current lists. Each test builds its own rows under a unique name from Api.Unique, and
 * builds them in dependency order: sub tax, then tax, then HSN code, then link. The checks also
 * pin down reply shapes, which differ by endpoint: "True"/"Already" strings or parsed ids, and
 * JSON ints or bools.
 */
using CoreDomain;
using Newtonsoft.Json.Linq;
using PlatformBusiness;
using PlatformBusiness.Business;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Tax and HSN jobs: HSN codes, their tax links, sub taxes, supplier taxes, and the TaxMAS / TaxDetailsMAS business calls.</summary>
    [Collection("api")]
    public class TaxHsnTests
    {
        /// <summary>
        /// The Api instance is passed in by xUnit for the "api" collection, so every test in this
        /// class talks to the same client.
        /// </summary>
        private readonly Api api;
        public TaxHsnTests(Api api) { this.api = api; }

        /// <summary>Fills the cached lists that the create, update and delete checks read, as the start does (another test may have emptied Redis).</summary>
        internal static void FillCache()
        {
            // The new AppCache is not kept and is built only for its effect before the static
            // lists below are touched.
            new AppCache(PlatformBaseLibrary.DataFactory.GetCacheConnectionstring());
            // Each list is set to null and then read into a discard, so its getter builds it again
            // instead of serving a list another test may have emptied.
            AppCache.HSNMASList = null; _ = AppCache.HSNMASList;
            AppCache.HSNTaxLinkMASList = null; _ = AppCache.HSNTaxLinkMASList;
            AppCache.TaxMASList = null; _ = AppCache.TaxMASList;
            AppCache.SubTaxMasterList = null; _ = AppCache.SubTaxMasterList;
            AppCache.ItemMASList = null; _ = AppCache.ItemMASList;
        }

        /// <summary>
        /// Only the name varies here, so a unique name is all that keeps the create from answering
        /// "Already"; on that reply int.Parse would throw a FormatException.
        /// </summary>
        private async Task<int> NewHsn(string name) =>
            int.Parse((string)await api.Post("HSNMAS/Create", new { HSNCode = "3004", HSNName = name, Code = "H1", HospitalId = 1, BranchId = 1, IsActive = true }));

        /// <summary>
        /// Calls the business class directly, not the API; CreateCustom answers with the new id as
        /// a string, and subTax 0 is passed where no sub tax row is needed.
        /// </summary>
        private static int NewTax(string name, int subTax = 0) =>
            int.Parse(new TaxMASBL().CreateCustom(new TaxMASDTO { TaxCode = "T1", TaxName = name, TaxType = 1, TaxPercentage = 5, TaxSubType = subTax, IsActive = true, HospitalId = 1, BranchId = 1 }));

        [Fact]
        public async Task HsnCreateUpdateGetListActiveDelete()
        {
            FillCache();
            string name = Api.Unique("Hsn");
            int id = await NewHsn(name);
            // Changes every field at once so the Get below can prove each one was stored.
            Assert.Equal("True", (string)await api.Post("HSNMAS/Update", new { Id = id, HSNCode = "3005", HSNName = name + "-b", Code = "H2", HospitalId = 1, BranchId = 1, IsActive = true }));

            // Get answers an array for HSN codes; Single also checks there is exactly one row.
            JToken row = (await api.Get("HSNMAS/Get?id=" + id)).Single();
            Assert.Equal(name + "-b", (string)row["HSNName"]);
            Assert.Equal("3005", (string)row["HSNCode"]);
            Assert.Equal("H2", (string)row["Code"]);

            // Deactivating does not hide the row: List still returns it, with IsActive false.
            Assert.Equal("True", (string)await api.Put("HSNMAS/Active?Id=" + id + "&Status=false"));
            Assert.False((bool)(await api.Get("HSNMAS/List")).Single(r => (int)r["Id"] == id)["IsActive"]);

            Assert.Equal("True", (string)await api.Delete("HSNMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("HSNMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task HsnTaxLinkCreateUpdateGetListDelete()
        {
            FillCache();
            string name = Api.Unique("HsnLink");
            // The sub tax is made first because both taxes are created with it as their
            // TaxSubType.
            int subTax = int.Parse((string)await api.Post("SubTaxMasterMAS/Create", new { Name = name, SubTaxType = 1, Percentage = 12, HospitalId = 1, BranchId = 1, IsActive = true }));
            int outTax = NewTax(name + "-out", subTax), inTax = NewTax(name + "-in", subTax);
            int hsn = await NewHsn(name);

            // Each link is created with the other tax than it will end up with, so the two updates
            // below are proven by the swap: link goes from inTax to outTax, inward from outTax to
            // inTax.
            int link = (int)await api.Post("HSNTaxLinkMAS/Create", new { HSNId = hsn, TaxId = inTax, TxnType = 1, StateType = "L", ValidFrom = "2024-04-01T00:00:00", IsActive = true });
            int inward = (int)await api.Post("HSNTaxLinkMAS/Create", new { HSNId = hsn, TaxId = outTax, TxnType = 0, StateType = "L", ValidFrom = "2024-04-01T00:00:00", IsActive = true });
            Assert.True((bool)await api.Post("HSNTaxLinkMAS/Update", new { Id = link, HSNId = hsn, TaxId = outTax, TxnType = 1, StateType = "I", ValidFrom = "2024-04-01T00:00:00", IsActive = true }));
            Assert.True((bool)await api.Post("HSNTaxLinkMAS/Update", new { Id = inward, HSNId = hsn, TaxId = inTax, TxnType = 0, StateType = "I", ValidFrom = "2024-04-01T00:00:00", IsActive = true }));

            // Unlike HSNMAS/Get, this Get answers a single object, not an array.
            JToken row = await api.Get("HSNTaxLinkMAS/Get?id=" + link);
            Assert.Equal(outTax, (int)row["TaxId"]);
            Assert.Equal("I", (string)row["StateType"]);
            Assert.Contains(await api.Get("HSNTaxLinkMAS/List"), r => (int)r["Id"] == inward && (int)r["TaxId"] == inTax);

            // the HSN code shows its outward (TxnType 1) and inward (TxnType 0) taxes
            JToken hsnRow = (await api.Get("HSNMAS/Get?id=" + hsn)).Single();
            // TaxId and InwardTaxId come back as arrays; Single checks that exactly one link of
            // each TxnType reached the HSN row.
            Assert.Equal(outTax, (int)hsnRow["TaxId"].Single());
            Assert.Equal(inTax, (int)hsnRow["InwardTaxId"].Single());
            JToken listed = (await api.Get("HSNMAS/List")).Single(r => (int)r["Id"] == hsn);
            Assert.Equal(name + "-out", (string)listed["TaxName"]);
            Assert.Equal(name + "-in", (string)listed["InwardTaxName"]);
            // TaxType is listed as a label text, not as the stored number.
            Assert.Equal("In Percentage", (string)listed["TaxType"]);

            // Only the link is deleted; the other link, the HSN code and the taxes stay behind
            // under their unique names.
            Assert.True((bool)await api.Delete("HSNTaxLinkMAS/Delete?Id=" + link));
            Assert.DoesNotContain(await api.Get("HSNTaxLinkMAS/List"), r => (int)r["Id"] == link);
        }

        [Fact]
        public async Task SubTaxCreateUpdateGetListActiveDelete()
        {
            FillCache();
            string name = Api.Unique("SubTax");
            int id = int.Parse((string)await api.Post("SubTaxMasterMAS/Create", new { Name = name, SubTaxType = 1, Percentage = 5, HospitalId = 1, BranchId = 1, IsActive = true }));
            // The update switches SubTaxType to 2 and sends Amount instead of Percentage, and the
            // Get checks that the amount was kept.
            Assert.Equal("True", (string)await api.Post("SubTaxMasterMAS/Update", new { Id = id, Name = name + "-b", SubTaxType = 2, Amount = 7.5, HospitalId = 1, BranchId = 1, IsActive = true }));

            JToken row = await api.Get("SubTaxMasterMAS/Get?id=" + id);
            Assert.Equal(name + "-b", (string)row["Name"]);
            Assert.Equal(2, (int)row["SubTaxType"]);
            // The JSON number is read as decimal so that 7.5 compares exactly.
            Assert.Equal(7.5m, (decimal)row["Amount"]);

            Assert.Equal("True", (string)await api.Put("SubTaxMasterMAS/Active?Id=" + id + "&Status=false"));
            Assert.False((bool)(await api.Get("SubTaxMasterMAS/List")).Single(r => (int)r["Id"] == id)["IsActive"]);
            Assert.Equal("True", (string)await api.Delete("SubTaxMasterMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("SubTaxMasterMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task SupplierTaxCreateUpdateGetListDelete()
        {
            string name = Api.Unique("SupTax");
            // This endpoint answers the id as a JSON int and Update and Delete answer bools,
            // unlike HSNMAS, which answers strings.
            int id = (int)await api.Post("SupplierTaxMAS/Create", new { SupplierTaxName = name, IsActive = true });
            // Setting IsActive false through Update still leaves the row in List, as the Contains
            // check below shows.
            Assert.True((bool)await api.Post("SupplierTaxMAS/Update", new { Id = id, SupplierTaxName = name + "-b", IsActive = false }));
            JToken row = await api.Get("SupplierTaxMAS/Get?id=" + id);
            Assert.Equal(name + "-b", (string)row["SupplierTaxName"]);
            Assert.False((bool)row["IsActive"]);
            Assert.Contains(await api.Get("SupplierTaxMAS/List"), r => (int)r["Id"] == id);
            Assert.True((bool)await api.Delete("SupplierTaxMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("SupplierTaxMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task TaxMasCalls()
        {
            FillCache();
            string name = Api.Unique("Tax");
            int subTax = int.Parse((string)await api.Post("SubTaxMasterMAS/Create", new { Name = name, SubTaxType = 1, Percentage = 18, HospitalId = 1, BranchId = 1, IsActive = true }));
            var bl = new TaxMASBL();
            int id = NewTax(name, subTax);
            // UpdateCustom answers the string "True"; TaxType drops from 1 to 0 and the percentage
            // from 5 to 9.
            Assert.Equal("True", bl.UpdateCustom(new TaxMASDTO { Id = id, TaxCode = "T2", TaxName = name + "-b", TaxType = 0, TaxPercentage = 9, TaxSubType = subTax, IsActive = true, HospitalId = 1, BranchId = 1 }));
            TaxMASDTO tax = bl.GetByIdCustom(id);
            Assert.Equal(name + "-b", tax.TaxName);
            Assert.Equal(9, tax.TaxPercentage);
            // GetById and GetByIdCustom must agree on the stored name.
            Assert.Equal(tax.TaxName, bl.GetById(id).TaxName);
            Assert.Contains(bl.ListCustom(), t => t.Id == id && t.TaxCode == "T2");
            Assert.Contains(bl.List(), t => t.Id == id);
            // TaxListCustom is turned into a JArray so its fields can be read as JSON: after the
            // update, TaxType 0 reads "Sales Tax", and TaxSubType shows the sub tax's name, which
            // is the plain name because only the tax was renamed.
            JToken listed = JArray.FromObject(bl.TaxListCustom()).Single(t => (int)t["Id"] == id);
            Assert.Equal("Sales Tax", (string)listed["TaxType"]);
            Assert.Equal(name, (string)listed["TaxSubType"]);

            Assert.Equal("True", bl.Active(id, false));
            Assert.False(bl.GetById(id).IsActive);
            Assert.Equal("True", bl.DeleteCustom(id));
            // After DeleteCustom, GetById answers null rather than throwing.
            Assert.Null(bl.GetById(id));

            // The plain Create and Update, without hospital, branch or type, answer an int id and
            // a bool, where the Custom calls answer strings.
            int plain = bl.Create(new TaxMASDTO { TaxCode = "T3", TaxName = name + "-c", IsActive = true });
            Assert.True(bl.Update(new TaxMASDTO { Id = plain, TaxCode = "T3", TaxName = name + "-d", IsActive = true }));
            Assert.Equal(name + "-d", bl.GetById(plain).TaxName);
        }

        [Fact]
        public void TaxDetailsCalls()
        {
            var bl = new TaxDetailsMASBL();
            // Uses the same create, update, get, list and delete cycle as the plain tax calls,
            // with int and bool answers and null from GetById after the delete.
            int id = bl.Create(new TaxDetailsMASDTO { TaxDepId = 3, IsActive = true });
            Assert.True(bl.Update(new TaxDetailsMASDTO { Id = id, TaxDepId = 4, IsActive = false }));
            TaxDetailsMASDTO row = bl.GetById(id);
            Assert.Equal(4, row.TaxDepId);
            Assert.False(row.IsActive);
            Assert.Contains(bl.List(), t => t.Id == id);
            Assert.True(bl.Delete(id));
            Assert.Null(bl.GetById(id));
        }

        [Fact]
        public async Task DuplicateNamesAnsweredAlready()
        {
            FillCache();
            string name = Api.Unique("Dup");
            int hsn = await NewHsn(name);
            // Sends a different code and the name in upper case and still gets "Already", so the
            // name alone decides and case is ignored.
            Assert.Equal("Already", (string)await api.Post("HSNMAS/Create", new { HSNCode = "1", HSNName = name.ToUpper(), HospitalId = 1, BranchId = 1 }));
            int other = await NewHsn(name + "-2");
            // An update that would give one HSN code the name of another is refused the same way.
            Assert.Equal("Already", (string)await api.Post("HSNMAS/Update", new { Id = other, HSNCode = "1", HSNName = name, HospitalId = 1, BranchId = 1 }));

            // The first create's answer is not checked; it only has to exist for the second to
            // collide with it.
            await api.Post("SubTaxMasterMAS/Create", new { Name = name, SubTaxType = 1, HospitalId = 1, BranchId = 1 });
            Assert.Equal("Already", (string)await api.Post("SubTaxMasterMAS/Create", new { Name = name, SubTaxType = 1, HospitalId = 1, BranchId = 1 }));

            NewTax(name);
            // A different TaxCode, "T9", does not help: the repeated TaxName alone makes
            // CreateCustom answer "Already".
            Assert.Equal("Already", new TaxMASBL().CreateCustom(new TaxMASDTO { TaxCode = "T9", TaxName = name, TaxType = 1, HospitalId = 1, BranchId = 1 }));
        }

        [Fact]
        public async Task RequiredFieldMissingIsRefused()
        {
            FillCache();
            // Send returns the body and an error instead of throwing, so a refused call can be
            // inspected; an empty HSNName leaves the result without values.
            var (result, error) = await api.Send(HttpMethod.Post, "HSNMAS/Create", new { HSNCode = "3004", HSNName = "", HospitalId = 1, BranchId = 1 });
            Assert.NotNull(error);
            Assert.False(result.HasValues);
            (result, error) = await api.Send(HttpMethod.Post, "HSNTaxLinkMAS/Create", new { HSNId = 1, TaxId = 0 });
            Assert.NotNull(error);
            // A blank name makes CreateCustom throw; Assert.Throws passes only if the exception's
            // type is exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => new TaxMASBL().CreateCustom(new TaxMASDTO { TaxCode = "T1", TaxName = " " }));
        }

        [Fact]
        public async Task DeleteRefusedWhileUsed()
        {
            FillCache();
            string name = Api.Unique("Used");
            int subTax = int.Parse((string)await api.Post("SubTaxMasterMAS/Create", new { Name = name, SubTaxType = 1, Percentage = 5, HospitalId = 1, BranchId = 1 }));
            int tax = NewTax(name, subTax);
            // This link is created without StateType or ValidFrom, which is enough for it to count
            // as a use of the tax.
            int link = (int)await api.Post("HSNTaxLinkMAS/Create", new { HSNId = await NewHsn(name), TaxId = tax, TxnType = 1, IsActive = true });

            // A refused delete answers with the name of what still uses the row instead of "True".
            Assert.Equal("Hsn Master", new TaxMASBL().DeleteCustom(tax));          // an HSN link still uses the tax
            Assert.Equal("Tax", (string)await api.Delete("SubTaxMasterMAS/Delete?Id=" + subTax)); // a tax still uses the sub tax

            // Deletes go in reverse dependency order: link, then tax, then sub tax, each one
            // freeing the next.
            await api.Delete("HSNTaxLinkMAS/Delete?Id=" + link);
            Assert.Equal("True", new TaxMASBL().DeleteCustom(tax));
            Assert.Equal("True", (string)await api.Delete("SubTaxMasterMAS/Delete?Id=" + subTax));
        }
    }
}
