/*
 * Tests the store hierarchy through the HTTP API: store, room, rack, row and box, with their store
 * types, store mappings and categories, and the Redis cache the API keeps for these lists. Most of
 * these masters answer a create with the new id as a string, and answer update, active and delete
 * with "True". They answer "Already" for a taken name, and a refused delete or switch-off gives
 * the name of whatever still uses the row. NewLocations builds one chain of all five levels for
 * tests that need a full path. Names come from Api.Unique, so duplicate checks meet only the names
 * a test means to clash.
 */
using CoreDomain;
using GarvenorOnePlatform;
using Newtonsoft.Json.Linq;
using PlatformBaseLibrary;
using StackExchange.Redis;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Store types, stores, their rooms, racks, rows and boxes, store mappings, store categories and the location look-ups.</summary>
    [Collection("api")]
    public class StoreTests
    {
        private readonly Api api;
        public StoreTests(Api api) { this.api = api; }

        /// <summary>
        /// A window from 2000 to 2100 keeps the paged Custom look-ups from dropping rows by date,
        /// so paging alone decides what they return.
        /// </summary>
        private const string Dates = "&startDate=2000-01-01&endDate=2100-01-01";

        /// <summary>
        /// Posts a create and parses the string answer as the new id. An answer such as Already
        /// would make int.Parse throw and fail the test there.
        /// </summary>
        private async Task<int> NewId(string path, object body) => int.Parse((string)await api.Post(path, body));
        /// <summary>
        /// Type 1 is the default and is listed by the name Main Store, as the store list check
        /// below expects.
        /// </summary>
        private Task<int> NewStore(string name, int type = 1) =>
            NewId("StoreMAS/Create", new { Name = name, StoreTypeId = type, Code = name, IsActive = true, HospitalId = 1, BranchId = 1 });
        /// <summary>
        /// One anonymous body serves all five levels: Name is read for room, rack and row, and
        /// BoxName for box. Parent ids default to 0 where a level has no parent of that kind.
        /// </summary>
        private static object Place(string name, int store, int room = 0, int rack = 0, int row = 0) =>
            new { Name = name, BoxName = name, StoreId = store, RoomId = room, RackId = rack, RowId = row, IsActive = true, HospitalId = 1, BranchId = 1, CreatedAt = DateTime.Now };

        /// <summary>A store with a room, a rack in the room, a row in the rack and a box in the row.</summary>
        private async Task<(int Store, int Room, int Rack, int Row, int Box)> NewLocations(int type = 1)
        {
            // Each level is created under the ids of every level above it. A delete from the top
            // is refused until the chain is emptied from the bottom.
            int store = await NewStore(Api.Unique("Store"), type);
            int room = await NewId("RoomMAS/Create", Place(Api.Unique("Room"), store));
            int rack = await NewId("RackMAS/Create", Place(Api.Unique("Rack"), store, room));
            int row = await NewId("RowMAS/Create", Place(Api.Unique("Row"), store, room, rack));
            int box = await NewId("BoxMAS/Create", Place(Api.Unique("Box"), store, room, rack, row));
            return (store, room, rack, row, box);
        }

        [Fact]
        public async Task StoreTypeCreateUpdateGetListDelete()
        {
            string name = Api.Unique("StoreType");
            // Unlike the store masters, StoreTypeMAS/Create answers with a number, not a string.
            int id = (int)await api.Post("StoreTypeMAS/Create", new { StoreTypeName = name, IsActive = true });
            // the cached store types follow the write: a store of the new type is listed with it
            int store = await NewStore(Api.Unique("Store"), id);
            Assert.Equal(name, (string)(await api.Get("StoreMAS/List")).Single(r => (int)r["Id"] == store)["StoreTypeName"]);
            // The update renames the type and switches it off in one call, and Get reads back both
            // changes.
            Assert.True((bool)await api.Post("StoreTypeMAS/Update", new { Id = id, StoreTypeName = name + "-b", IsActive = false }));
            var row = await api.Get("StoreTypeMAS/Get?id=" + id);
            Assert.Equal(name + "-b", (string)row["StoreTypeName"]);
            Assert.False((bool)row["IsActive"]);
            Assert.Contains(await api.Get("StoreTypeMAS/List"), r => (int)r["Id"] == id && (string)r["StoreTypeName"] == name + "-b");
            Assert.True((bool)await api.Delete("StoreTypeMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("StoreTypeMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task StoreCreateUpdateListGetDetailsActiveDelete()
        {
            string name = Api.Unique("Main");
            int main = await NewStore(name);
            int dep = await NewStore(Api.Unique("Dep"), 2);
            // Mapping dep under main gives main one dependent store, which reads back below as
            // DepStores 1 and as DepStoreId.
            await api.Post("StoreMappingMAP/Create", new { StoreId = main, StoreMappingId = dep, IsActive = true });
            Assert.Equal("True", (string)await api.Post("StoreMAS/Update",
                new { Id = main, Name = name + "-b", StoreTypeId = 1, Code = "MB", IsActive = true, HospitalId = 1, BranchId = 1, TransactionBilling = true, Remarks = "first floor" }));

            var listed = (await api.Get("StoreMAS/List")).Single(r => (int)r["Id"] == main);
            Assert.Equal(name + "-b", (string)listed["Name"]);
            // Type 1 lists as Main Store, and TransactionBilling true lists as YES.
            Assert.Equal("Main Store", (string)listed["StoreTypeName"]);
            Assert.Equal("YES", (string)listed["TransactionBilling"]);
            Assert.Equal(1, (int)listed["DepStores"]);

            var got = (await api.Get("StoreMAS/Get?id=" + main)).Single();
            Assert.Equal("MB", (string)got["Code"]);
            // Get returns a one-element array whose DepStoreId holds the dependent ids as strings.
            // From the dependent's side, the same mapping shows as MainStoreId.
            Assert.Equal(new[] { dep.ToString() }, got["DepStoreId"].Select(d => (string)d));
            Assert.Equal(new[] { main.ToString() }, (await api.Get("StoreMAS/Get?id=" + dep)).Single()["MainStoreId"].Select(d => (string)d));

            // GetStoreDetailsById answers with an object, not an array. The store sits under
            // mainStore with its dependent ids as text in DepStoreId, and the dependents sit under
            // DepStores1.
            var details = await api.Get("StoreMAS/GetStoreDetailsById?StoreId=" + main);
            Assert.Equal("first floor", (string)details["mainStore"]["Remarks"]);
            Assert.Equal(dep.ToString(), (string)details["mainStore"]["DepStoreId"]);
            Assert.Single(details["DepStores1"].Children());

            // The dependent is switched off and then deleted while it is still mapped under main,
            // and the test expects both calls to succeed.
            Assert.Equal("True", (string)await api.Put($"StoreMAS/Active?Id={dep}&Status=false"));
            Assert.False((bool)(await api.Get("StoreMAS/List")).Single(r => (int)r["Id"] == dep)["IsActive"]);
            Assert.Equal("True", (string)await api.Delete("StoreMAS/Delete?Id=" + dep));
            Assert.DoesNotContain(await api.Get("StoreMAS/List"), r => (int)r["Id"] == dep);
        }

        [Fact]
        public async Task StoreListsOfBranchesUsersAndHospitals()
        {
            await api.Get("Common/OrganizationConfigList");
            // Requested after OrganizationConfigList; organisation 1 is expected to include a
            // branch named Main.
            Assert.Contains(await api.Get("StoreMAS/LoadBranch?OrganizationId=1"), b => (string)b["BranchName"] == "Main");
            // the Authorize stand-in maps user 1 to store 1 only
            Assert.All(await api.Get("StoreMAS/ListByUserId?UserId=1&OrganizationId=1"), s => Assert.Equal(1, (int)s["Id"]));
            int store = await NewStore(Api.Unique("Hosp"));
            // A store created with HospitalId 1 is expected in the list for HOSP1.
            Assert.Contains(await api.Get("StoreMAS/ListByHMSUserId?Hospitalid=HOSP1"), s => (int)s["Id"] == store);
        }

        [Fact]
        public async Task RoomCreateUpdateGetListActiveDelete()
        {
            string storeName = Api.Unique("Store");
            int store = await NewStore(storeName);
            string name = Api.Unique("Room");
            int room = await NewId("RoomMAS/Create", Place(name, store));
            // The update moves the room to branch 2, which Get reflects. List adds the store's
            // name as StoreName.
            Assert.Equal("True", (string)await api.Post("RoomMAS/Update", new { Id = room, Name = name + "-b", StoreId = store, IsActive = true, HospitalId = 1, BranchId = 2 }));
            var got = await api.Get("RoomMAS/Get?id=" + room);
            Assert.Equal(name + "-b", (string)got["Name"]);
            Assert.Equal(2, (int)got["BranchId"]);
            var listed = (await api.Get("RoomMAS/List")).Single(r => (int)r["Id"] == room);
            Assert.Equal(name + "-b", (string)listed["Name"]);
            Assert.Equal(storeName, (string)listed["StoreName"]);
            Assert.Equal("True", (string)await api.Put($"RoomMAS/Active?Id={room}&Status=false"));
            Assert.False((bool)(await api.Get("RoomMAS/Get?id=" + room))["IsActive"]);
            Assert.Equal("True", (string)await api.Delete("RoomMAS/Delete?Id=" + room));
            Assert.DoesNotContain(await api.Get("RoomMAS/List"), r => (int)r["Id"] == room);
        }

        [Fact]
        public async Task RackCreateUpdateGetListActiveDelete()
        {
            string storeName = Api.Unique("Store");
            int store = await NewStore(storeName);
            int room = await NewId("RoomMAS/Create", Place(Api.Unique("Room"), store));
            string name = Api.Unique("Rack");
            int rack = await NewId("RackMAS/Create", Place(name, store, room));
            Assert.Equal("True", (string)await api.Post("RackMAS/Update", new { Id = rack, Name = name + "-b", StoreId = store, RoomId = room, IsActive = true, HospitalId = 1, BranchId = 1 }));
            Assert.Equal(room, (int)(await api.Get("RackMAS/Get?id=" + rack))["RoomId"]);
            var listed = (await api.Get("RackMAS/List")).Single(r => (int)r["Id"] == rack);
            Assert.Equal(name + "-b", (string)listed["Name"]);
            // The rack list carries the store name under StorName, while the room list uses
            // StoreName.
            Assert.Equal(storeName, (string)listed["StorName"]);
            Assert.Equal("True", (string)await api.Put($"RackMAS/Active?Id={rack}&Status=false"));
            Assert.False((bool)(await api.Get("RackMAS/Get?id=" + rack))["IsActive"]);
            Assert.Equal("True", (string)await api.Delete("RackMAS/Delete?Id=" + rack));
            Assert.DoesNotContain(await api.Get("RackMAS/List"), r => (int)r["Id"] == rack);
        }

        [Fact]
        public async Task RowCreateUpdateGetListDelete()
        {
            int store = await NewStore(Api.Unique("Store"));
            int room = await NewId("RoomMAS/Create", Place(Api.Unique("Room"), store));
            string rackName = Api.Unique("Rack");
            int rack = await NewId("RackMAS/Create", Place(rackName, store, room));
            string name = Api.Unique("Row");
            int row = await NewId("RowMAS/Create", Place(name, store, room, rack));
            Assert.Equal("True", (string)await api.Post("RowMAS/Update", new { Id = row, Name = name + "-b", StoreId = store, RoomId = room, RackId = rack, IsActive = true, HospitalId = 1, BranchId = 1 }));
            Assert.Equal(name + "-b", (string)(await api.Get("RowMAS/Get?id=" + row))["Name"]);
            // The row list adds its rack's name as RackName.
            Assert.Equal(rackName, (string)(await api.Get("RowMAS/List")).Single(r => (int)r["Id"] == row)["RackName"]);
            Assert.Equal("True", (string)await api.Delete("RowMAS/Delete?Id=" + row));
            Assert.DoesNotContain(await api.Get("RowMAS/List"), r => (int)r["Id"] == row);
        }

        [Fact]
        public async Task BoxCreateUpdateGetListActiveDelete()
        {
            var at = await NewLocations();
            string name = Api.Unique("Box");
            int box = await NewId("BoxMAS/Create", Place(name, at.Store, at.Room, at.Rack, at.Row));
            Assert.Equal("True", (string)await api.Post("BoxMAS/Update",
                new { Id = box, BoxName = name + "-b", StoreId = at.Store, RoomId = at.Room, RackId = at.Rack, RowId = at.Row, IsActive = true, HospitalId = 1, BranchId = 1 }));
            Assert.Equal(name + "-b", (string)(await api.Get("BoxMAS/Get?id=" + box))["BoxName"]);
            // Only checks that RowName is filled, since the parent row's name was made inside
            // NewLocations.
            Assert.NotEmpty((string)(await api.Get("BoxMAS/List")).Single(r => (int)r["Id"] == box)["RowName"]);
            Assert.Equal("True", (string)await api.Put($"BoxMAS/Active?Id={box}&Status=false"));
            Assert.False((bool)(await api.Get("BoxMAS/Get?id=" + box))["IsActive"]);
            Assert.Equal("True", (string)await api.Delete("BoxMAS/Delete?Id=" + box));
            Assert.DoesNotContain(await api.Get("BoxMAS/List"), r => (int)r["Id"] == box);
        }

        [Fact]
        public async Task StoreMappingCreateUpdateGetListDelete()
        {
            int main = await NewStore(Api.Unique("Main"));
            int dep = await NewStore(Api.Unique("Dep"), 2);
            int other = await NewStore(Api.Unique("Dep"), 2);
            int id = (int)await api.Post("StoreMappingMAP/Create", new { StoreId = main, StoreMappingId = dep, IsActive = true });
            // The update repoints the mapping at other and sets DepartmentId 4, and Get reads back
            // both.
            Assert.True((bool)await api.Post("StoreMappingMAP/Update", new { Id = id, StoreId = main, StoreMappingId = other, DepartmentId = 4, IsActive = true }));
            var got = await api.Get("StoreMappingMAP/Get?id=" + id);
            Assert.Equal(other, (int)got["StoreMappingId"]);
            Assert.Equal(4, (int)got["DepartmentId"]);
            Assert.Contains(await api.Get("StoreMappingMAP/List"), m => (int)m["Id"] == id && (int)m["StoreId"] == main);
            Assert.True((bool)await api.Delete("StoreMappingMAP/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("StoreMappingMAP/List"), m => (int)m["Id"] == id);
            // the cached mappings follow the delete: the main store has no store under it and may go
            Assert.Empty(await api.Get("Custom/GetStoreByStoreId?id=" + main));
            // With no dependent left under it, deleting main answers True rather than Another
            // Store.
            Assert.Equal("True", (string)await api.Delete("StoreMAS/Delete?Id=" + main));
        }

        [Fact]
        public async Task StoreCategoryCreateUpdateGetListDelete()
        {
            string storeName = Api.Unique("Store");
            int store = await NewStore(storeName);
            string category = Api.Unique("Category");
            // Two product types serve as categories. The mapping starts on other and the update
            // moves it to productType, so the category name read back is category itself.
            int productType = await NewId("ProductTypeMAS/Create", new { Name = category, Code = category, Prefix = "P", StartValue = 1, IsActive = true, HospitalId = 1, BranchId = 1 });
            int other = await NewId("ProductTypeMAS/Create", new { Name = category + "-b", Code = category + "-b", Prefix = "Q", StartValue = 1, IsActive = true, HospitalId = 1, BranchId = 1 });
            int id = await NewId("StoreCategoryMapping/Create", new { StoreId = store, ItemCategoryId = other, IsActive = true });
            Assert.Equal("True", (string)await api.Post("StoreCategoryMapping/Update", new { Id = id, StoreId = store, ItemCategoryId = productType, IsActive = true }));
            Assert.Equal(productType, (int)(await api.Get("StoreCategoryMapping/Get?id=" + id))["ItemCategoryId"]);
            Assert.Contains(await api.Get("StoreCategoryMapping/List"), c => (int)c["Id"] == id && (int)c["StoreId"] == store);
            var perStore = (await api.Get("StoreCategoryMapping/ListCustom")).Single(c => (int)c["StoreId"] == store);
            Assert.Equal(storeName, (string)perStore["StoreName"]);
            // NoOfGroup counts the categories mapped to the store, which is one here.
            Assert.Equal(1, (int)perStore["NoOfGroup"]);
            Assert.Equal(category, (string)(await api.Get("StoreCategoryMapping/GetCategoryByStoreId?StoreId=" + store)).Single()["ItemCategoryName"]);
            Assert.True((bool)await api.Delete("StoreCategoryMapping/Delete?Id=" + id));
            // Deleting the only mapping leaves the store with no categories.
            Assert.Empty(await api.Get("StoreCategoryMapping/GetCategoryByStoreId?StoreId=" + store));
        }

        [Fact]
        public async Task LocationLookUps()
        {
            var at = await NewLocations();
            // A second room in the same store gives the room look-ups two rows. The unpaged one
            // lists them in creation order, and page 2 of size 1 returns only secondRoom.
            int secondRoom = await NewId("RoomMAS/Create", Place(Api.Unique("Room"), at.Store));
            int dep = await NewStore(Api.Unique("Dep"), 2);
            await api.Post("StoreMappingMAP/Create", new { StoreId = at.Store, StoreMappingId = dep, IsActive = true });

            Assert.Equal(new[] { at.Rack }, (await api.Get("Custom/GetRackByStoreId?id=" + at.Store)).Select(r => (int)r["Id"]));
            Assert.Equal(new[] { at.Room, secondRoom }, (await api.Get("Custom/RoomMASListByStoreId?Id=" + at.Store)).Select(r => (int)r["Id"]));
            Assert.Equal(new[] { secondRoom }, (await api.Get($"Custom/ListRoomMASByStoreMASId?Id={at.Store}{Dates}&pageNum=2&pageSize=1")).Select(r => (int)r["Id"]));
            Assert.Equal(new[] { at.Row }, (await api.Get($"Custom/ListRowMASByRoomMASId?Id={at.Room}{Dates}&pageNum=1&pageSize=10")).Select(r => (int)r["Id"]));
            Assert.Equal(new[] { at.Row }, (await api.Get("Custom/RowMASListByRoomId?Id=" + at.Room)).Select(r => (int)r["Id"]));
            // GetStoreByStoreId lists the stores mapped under the given one, each under
            // DepStoreId.
            Assert.Equal(new[] { dep }, (await api.Get("Custom/GetStoreByStoreId?id=" + at.Store)).Select(s => (int)s["DepStoreId"]));
            Assert.Equal(new[] { at.Rack }, (await api.Get("Custom/GetRackByRoomId?id=" + at.Room)).Select(r => (int)r["Id"]));
            Assert.Equal(new[] { at.Row }, (await api.Get("Custom/GetRowByRackId?id=" + at.Rack)).Select(r => (int)r["Id"]));
            Assert.Equal(new[] { at.Box }, (await api.Get("Custom/GetBoxByRowId?id=" + at.Row)).Select(b => (int)b["Id"]));
        }

        [Fact]
        public async Task DuplicateNamesAreAnsweredAlready()
        {
            var at = await NewLocations();
            string store = Api.Unique("Store"), room = Api.Unique("Room"), rack = Api.Unique("Rack"), row = Api.Unique("Row"), box = Api.Unique("Box");
            await NewStore(store);
            int roomId = await NewId("RoomMAS/Create", Place(room, at.Store));
            await NewId("RackMAS/Create", Place(rack, at.Store, at.Room));
            await NewId("RowMAS/Create", Place(row, at.Store, at.Room, at.Rack));
            await NewId("BoxMAS/Create", Place(box, at.Store, at.Room, at.Rack, at.Row));

            // The upper-cased store and room names are refused, so these two name checks ignore
            // case.
            Assert.Equal("Already", (string)await api.Post("StoreMAS/Create", new { Name = store.ToUpper(), StoreTypeId = 1, HospitalId = 1, BranchId = 1 }));
            Assert.Equal("Already", (string)await api.Post("RoomMAS/Create", Place(room.ToUpper(), at.Store)));
            // Rack, row and box repeat their exact names under the same parents.
            Assert.Equal("Already", (string)await api.Post("RackMAS/Create", Place(rack, at.Store, at.Room)));
            Assert.Equal("Already", (string)await api.Post("RowMAS/Create", Place(row, at.Store, at.Room, at.Rack)));
            Assert.Equal("Already", (string)await api.Post("BoxMAS/Create", Place(box, at.Store, at.Room, at.Rack, at.Row)));
            // renaming another room to a taken name, too
            int other = await NewId("RoomMAS/Create", Place(Api.Unique("Room"), at.Store));
            Assert.Equal("Already", (string)await api.Post("RoomMAS/Update", new { Id = other, Name = room, StoreId = at.Store, IsActive = true, HospitalId = 1, BranchId = 1 }));
            // the same name in another store is free
            int store2 = await NewStore(Api.Unique("Store"));
            // The same room name in store2 gets a new id larger than roomId, rather than Already.
            Assert.True(int.Parse((string)await api.Post("RoomMAS/Create", Place(room, store2))) > roomId);
        }

        [Fact]
        public async Task DeleteIsRefusedWhileALocationUsesTheRow()
        {
            // A delete refused for children answers with the child level's name: Room for a store,
            // Rack for a room, Row for a rack and Box for a row.
            var at = await NewLocations(type: 3);
            Assert.Equal("Room", (string)await api.Delete("StoreMAS/Delete?Id=" + at.Store));
            Assert.Equal("Rack", (string)await api.Delete("RoomMAS/Delete?Id=" + at.Room));
            Assert.Equal("Row", (string)await api.Delete("RackMAS/Delete?Id=" + at.Rack));
            Assert.Equal("Box", (string)await api.Delete("RowMAS/Delete?Id=" + at.Row));
            int main = await NewStore(Api.Unique("Main"));
            await api.Post("StoreMappingMAP/Create", new { StoreId = main, StoreMappingId = at.Store, IsActive = true });
            // A store with another store mapped under it answers Another Store. The refused
            // deletes above leave the room in place.
            Assert.Equal("Another Store", (string)await api.Delete("StoreMAS/Delete?Id=" + main));
            Assert.NotNull(await api.Get("RoomMAS/Get?id=" + at.Room));
            // an item kept in a room, or in a store, holds it too
            int itemStore = await NewStore(Api.Unique("Store"), 3), roomStore = await NewStore(Api.Unique("Store"), 3);
            int itemRoom = await NewId("RoomMAS/Create", Place(Api.Unique("Room"), roomStore));
            // One mapping puts an item in a room of roomStore, and the other puts an item straight
            // in itemStore with room 0. Each holder then refuses its delete with Item.
            foreach (var (store, room) in new[] { (roomStore, itemRoom), (itemStore, 0) })
                await api.Post("ItemStoreMappingMAP/Create", new { StoreId = store, ItemId = Random.Shared.Next(100000, int.MaxValue), RoomId = room, IsActive = true, HospitalId = 1, BranchId = 1 });
            Assert.Equal("Item", (string)await api.Delete("RoomMAS/Delete?Id=" + itemRoom));
            Assert.Equal("Item", (string)await api.Delete("StoreMAS/Delete?Id=" + itemStore));

            // emptied from the bottom up, each one goes
            Assert.Equal("True", (string)await api.Delete("BoxMAS/Delete?Id=" + at.Box));
            Assert.Equal("True", (string)await api.Delete("RowMAS/Delete?Id=" + at.Row));
            Assert.Equal("True", (string)await api.Delete("RackMAS/Delete?Id=" + at.Rack));
            Assert.Equal("True", (string)await api.Delete("RoomMAS/Delete?Id=" + at.Room));
            // at.Store is still mapped as a dependent of main, yet its delete is expected to
            // succeed; only a store with dependents under it is refused.
            Assert.Equal("True", (string)await api.Delete("StoreMAS/Delete?Id=" + at.Store));
        }

        [Fact]
        public async Task ActiveSwitchesARowOffAndOn()
        {
            var at = await NewLocations();
            // Switching a row off while an active box sits in it is refused with Box, and the row
            // stays active.
            Assert.Equal("Box", (string)await api.Put($"RowMAS/Active?Id={at.Row}&Status=false"));
            Assert.True((bool)(await api.Get("RowMAS/Get?id=" + at.Row))["IsActive"]);
            // Switching the box off, without deleting it, is enough to free the row.
            await api.Put($"BoxMAS/Active?Id={at.Box}&Status=false");

            Assert.Equal("True", (string)await api.Put($"RowMAS/Active?Id={at.Row}&Status=false"));
            Assert.False((bool)(await api.Get("RowMAS/Get?id=" + at.Row))["IsActive"]);
            Assert.False((bool)(await api.Get("RowMAS/List")).Single(r => (int)r["Id"] == at.Row)["IsActive"]);
            // The room's row look-up leaves out a row that is switched off and lists it again once
            // it is switched back on.
            Assert.Empty(await api.Get("Custom/RowMASListByRoomId?Id=" + at.Room));

            Assert.Equal("True", (string)await api.Put($"RowMAS/Active?Id={at.Row}&Status=true"));
            Assert.True((bool)(await api.Get("RowMAS/Get?id=" + at.Row))["IsActive"]);
            Assert.Single(await api.Get("Custom/RowMASListByRoomId?Id=" + at.Room));
        }

        [Fact]
        public void TheCachedListsLiveAsLongAsTheProgramWhileTheOrganisationListsExpire()
        {
            // Reads Redis directly. The Room key has no expiry, so KeyTimeToLive gives null, while
            // the organisation config key has one set.
            IDatabase redis = ConnectionMultiplexer.Connect(DataFactory.GetCacheConnectionstring()).GetDatabase();
            Assert.True(redis.KeyExists("Room"));
            Assert.Null(redis.KeyTimeToLive("Room"));
            Assert.NotNull(redis.KeyTimeToLive("InventoryOrganizationConfigList"));
        }

        [Fact]
        public async Task TheCachedListSeesAChangeMadeThroughTheApi()
        {
            // CacheService reads the same Room key the API writes, so each check below sees the
            // cached list right after the API call returns.
            var cache = new CacheService(DataFactory.GetCacheConnectionstring());
            int store = await NewStore(Api.Unique("Store"));
            string name = Api.Unique("Room");
            int room = await NewId("RoomMAS/Create", Place(name, store));
            // The new room is in the cached list as soon as the create has answered.
            Assert.Contains(cache.GetData<List<RoomMASDTO>>("Room"), r => r.Id == room && r.Name == name);

            await api.Post("RoomMAS/Update", new { Id = room, Name = name + "-b", StoreId = store, IsActive = true, HospitalId = 1, BranchId = 1 });
            Assert.Contains(cache.GetData<List<RoomMASDTO>>("Room"), r => r.Id == room && r.Name == name + "-b");
            Assert.Contains(await api.Get("RoomMAS/List"), r => (int)r["Id"] == room && (string)r["Name"] == name + "-b");

            await api.Delete("RoomMAS/Delete?Id=" + room);
            Assert.DoesNotContain(cache.GetData<List<RoomMASDTO>>("Room"), r => r.Id == room);
        }

        [Fact]
        public async Task RulesRefuseMissingFields()
        {
            var at = await NewLocations();
            // Each body blanks or zeroes one required field: an empty or blank name, a store type
            // of 0, or a parent id of 0.
            foreach (var (path, body) in new (string, object)[] {
                ("StoreMAS/Create", new { Name = "", StoreTypeId = 1 }),
                ("StoreMAS/Create", new { Name = Api.Unique("Store"), StoreTypeId = 0 }),
                ("StoreTypeMAS/Create", new { StoreTypeName = " " }),
                ("RoomMAS/Create", new { Name = Api.Unique("Room"), StoreId = 0 }),
                ("RackMAS/Create", new { Name = Api.Unique("Rack"), StoreId = at.Store, RoomId = 0 }),
                ("RowMAS/Create", new { Name = Api.Unique("Row"), StoreId = at.Store, RoomId = at.Room, RackId = 0 }),
                ("BoxMAS/Create", new { BoxName = Api.Unique("Box"), StoreId = at.Store, RoomId = at.Room, RackId = at.Rack, RowId = 0, HospitalId = 1, BranchId = 1 }),
                ("StoreMappingMAP/Create", new { StoreId = at.Store, StoreMappingId = 0 }),
                ("StoreCategoryMapping/Create", new { StoreId = at.Store, ItemCategoryId = 0 }) })
            {
                // Send returns the result with its error instead of throwing. A refused body must
                // carry an error and a result with no values.
                var (result, error) = await api.Send(HttpMethod.Post, path, body);
                Assert.True(error != null, path + " took " + body);
                Assert.False(result.HasValues);
            }
        }
    }
}
