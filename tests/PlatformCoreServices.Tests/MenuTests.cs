/*
 * Runs create, update, get, list, active and delete round trips for menus and sub menus, and
 * checks the tree that Menu/GetMenuSubMenuList builds for a role. Each tree test first calls
 * Common/OrganizationConfigList and picks a random Type, so the tree it reads holds only its own
 * menu. When sub menu columns are written straight to the database, the Active endpoints are
 * called afterwards to reload the cached lists the tree is read from. Role 2 sees sub menus with
 * EntityId 2 with the Read operation, while one with EntityId 1 is left out, and role 3 sees none.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Menus and sub menus (their BLs read AppCache's lists) and the menu tree a role may read.</summary>
    [Collection("api")]
    public class MenuTests
    {
        private readonly Api api;
        public MenuTests(Api api) { this.api = api; }

        [Fact]
        public async Task MenuCreateUpdateGetListActiveDelete()
        {
            string name = Api.Unique("Menu");
            // The shared helper is given the key name "ID", a create body and a builder that turns
            // the new id into the update body; it returns that id.
            int id = await AdminTests.CreateUpdateGetList(api, "Menu", "ID", new { Name = name, EntityId = 1, PageId = 1, Blank = "_self", FixedHref = "/a", StateRef = "a", IsActive = true, OrganizationId = 1, Priority = 1, Type = 1 },
                id => new { ID = id, Name = name + "-b", EntityId = 2, PageId = 3, Blank = "_blank", FixedHref = "/b", StateRef = "b", IsActive = true, OrganizationId = 1, Priority = 2, Type = 2 });
            // Menu's route is Avtive while SubMenu's is Active; Status true then sets the row back
            // before the delete step.
            Assert.True((bool)await api.Put($"Menu/Avtive?Id={id}&Status=false"));
            Assert.False((bool)(await api.Get("Menu/Get?id=" + id))["IsActive"]);
            Assert.True((bool)await api.Put($"Menu/Avtive?Id={id}&Status=true"));
            await AdminTests.DeletedIsInactive(api, "Menu", id);
        }

        [Fact]
        public async Task SubMenuCreateUpdateGetListActiveDelete()
        {
            string name = Api.Unique("SubMenu");
            int id = await AdminTests.CreateUpdateGetList(api, "SubMenu", "ID", new { Name = name, PageId = 1, MenuId = 1, Blank = "_self", FixedHref = "/a", StateRef = "a", IsActive = true, Priority = 1, OrganizationId = 1 },
                id => new { ID = id, Name = name + "-b", PageId = 2, MenuId = 2, Blank = "_blank", FixedHref = "/b", StateRef = "b", IsActive = true, Priority = 3, OrganizationId = 1 });
            Assert.True((bool)await api.Put($"SubMenu/Active?Id={id}&Status=false"));
            Assert.False((bool)(await api.Get("SubMenu/Get?id=" + id))["IsActive"]);
            Assert.True((bool)await api.Put($"SubMenu/Active?Id={id}&Status=true"));
            await AdminTests.DeletedIsInactive(api, "SubMenu", id);
        }

        [Fact]
        public async Task MenuTreeOfARole()
        {
            await api.Get("Common/OrganizationConfigList");
            // Types start at 1000, and a random one makes the Type filter match only this test's
            // menu.
            int type = Random.Shared.Next(1000, int.MaxValue);
            int menu = (int)await api.Post("Menu/Create", new { Name = Api.Unique("Menu"), EntityId = 2, PageId = 1, IsActive = true, OrganizationId = 1, Type = type });
            int readable = (int)await api.Post("SubMenu/Create", new { Name = "Stock in", MenuId = menu, FixedHref = "/stockin", IsActive = true, OrganizationId = 1 });
            int hidden = (int)await api.Post("SubMenu/Create", new { Name = "Tax", MenuId = menu, FixedHref = "/tax", IsActive = true, OrganizationId = 1 });
            // Only readable gets EntityId 2 and an image; hidden gets EntityId 1 and must stay out
            // of role 2's tree.
            AdminTests.Sql($"UPDATE SubMenu SET EntityId = 2, Image = 'in.png' WHERE ID = {readable}; UPDATE SubMenu SET EntityId = 1 WHERE ID = {hidden};");
            // Active reloads the cached lists that the tree is read from
            await api.Put($"Menu/Avtive?Id={menu}&Status=true");
            // Calling Active on the sub menu too reloads its cached list, so the SQL changes reach
            // the tree.
            await api.Put($"SubMenu/Active?Id={readable}&Status=true");

            // The tree answers in short keys: mlid and mlName for the menu, smlid, smlName and img
            // for the sub menu.
            JToken item = Assert.Single(await api.Get($"Menu/GetMenuSubMenuList?Type={type}&RoleId=2&OrganizationId=1"));
            Assert.Equal(menu, (int)item["mlid"]);
            Assert.Equal(readable, (int)item["smlid"]);
            Assert.Equal("Stock in", (string)item["smlName"]);
            Assert.Equal("in.png", (string)item["img"]);
            Assert.Equal("Read", (string)item["operationName"]);
            // Role 3 has no right on either sub menu, so the tree comes back empty.
            Assert.Empty(await api.Get($"Menu/GetMenuSubMenuList?Type={type}&RoleId=3&OrganizationId=1"));
        }

        [Fact]
        public async Task MenuTreeFollowsRenamesAndDeletes()
        {
            await api.Get("Common/OrganizationConfigList");
            int type = Random.Shared.Next(1000, int.MaxValue);
            string name = Api.Unique("Menu");
            int menu = (int)await api.Post("Menu/Create", new { Name = name, EntityId = 2, PageId = 1, IsActive = true, OrganizationId = 1, Type = type });
            // EntityId 2 is set at create, so no SQL or Active call is needed; the updates on the
            // next lines alone must reach the tree.
            int sub = (int)await api.Post("SubMenu/Create", new { Name = "Stock in", MenuId = menu, EntityId = 2, FixedHref = "/stockin", IsActive = true, OrganizationId = 1 });
            Assert.True((bool)await api.Post("Menu/Update", new { ID = menu, Name = name + "-b", EntityId = 2, PageId = 1, IsActive = true, OrganizationId = 1, Type = type }));
            Assert.True((bool)await api.Post("SubMenu/Update", new { ID = sub, Name = "Stock out", MenuId = menu, EntityId = 2, FixedHref = "/stockout", IsActive = true, OrganizationId = 1 }));

            JToken item = Assert.Single(await api.Get($"Menu/GetMenuSubMenuList?Type={type}&RoleId=2&OrganizationId=1"));
            Assert.Equal(name + "-b", (string)item["mlName"]);
            Assert.Equal("Stock out", (string)item["smlName"]);
            // Deleting the only sub menu empties the tree even though the menu itself remains.
            Assert.True((bool)await api.Delete("SubMenu/Delete?Id=" + sub));
            Assert.Empty(await api.Get($"Menu/GetMenuSubMenuList?Type={type}&RoleId=2&OrganizationId=1"));
            // The sub menu is made active again before the menu is deleted, so the last empty tree
            // is down to the menu's delete.
            Assert.True((bool)await api.Put($"SubMenu/Active?Id={sub}&Status=true"));
            Assert.True((bool)await api.Delete("Menu/Delete?Id=" + menu));
            Assert.Empty(await api.Get($"Menu/GetMenuSubMenuList?Type={type}&RoleId=2&OrganizationId=1"));
        }

        [Fact]
        public async Task SubMenuKeepsItsEntityImageContentAndStoreRights()
        {
            await api.Get("Common/OrganizationConfigList");
            int type = Random.Shared.Next(1000, int.MaxValue);
            int menu = (int)await api.Post("Menu/Create", new { Name = Api.Unique("Menu"), EntityId = 2, PageId = 1, IsActive = true, OrganizationId = 1, Type = type });
            // Created with EntityId 1, the sub menu only reaches role 2's tree after the update
            // sets 2.
            int id = (int)await api.Post("SubMenu/Create", new { Name = "Stock out", MenuId = menu, EntityId = 1, Image = "a.png", Content = "a", StoreRights = "1", IsActive = true, OrganizationId = 1 });
            JToken listed = Assert.Single(await api.Get("SubMenu/List"), r => (int)r["ID"] == id);
            Assert.Equal((1, "a.png", "a", "1"), ((int)listed["EntityId"], (string)listed["Image"], (string)listed["Content"], (string)listed["StoreRights"]));

            Assert.True((bool)await api.Post("SubMenu/Update", new { ID = id, Name = "Stock out", MenuId = menu, EntityId = 2, Image = "out.png", Content = "issues", StoreRights = "3,4", IsActive = true, OrganizationId = 1 }));
            JToken got = await api.Get("SubMenu/Get?id=" + id);
            Assert.Equal((2, "out.png", "issues", "3,4"), ((int)got["EntityId"], (string)got["Image"], (string)got["Content"], (string)got["StoreRights"]));
            JToken item = Assert.Single(await api.Get($"Menu/GetMenuSubMenuList?Type={type}&RoleId=2&OrganizationId=1"));
            // The tree carries the updated entity, image, content and store rights under
            // lower-camel keys.
            Assert.Equal((id, 2, "out.png", "issues", "3,4"), ((int)item["smlid"], (int)item["entityId"], (string)item["img"], (string)item["content"], (string)item["storeRights"]));
        }

        [Theory]
        [InlineData("Menu")]
        [InlineData("SubMenu")]
        public async Task CreateWithoutRequiredFieldsIsRefused(string ctrl)
        {
            // The body has only FixedHref and no Name; both controllers must answer with an error
            // and an empty result.
            var (result, error) = await api.Send(HttpMethod.Post, ctrl + "/Create", new { FixedHref = "/nameless" });
            Assert.NotNull(error);
            Assert.False(result.HasValues);
        }
    }
}
