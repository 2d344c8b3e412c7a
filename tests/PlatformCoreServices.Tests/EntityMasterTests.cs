/*
 * Tests entity master rows over HTTP through their full life and their validation. It then reads
 * entities and role rights from the Authorize service. Finally it runs one approval record through
 * approve, reject, status and list. That record is first created at the Authorize service with a
 * plain HttpClient, and then changed through this program's routes.
 */
using System.Net.Http.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Entity master, entity rights and approval history (the last two through the Authorize stand-in).</summary>
    [Collection("api")]
    public class EntityMasterTests
    {
        private readonly Api api;
        public EntityMasterTests(Api api) { this.api = api; }

        [Fact]
        public async Task CreateUpdateGetListDelete()
        {
            string name = Api.Unique("Entity");
            int id = (int)await api.Post("EntityMaster/Create", new { Name = name, ModuleId = 1, Priority = 2, IsActive = true });
            Assert.True(id > 0);

            // The update switches IsActive off, yet Get and List still return the row, so inactive
            // entities stay listed.
            Assert.True((bool)await api.Post("EntityMaster/Update", new { ID = id, Name = name + "-b", ModuleId = 1, Priority = 5, IsActive = false }));
            var row = await api.Get("EntityMaster/Get?id=" + id);
            Assert.Equal(name + "-b", (string)row["Name"]);
            Assert.Equal(5, (int)row["Priority"]);
            Assert.False((bool)row["IsActive"]);

            Assert.Contains(await api.Get("EntityMaster/List"), r => (int)r["ID"] == id && (string)r["Name"] == name + "-b");

            Assert.True((bool)await api.Delete("EntityMaster/Delete?ID=" + id));
            Assert.DoesNotContain(await api.Get("EntityMaster/List"), r => (int)r["ID"] == id);
        }

        [Fact]
        public async Task CreateWithoutNameOrModuleIsRefused()
        {
            // An empty Name and a ModuleId of 0 are each refused on their own.
            var (result, error) = await api.Send(HttpMethod.Post, "EntityMaster/Create", new { Name = "", ModuleId = 1 });
            Assert.NotNull(error);
            Assert.False(result.HasValues);
            (result, error) = await api.Send(HttpMethod.Post, "EntityMaster/Create", new { Name = Api.Unique("Entity"), ModuleId = 0 });
            Assert.NotNull(error);
        }

        [Fact]
        public async Task EntitiesOfAModuleAndRoleRights()
        {
            var entities = await api.Get("EntityMaster/GetEntityByModuleId?ModuleId=1&OrganizationId=1");
            // Order matters here: the entities must come back as 1, 2, 3.
            Assert.Equal(new[] { 1, 2, 3 }, entities.Select(e => (int)e["ID"]));

            // Role 2 has rights in module 1 on entity 2 only. That right is Read, and entity 1
            // gives nothing.
            var rights = await api.Get("EntityOperationsDeptRoleMap/GetRightsByRoleIdModuleId?RoleId=2&ModuleId=1&OrganizationId=1");
            Assert.Equal(2, (int)Assert.Single(rights)["EntityID"]);
            Assert.Equal("Read", (string)Assert.Single(await api.Get("EntityOperationsDeptRoleMap/CheckMenuRights?EntityId=2&RoleId=2"))["OperationName"]);
            Assert.Empty(await api.Get("EntityOperationsDeptRoleMap/CheckMenuRights?EntityId=1&RoleId=2"));
        }

        [Fact]
        public async Task ApprovalHistoryUpdateRejectListAndStatus()
        {
            // A random transaction id keeps this test's approval rows apart from earlier runs, so
            // the list below holds a single row.
            int transaction = Random.Shared.Next(1000, int.MaxValue);
            // This client calls the Authorize service itself, without the program's headers, to
            // make the record the test then changes.
            using var authorize = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:5101/") };
            var created = await authorize.PostAsJsonAsync("ApprovalHistory/Create", new { EntityTransactionId = transaction, ApprovedAmount = 10.5, EntityOperationId = 1, CreatedBy = 1 });
            // That service answers with the same envelope, and its result is the new record's id.
            int id = (int)JObject.Parse(await created.Content.ReadAsStringAsync())["result"];

            var row = await api.Post("ApprovalHistory/UpdateApprovalHistory", new { ID = id, ApproverID = 5, IsApproved = 1, Remarks = "fine", EntityTransactionId = transaction });
            Assert.Equal(1, (int)row["IsApproved"]);
            Assert.Equal("fine", (string)row["Remarks"]);

            // The reject route stores IsApproved 2 and hands back the updated row.
            row = await api.Post("ApprovalHistory/POReject", new { ID = id, ApproverID = 5, IsApproved = 2, Remarks = "no budget" });
            Assert.Equal(2, (int)row["IsApproved"]);

            // The status call answers an empty string as its result.
            Assert.Equal("", (string)await api.Get($"ApprovalHistory/POApprovalStatus?Id={transaction}&status=true"));
            row = Assert.Single(await api.Get($"ApprovalHistory/GetPOApprovalList?Id={transaction}&OrganizationId=1"));
            Assert.Equal("no budget", (string)row["Remarks"]);
            Assert.True((bool)row["Status"]);

            // An id of -1 is answered with an error in the envelope, not with a failing status.
            var (result, error) = await api.Send(HttpMethod.Post, "ApprovalHistory/UpdateApprovalHistory", new { ID = -1, IsApproved = 1 });
            Assert.NotNull(error);
        }
    }
}
