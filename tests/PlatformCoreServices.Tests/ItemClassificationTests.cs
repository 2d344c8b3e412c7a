/*
 * Tests the item classification masters over HTTP: product types, groups under a type, sub groups
 * under a group, units, pack sizes, generics and item configurations. It also calls
 * UnitConversionBL directly. Most tests follow one pattern: create a row with a unique name,
 * update it, read it back through Get and List, switch it off and on with ActiveOffAndOn, then
 * delete it. Other tests check three rules. Duplicate names are answered "Already", missing
 * required fields are refused, and Delete and Active answer the name of the blocking master while
 * a child or an item still uses the row.
 */
using Newtonsoft.Json.Linq;
using PlatformBusiness.Business;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Item classification: product types, groups, sub groups, units, unit conversions, pack sizes, generics, item configurations.</summary>
    [Collection("api")]
    public class ItemClassificationTests
    {
        private readonly Api api;
        public ItemClassificationTests(Api api) { this.api = api; }

        /// <summary>
        /// Creates a product type at hospital 1, branch 1 and returns its id, which the answer
        /// carries as an int.
        /// </summary>
        private async Task<int> NewProductType(string name) =>
            (int)await api.Post("ProductTypeMAS/Create", new { Code = "PT", Name = name, Prefix = "P", StartValue = 100, IsActive = true, HospitalId = 1, BranchId = 1 });

        /// <summary>
        /// Creates a group under the given product type id.
        /// </summary>
        private async Task<int> NewGroup(string name, int parentId) =>
            (int)await api.Post("GroupMAS/Create", new { Code = "G", Name = name, ParentId = parentId, IsActive = true, HospitalId = 1, BranchId = 1 });

        /// <summary>Active off then on, each checked in the list (key = the list's id column).</summary>
        private async Task ActiveOffAndOn(string ctrl, int id, string key = "Id")
        {
            // Switches the row off first and then on, so it ends active before the delete that
            // follows; each state is read back from the List route.
            foreach (bool status in new[] { false, true })
            {
                Assert.True((bool)await api.Put($"{ctrl}/Active?Id={id}&Status={status}"));
                // Single fails if the list holds the id twice or not at all.
                Assert.Equal(status, (bool)(await api.Get(ctrl + "/List")).Single(r => (int)r[key] == id)["IsActive"]);
            }
        }

        [Fact]
        public async Task ProductTypeJobs()
        {
            string name = Api.Unique("Type");
            int id = await NewProductType(name);
            // The update sends no StartValue, yet Get still shows 100 below, so an update keeps
            // the start value.
            Assert.True((bool)await api.Post("ProductTypeMAS/Update", new { Id = id, Code = "PT2", Name = name + "b", Prefix = "Q", IsActive = true, HospitalId = 1, BranchId = 1, NoDuration = true }));

            var row = await api.Get("ProductTypeMAS/Get?id=" + id);
            Assert.Equal(name + "b", (string)row["Name"]);
            Assert.Equal("Q", (string)row["Prefix"]);
            Assert.Equal(100, (int)row["StartValue"]);
            Assert.True((bool)row["NoDuration"]);
            row = (await api.Get("ProductTypeMAS/List")).Single(r => (int)r["Id"] == id);
            // GRNRequired was never sent, yet the list shows 1. ChildCount is 0 because no group
            // uses the type yet.
            Assert.Equal(1, (int)row["GRNRequired"]);
            Assert.Equal(0, (int)row["ChildCount"]);
            // The next start value the program reports is above the 100 given at creation.
            Assert.True((int)(await api.Get("ProductTypeMAS/GetProductStartValue"))["StartValue"] > 100);
            // The same name is accepted at hospital 12, since the cast to int needs an id and not
            // "Already".
            int other = (int)await api.Post("ProductTypeMAS/Create", new { Code = "PT", Name = name, Prefix = "P", StartValue = 100, IsActive = true, HospitalId = 12, BranchId = 1 });
            JToken hospitalOne = await api.Get("ProductTypeMAS/HMSProductTypeList?Hospital_id=HOSP1"); // HOSP1 is hospital 1, not 12
            Assert.Contains(hospitalOne, r => (int)r["Id"] == id);
            Assert.DoesNotContain(hospitalOne, r => (int)r["Id"] == other);
            await ActiveOffAndOn("ProductTypeMAS", id);

            Assert.True((bool)await api.Delete("ProductTypeMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("ProductTypeMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task GroupJobs()
        {
            int type = await NewProductType(Api.Unique("Type"));
            string name = Api.Unique("Group");
            int id = await NewGroup(name, type);
            Assert.True((bool)await api.Post("GroupMAS/Update", new { Id = id, Code = "G2", Name = name + "b", ParentId = type, IsActive = true, HospitalId = 1, BranchId = 1 }));

            var row = await api.Get("GroupMAS/Get?id=" + id);
            Assert.Equal(name + "b", (string)row["Name"]);
            Assert.Equal(type, (int)row["ParentId"]);
            row = (await api.Get("GroupMAS/List")).Single(r => (int)r["GroupId"] == id);
            Assert.Equal("G2", (string)row["Code"]);
            Assert.Equal(0, (int)row["SubGroupCount"]);
            // The new group raises its product type's ChildCount to 1.
            Assert.Equal(1, (int)(await api.Get("ProductTypeMAS/List")).Single(r => (int)r["Id"] == type)["ChildCount"]);
            // The group list names its id column GroupId, hence the key.
            await ActiveOffAndOn("GroupMAS", id, "GroupId");

            Assert.True((bool)await api.Delete("GroupMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("GroupMAS/List"), r => (int)r["GroupId"] == id);
        }

        [Fact]
        public async Task SubGroupJobs()
        {
            string groupName = Api.Unique("Group");
            int group = await NewGroup(groupName, await NewProductType(Api.Unique("Type")));
            string name = Api.Unique("Sub");
            int id = (int)await api.Post("SubGroupMAS/Create", new { Code = "S", Name = name, GroupId = group, IsActive = true, HospitalId = 1, BranchId = 1 });
            Assert.True((bool)await api.Post("SubGroupMAS/Update", new { Id = id, Code = "S2", Name = name + "b", GroupId = group, IsActive = true, HospitalId = 1, BranchId = 1 }));

            var row = await api.Get("SubGroupMAS/Get?id=" + id);
            Assert.Equal(name + "b", (string)row["Name"]);
            Assert.Equal(group, (int)row["GroupId"]);
            row = (await api.Get("SubGroupMAS/List")).Single(r => (int)r["SubGroupId"] == id);
            // ParentName is the group's name as it was created, since the group is never renamed.
            Assert.Equal(groupName, (string)row["ParentName"]);
            Assert.Equal("S2", (string)row["Code"]);
            await ActiveOffAndOn("SubGroupMAS", id, "SubGroupId");

            Assert.True((bool)await api.Delete("SubGroupMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("SubGroupMAS/List"), r => (int)r["SubGroupId"] == id);
        }

        /// <summary>Unit and pack size masters: the same actions and answers.</summary>
        [Theory]
        [InlineData("UnitMAS")]
        [InlineData("PackSizeMAS")]
        public async Task UnitAndPackSizeJobs(string ctrl)
        {
            // the items of ItemTests use unit 1, which can't be deleted then: a sibling row first, so that this job's row is a later one
            await api.Post(ctrl + "/Create", new { Name = Api.Unique(ctrl), HospitalId = 1, BranchId = 1 });
            string name = Api.Unique(ctrl);
            int id = (int)await api.Post(ctrl + "/Create", new { Code = "C", Name = name, Qty = 10, IsActive = true, HospitalId = 1, BranchId = 1 });
            Assert.True((bool)await api.Post(ctrl + "/Update", new { Id = id, Code = "C2", Name = name + "b", Qty = 12.5, IsActive = true, HospitalId = 1, BranchId = 1 }));

            var row = await api.Get(ctrl + "/Get?id=" + id);
            Assert.Equal(name + "b", (string)row["Name"]);
            Assert.Equal("C2", (string)row["Code"]);
            // Qty is compared only for the pack size: 12.5 after the update from 10.
            if (ctrl == "PackSizeMAS") Assert.Equal(12.5, (double)row["Qty"]);
            Assert.True((bool)(await api.Get(ctrl + "/List")).Single(r => (int)r["Id"] == id)["IsDeleted"]);
            await ActiveOffAndOn(ctrl, id);

            Assert.True((bool)await api.Delete(ctrl + "/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get(ctrl + "/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task GenericJobs()
        {
            string name = Api.Unique("Generic");
            int id = (int)await api.Post("ItemGenericMAS/Create", new { GenericName = name, GenericCode = "GC", Remarks = "r", IsActive = true, HospitalId = 1, BranchId = 1 });
            Assert.True((bool)await api.Post("ItemGenericMAS/Update", new { Id = id, GenericName = name + "b", GenericCode = "GC2", Remarks = "r2", IsActive = true, HospitalId = 1, BranchId = 1 }));

            var row = await api.Get("ItemGenericMAS/Get?id=" + id);
            Assert.Equal(name + "b", (string)row["GenericName"]);
            Assert.Equal("r2", (string)row["Remarks"]);
            row = (await api.Get("ItemGenericMAS/List")).Single(r => (int)r["Id"] == id);
            Assert.Equal("GC2", (string)row["GenericCode"]);
            // TotalnoofItemMAS is 0 while no item uses the generic; the blocking test below sees
            // 1.
            Assert.Equal(0, (int)row["TotalnoofItemMAS"]);
            await ActiveOffAndOn("ItemGenericMAS", id);

            Assert.True((bool)await api.Delete("ItemGenericMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("ItemGenericMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task ItemConfigurationJobs()
        {
            var types = await api.Get("ItemConfigurationType/List");
            Assert.Contains(types, t => (string)t["Type"] == "Strength");
            // Takes the first and last configuration types listed, so the update can move the row
            // from one to the other.
            int type = (int)types.First()["Id"], other = (int)types.Last()["Id"];

            // its Delete checks the items' UnitId/OrderUnitId, which ItemTests set to 1: a sibling row first, as for units
            await api.Post("ItemConfiguration/Create", new { ICTypeId = type, Name = Api.Unique("Config"), HospitalId = 1 });
            string name = Api.Unique("Config");
            int id = (int)await api.Post("ItemConfiguration/Create", new { ICTypeId = type, Name = name, Description = "d", HospitalId = 1 });
            Assert.True((bool)await api.Post("ItemConfiguration/Update", new { Id = id, ICTypeId = other, Name = name + "b", Description = "d2", HospitalId = 1 }));

            var row = await api.Get("ItemConfiguration/Get?id=" + id);
            Assert.Equal(name + "b", (string)row["Name"]);
            Assert.Equal(other, (int)row["ICTypeId"]);
            row = (await api.Get("ItemConfiguration/List")).Single(r => (int)r["Id"] == id);
            // The list shows the type's name, so after the move it must be the last type's name.
            Assert.Equal((string)types.Last()["Type"], (string)row["Type"]);
            Assert.Equal("d2", (string)row["Description"]);
            await ActiveOffAndOn("ItemConfiguration", id);

            Assert.True((bool)await api.Delete("ItemConfiguration/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("ItemConfiguration/List"), r => (int)r["Id"] == id);
        }

        /// <summary>UnitConversionBL has no controller: its public calls, made directly.</summary>
        [Fact]
        public async Task UnitConversionCalls()
        {
            int from = (int)await api.Post("UnitMAS/Create", new { Name = Api.Unique("Strip"), HospitalId = 1, BranchId = 1 });
            int to = (int)await api.Post("UnitMAS/Create", new { Name = Api.Unique("Tab"), HospitalId = 1, BranchId = 1 });
            // The two unit posts above have started the host, so the business layer has its setup
            // when called directly.
            var bl = new UnitConversionBL();
            // its Active and Delete check the items' UnitId/OrderUnitId, which ItemTests set to 1: a sibling row first, as for units
            bl.Create(new CoreDomain.UnitConversionDTO { Fromunit = from, Tounit = from, ConversionFactor = 1, HospitalId = 1 });
            // CreateCustom answers the new id as a string.
            int id = int.Parse(bl.CreateCustom(new CoreDomain.UnitConversionDTO { Fromunit = from, Tounit = to, ConversionFactor = 10, description = "strip of 10", HospitalId = 1, IsActive = true }));
            // The same from and to units at the same hospital are answered "Already", whatever the
            // factor.
            Assert.Equal("Already", bl.CreateCustom(new CoreDomain.UnitConversionDTO { Fromunit = from, Tounit = to, ConversionFactor = 5, HospitalId = 1 }));
            // UpdateCustom answers the text "True" on success.
            Assert.Equal("True", bl.UpdateCustom(new CoreDomain.UnitConversionDTO { Id = id, Fromunit = from, Tounit = to, ConversionFactor = 15, description = "strip of 15", HospitalId = 1, IsActive = true }));

            var dto = bl.GetById(id);
            Assert.Equal(15m, dto.ConversionFactor);
            Assert.Equal("strip of 15", dto.description);
            // ListCustom's rows are read through JSON by their column names. UCID matches the id,
            // FUTID and TUTID the from and to units, and CFTT the factor.
            var row = JArray.FromObject(bl.ListCustom()).Single(r => (int)r["UCID"] == id);
            Assert.Equal(from, (int)row["FUTID"]);
            Assert.Equal(to, (int)row["TUTID"]);
            Assert.Equal(15m, (decimal)row["CFTT"]);
            // Active answers "True", and List then shows the row switched off.
            Assert.Equal("True", bl.Active(id, false));
            Assert.False(bl.List().Single(u => u.Id == id).IsActive);

            // The reverse pair, from to back into from, is not a duplicate, and the plain Create
            // answers an int id.
            int second = bl.Create(new CoreDomain.UnitConversionDTO { Fromunit = to, Tounit = from, ConversionFactor = 0.1m, HospitalId = 1 });
            Assert.True(bl.Update(new CoreDomain.UnitConversionDTO { Id = second, Fromunit = to, Tounit = from, ConversionFactor = 0.2m, HospitalId = 1, IsActive = true }));
            Assert.Equal(0.2m, bl.GetById(second).ConversionFactor);
            // DeleteCustom removes the row outright, so GetById then answers null.
            Assert.Equal("True", bl.DeleteCustom(second));
            Assert.Null(bl.GetById(second));
            // Assert.Throws needs exactly Exception, not a subclass, when the from unit is
            // missing.
            Assert.Throws<Exception>(() => bl.Create(new CoreDomain.UnitConversionDTO { Fromunit = 0, Tounit = to }));
        }

        [Fact]
        public async Task DuplicateNamesAreAnsweredAlready()
        {
            // Each master gets its own unique name for the duplicate checks.
            string type = Api.Unique("Type"), group = Api.Unique("Group"), sub = Api.Unique("Sub"), unit = Api.Unique("Unit"),
                pack = Api.Unique("Pack"), generic = Api.Unique("Generic"), config = Api.Unique("Config");
            int typeId = await NewProductType(type);
            int groupId = await NewGroup(group, typeId);
            // First is the row to create before the check. It is null where the helpers above
            // already made the row. Same repeats the name in upper case, so the check must ignore
            // case. The unit's Same uses branch 2 and is still a duplicate, because unit names are
            // checked per hospital.
            var cases = new (string Path, object First, object Same)[]
            {
                ("ProductTypeMAS", null, new { Name = type.ToUpper(), HospitalId = 1, BranchId = 1 }),
                ("GroupMAS", null, new { Name = group.ToUpper(), ParentId = typeId, HospitalId = 1, BranchId = 1 }),
                ("SubGroupMAS", new { Name = sub, GroupId = groupId, HospitalId = 1, BranchId = 1 }, new { Name = sub.ToUpper(), GroupId = groupId, HospitalId = 1, BranchId = 1 }),
                ("UnitMAS", new { Name = unit, HospitalId = 1, BranchId = 1 }, new { Name = unit.ToUpper(), HospitalId = 1, BranchId = 2 }),
                ("PackSizeMAS", new { Name = pack, HospitalId = 1, BranchId = 1 }, new { Name = pack.ToUpper(), HospitalId = 1, BranchId = 1 }),
                ("ItemGenericMAS", new { GenericName = generic, GenericCode = "A", Remarks = "r", HospitalId = 1, BranchId = 1 },
                                   new { GenericName = generic.ToUpper(), GenericCode = "B", Remarks = "r", HospitalId = 1, BranchId = 1 }),
                ("ItemConfiguration", new { ICTypeId = 1, Name = config, HospitalId = 1 }, new { ICTypeId = 1, Name = config.ToUpper(), HospitalId = 1 }),
            };
            foreach (var c in cases)
            {
                // No id is kept for rows the helpers made, so the rename check below is skipped
                // for them.
                int id = c.First == null ? 0 : (int)await api.Post(c.Path + "/Create", c.First);
                Assert.Equal("Already", (string)await api.Post(c.Path + "/Create", c.Same));
                if (id > 0)
                {
                    // renaming another row to the taken name is refused too
                    var other = JObject.FromObject(c.Same);
                    // Generics carry their name in GenericName, and the other masters carry it in
                    // Name.
                    string nameKey = other["GenericName"] != null ? "GenericName" : "Name";
                    other[nameKey] = Api.Unique("Other");
                    // The JObject is turned into a dictionary of plain values before posting, so
                    // JsonContent writes ordinary properties.
                    int otherId = (int)await api.Post(c.Path + "/Create", other.ToObject<Dictionary<string, object>>());
                    other["Id"] = otherId;
                    // Puts back the taken name in its upper-case form, then sends it as an update
                    // for the other row's id.
                    other[nameKey] = JObject.FromObject(c.Same)[nameKey];
                    Assert.Equal("Already", (string)await api.Post(c.Path + "/Update", other.ToObject<Dictionary<string, object>>()));
                }
            }
            // another hospital or branch may use the same name (units: the hospital only)
            Assert.NotEqual("Already", (string)await api.Post("PackSizeMAS/Create", new { Name = pack, HospitalId = 1, BranchId = 3 }));
            // A unit name taken at hospital 1 is free at hospital 2.
            Assert.NotEqual("Already", (string)await api.Post("UnitMAS/Create", new { Name = unit, HospitalId = 2, BranchId = 1 }));
        }

        [Fact]
        public async Task RequiredFieldMissingIsRefused()
        {
            // Each body lacks or blanks one required field: an empty or whitespace name, a parent
            // of 0, a pack size without a name, a generic without Remarks, or a configuration type
            // of 0.
            var cases = new (string Path, object Body)[]
            {
                ("ProductTypeMAS/Create", new { Name = "", HospitalId = 1, BranchId = 1 }),
                ("GroupMAS/Create", new { Name = Api.Unique("Group"), ParentId = 0, HospitalId = 1, BranchId = 1 }),
                ("SubGroupMAS/Create", new { Name = Api.Unique("Sub"), GroupId = 0, HospitalId = 1, BranchId = 1 }),
                ("UnitMAS/Update", new { Id = 1, Name = " ", HospitalId = 1 }),
                ("PackSizeMAS/Create", new { Code = "P", HospitalId = 1, BranchId = 1 }),
                ("ItemGenericMAS/Create", new { GenericName = Api.Unique("Generic"), GenericCode = "G", HospitalId = 1, BranchId = 1 }),
                ("ItemConfiguration/Create", new { ICTypeId = 0, Name = Api.Unique("Config"), HospitalId = 1 }),
            };
            foreach (var c in cases)
            {
                // Uses Send rather than Post, so the refusal is checked instead of failing the
                // test, and each assert's label names the path.
                var (result, error) = await api.Send(HttpMethod.Post, c.Path, c.Body);
                Assert.True(error != null, c.Path);
                Assert.False(result.HasValues, c.Path);
            }
        }

        [Fact]
        public async Task DeleteOrDeactivateIsRefusedWhileAChildUsesTheRow()
        {
            int type = await NewProductType(Api.Unique("Type"));
            int group = await NewGroup(Api.Unique("Group"), type);
            int sub = (int)await api.Post("SubGroupMAS/Create", new { Name = Api.Unique("Sub"), GroupId = group, IsActive = true, HospitalId = 1, BranchId = 1 });

            // Delete and Active answer the name of the master that still uses the row instead of
            // true, and they change nothing.
            Assert.Equal("Group Master", (string)await api.Delete("ProductTypeMAS/Delete?Id=" + type));
            Assert.Equal("Group Master", (string)await api.Put($"ProductTypeMAS/Active?Id={type}&Status=false"));
            Assert.Equal("Sub Group Master", (string)await api.Delete("GroupMAS/Delete?Id=" + group));
            Assert.Equal("Sub Group Master", (string)await api.Put($"GroupMAS/Active?Id={group}&Status=false"));
            // The refused delete left the group readable.
            Assert.Equal(group, (int)(await api.Get("GroupMAS/Get?id=" + group))["Id"]);

            // an item using the unit, pack size, generic, product type, group and sub group: none of them can go or be switched off
            int unit = (int)await api.Post("UnitMAS/Create", new { Name = Api.Unique("Unit"), HospitalId = 1, BranchId = 1 });
            int pack = (int)await api.Post("PackSizeMAS/Create", new { Name = Api.Unique("Pack"), Qty = 10, HospitalId = 1, BranchId = 1 });
            int generic = (int)await api.Post("ItemGenericMAS/Create", new { GenericName = Api.Unique("Generic"), GenericCode = "G", Remarks = "r", HospitalId = 1, BranchId = 1 });
            string itemName = Api.Unique("Item");
            int item = (int)await api.Post("ItemMAS/Create", new { Code = itemName, Name = itemName, ItemTypeId = type, ItemGroupId = group, SubGroupId = sub, UnitId = unit,
                OrderUnitId = unit, PackSizeId = pack, GenericId = generic, MRP = 10, HospitalId = 1, BranchId = 1, IsActive = true });
            // Each master the item points at is written as controller and query. The product type
            // and the group also have children here, yet every one of them answers "Item Master"
            // while the item exists.
            foreach (string path in new[] { "UnitMAS?Id=" + unit, "PackSizeMAS?Id=" + pack, "ItemGenericMAS?Id=" + generic, "SubGroupMAS?Id=" + sub, "GroupMAS?Id=" + group, "ProductTypeMAS?Id=" + type })
            {
                string ctrl = path.Split('?')[0], query = path.Split('?')[1];
                Assert.Equal("Item Master", (string)await api.Delete($"{ctrl}/Delete?{query}"));
                Assert.Equal("Item Master", (string)await api.Put($"{ctrl}/Active?{query}&Status=false"));
            }
            Assert.Equal(1, (int)(await api.Get("ItemGenericMAS/List")).Single(r => (int)r["Id"] == generic)["TotalnoofItemMAS"]);
            // Deleting the item frees the unit, pack size, generic and classification rows.
            Assert.True((bool)await api.Delete("ItemMAS/Delete?Id=" + item));

            // once the children are gone, the parents go
            Assert.True((bool)await api.Delete("SubGroupMAS/Delete?Id=" + sub));
            // Children must go before parents: the group can go only once its sub group is gone,
            // and the type only once its group is.
            Assert.True((bool)await api.Delete("GroupMAS/Delete?Id=" + group));
            Assert.True((bool)await api.Delete("ProductTypeMAS/Delete?Id=" + type));
        }
    }
}
