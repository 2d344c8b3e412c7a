/*
 * Exercises the platform's administration controllers over HTTP through the Api object that xUnit
 * shares across the "api" collection. Most facts push one row through CreateUpdateGetList, which
 * creates it, updates it and compares List and Get against the update body. They then check
 * deletion with DeletedAndGone, for tables that drop the row, or with DeletedIsInactive, for
 * tables that only clear IsActive. The reports fact writes rows straight to the database through
 * Sql and reads them back through the Reports controller. A theory posts a body without names or
 * ids to each Create and expects a refusal.
 */
using Newtonsoft.Json.Linq;
using PlatformBaseLibrary;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>The platform administration jobs: roles, departments, mappings, modules, pages, forms, rules, events, errors, reports.</summary>
    [Collection("api")]
    public class AdminTests
    {
        private readonly Api api;
        public AdminTests(Api api) { this.api = api; }

        /// <summary>Creates a row, updates it, and checks that List and Get give back what the update sent; returns the new id.</summary>
        internal static async Task<int> CreateUpdateGetList(Api api, string ctrl, string idKey, object create, Func<int, object> update)
        {
            // Create must answer with the new id as a number, and zero or less fails the next
            // assert.
            int id = (int)await api.Post(ctrl + "/Create", create);
            Assert.True(id > 0);
            // The update body is built from the new id, so it targets the row just created, and
            // Update must answer true.
            object changed = update(id);
            Assert.True((bool)await api.Post(ctrl + "/Update", changed));

            // Only properties of the update body are compared, so fields the update leaves out are
            // not checked. For Role, ID, Name, Description, ModifiedBy, ModifiedAt, IsActive and
            // CustomerID must each come back as sent.
            JObject sent = JObject.FromObject(changed);
            // Assert.Single with a predicate fails when List holds no row or more than one row
            // with this id.
            JToken listed = Assert.Single(await api.Get(ctrl + "/List"), r => (int)r[idKey] == id);
            JToken got = await api.Get(ctrl + "/Get?id=" + id);
            // JToken.DeepEquals compares JSON tokens, so each value must come back with the same
            // JSON type as sent: a number returned as a string fails.
            foreach (JProperty p in sent.Properties())
            {
                Assert.True(JToken.DeepEquals(p.Value, listed[p.Name]), ctrl + " List " + p.Name + ": " + listed[p.Name]);
                // Skipping only date tokens keeps the Get check for every other property, while
                // List still checks dates exactly.
                if (p.Value.Type != JTokenType.Date) // Get writes dates as dd-MM-yyyy
                    Assert.True(JToken.DeepEquals(p.Value, got[p.Name]), ctrl + " Get " + p.Name + ": " + got[p.Name]);
            }
            return id;
        }

        /// <summary>A row whose table has IsDelete: deleted once, then gone from List and Get.</summary>
        private async Task DeletedAndGone(string ctrl, string idKey, int id, string idParam = "Id")
        {
            // The second delete of the same id must answer false, so the test requires Delete to
            // report whether a row was removed.
            Assert.True((bool)await api.Delete($"{ctrl}/Delete?{idParam}={id}"));
            Assert.False((bool)await api.Delete($"{ctrl}/Delete?{idParam}={id}"));
            Assert.DoesNotContain(await api.Get(ctrl + "/List"), r => (int)r[idKey] == id);
            // Get of a removed id must answer with a JSON null rather than an error status.
            Assert.Equal(JTokenType.Null, (await api.Get(ctrl + "/Get?id=" + id)).Type);
        }

        /// <summary>A row whose table has IsActive only: the delete turns it off; it stays listed.</summary>
        internal static async Task DeletedIsInactive(Api api, string ctrl, int id)
        {
            // The row stays after the delete, so the test reads it back and needs IsActive to be
            // false.
            Assert.True((bool)await api.Delete($"{ctrl}/Delete?Id={id}"));
            Assert.False((bool)(await api.Get(ctrl + "/Get?id=" + id))["IsActive"]);
        }

        [Fact]
        public async Task Role()
        {
            // The update appends "-b" and changes CustomerID from 1 to 2, so matching values prove
            // that Update was stored rather than the create values being echoed.
            string name = Api.Unique("Role");
            int id = await CreateUpdateGetList(api, "Role", "ID", new { Name = name, Description = "stores", IsActive = true, CustomerID = 1 },
                id => new { ID = id, Name = name + "-b", Description = "all stores", ModifiedBy = 5, ModifiedAt = new DateTime(2025, 3, 4, 10, 0, 0), IsActive = true, CustomerID = 2 });
            await DeletedAndGone("Role", "ID", id);
        }

        [Fact]
        public async Task DeptRoleMapping()
        {
            int id = await CreateUpdateGetList(api, "DeptRoleMapping", "ID", new { DepartmentID = 7, RoleID = 2, Description = Api.Unique("map"), IsActive = true },
                id => new { ID = id, DepartmentID = 8, RoleID = 3, Description = "pharmacy store keeper", ModifiedBy = 2, IsActive = true });
            await DeletedAndGone("DeptRoleMapping", "ID", id);
        }

        [Fact]
        public async Task DeptRoleMenuMapping()
        {
            int id = await CreateUpdateGetList(api, "DeptRoleMenuMapping", "ID", new { DeptRoleID = 1, MenuID = 4, ModuleID = 1, IsActive = true },
                id => new { ID = id, DeptRoleID = 2, MenuID = 5, ModuleID = 1, IsActive = false });
            await DeletedAndGone("DeptRoleMenuMapping", "ID", id);
        }

        [Fact]
        public async Task Module()
        {
            string name = Api.Unique("Module");
            // ParentModuleId and ServiceTypeId are sent as strings and, given DeepEquals, must
            // come back as strings.
            int id = await CreateUpdateGetList(api, "Module", "Id", new { ModuleName = name, ParentModuleId = "0", IsActive = true },
                id => new { Id = id, ModuleName = name + "-b", ModuleHeadId = 1, IsHead = 1, ParentModuleId = "3", ModulePath = "/inv", IconPath = "inv.png",
                    IsActive = true, ModifiedBy = 2, IsMobileApp = 1, ModuleMasterId = 9, ServiceTypeId = "S1" });
            await DeletedAndGone("Module", "Id", id);
        }

        [Fact]
        public async Task Pages()
        {
            string name = Api.Unique("Page");
            // Create sends Image as a byte array, which Json.NET writes as a base64 string. The
            // update sends a string directly, and List and Get must return that same string.
            int id = await CreateUpdateGetList(api, "Pages", "ID", new { Name = name, ModuleId = 1, Priority = 1, Icon = "a.png", Image = new byte[] { 1, 2 }, IsActive = true },
                id => new { ID = id, Name = name + "-b", ModuleId = 2, Priority = 3, Icon = "b.png", Image = "Aw==", IsActive = true, CompanyID = 4 });
            await DeletedIsInactive(api, "Pages", id);
        }

        [Fact]
        public async Task FormsDescription()
        {
            string name = Api.Unique("Form");
            int id = await CreateUpdateGetList(api, "FormsDescription", "Id", new { FormName = name, ModuleId = 1, FormPath = "/a", IsActive = true },
                id => new { Id = id, FormName = name + "-b", ModuleId = 1, IconPath = "i.png", FormPath = "/b", IsSidebar = 1, IsSingleHead = 0,
                    FormDisplayName = "Stock in", IsCrud = 1, RoleRightsAdd = "A", RoleRightsEdit = "E", RoleRightsDelete = "D", RoleRightsView = "V",
                    RoleRightsFunction = "F", IsActive = true, IsCodeTemplate = 1, TabId = "t1", TabName = "Main", DisplayOrder = 3 });
            await DeletedIsInactive(api, "FormsDescription", id);
        }

        [Fact]
        public async Task RulesMaster()
        {
            string name = Api.Unique("Rule");
            int id = await CreateUpdateGetList(api, "RulesMaster", "Id", new { WorkFlowName = "Stock", RuleName = name, Expression = "qty > 0", IsActive = true },
                id => new { Id = id, WorkFlowName = "Stock", RuleName = name + "-b", Expression = "qty > 1", LocalParamName = "qty", LocalParamExpression = "input.Qty",
                    SuccessEvent = 2, ErrorMessage = "no stock", ErrorType = "Error", RuleExpressionType = "Lambda", Action = "stop", IsActive = true });
            await DeletedAndGone("RulesMaster", "Id", id);
        }

        [Fact]
        public async Task Event()
        {
            string type = Api.Unique("Event");
            // InsertedDate is sent unchanged in the update, so List must return exactly this
            // DateTime.
            var inserted = new DateTime(2025, 1, 2, 3, 4, 5);
            int id = await CreateUpdateGetList(api, "Event", "EventId", new { InsertedDate = inserted, LastUpdatedDate = inserted, JsonData = "{\"a\":1}", EventType = type, ModuleName = "Inventory" },
                id => new { EventId = id, InsertedDate = inserted, LastUpdatedDate = new DateTime(2025, 1, 3), JsonData = "{\"a\":2}", EventType = type + "-b", ModuleName = "Inventory" });
            // Event deletes by an EventId parameter. Only its absence from List is checked, not
            // Get.
            Assert.True((bool)await api.Delete("Event/Delete?EventId=" + id));
            Assert.DoesNotContain(await api.Get("Event/List"), r => (int)r["EventId"] == id);
        }

        [Fact]
        public async Task ErrorInfo()
        {
            string code = Api.Unique("E");
            int id = await CreateUpdateGetList(api, "ErrorInfo", "Id", new { Code = code, Name = "Stock", Message = "not enough stock", IsActive = true },
                id => new { Id = id, Code = code, Name = "Stock", Message = "no stock left", ModuleId = 1, EntityId = 2, TaskId = 3, ErrorType = "Business",
                    InnerException = "none", IsActive = true, UserId = 4, SessionId = 5 });
            await DeletedIsInactive(api, "ErrorInfo", id);
        }

        [Fact]
        public async Task ReportsAndTheirFields()
        {
            // A random form id from 1000 upward keeps these report rows apart from rows left by
            // earlier runs.
            int form = Random.Shared.Next(1000, int.MaxValue);
            // The insert and LAST_INSERT_ID() run as one command. The Reports row's auto-increment
            // id returned here is what the API exposes as crystal_report_param_id and takes as
            // ParamID.
            int param = Convert.ToInt32(Sql($"INSERT INTO Reports (report_form_id, report_label_name, no_of_parameters, stored_procedure, report_form_name, display_order) VALUES ({form}, 'Stock ledger', 2, 'rptStockLedger', 'StockLedger', 1); SELECT LAST_INSERT_ID();"));
            // The fields are inserted in reverse order, ToDate with field_order 2 before FromDate
            // with 1. The later check that FromDate comes first therefore shows that GetFieldsList
            // orders by field_order.
            Sql($"INSERT INTO ReportsField (report_form_id, field_name, field_order, label_name, field_id) VALUES ({form}, 'ToDate', 2, 'To', 'txtTo'), ({form}, 'FromDate', 1, 'From', 'txtFrom');");

            JToken report = Assert.Single(await api.Get("Reports/GetReportList"), r => (int)r["crystal_report_param_id"] == param);
            Assert.Equal("Stock ledger", (string)report["report_label_name"]);
            Assert.Equal("rptStockLedger", (string)report["stored_procedure"]);
            Assert.Equal(2, (int)report["no_of_parameters"]);

            var fields = await api.Get("Reports/GetFieldsList?ParamID=" + param);
            Assert.Equal(new[] { "FromDate", "ToDate" }, fields.Select(f => (string)f["field_name"]));
            Assert.Equal("txtFrom", (string)fields[0]["field_id"]);
        }

        [Theory]
        [InlineData("Role")]
        [InlineData("DeptRoleMapping")]
        [InlineData("DeptRoleMenuMapping")]
        [InlineData("Module")]
        [InlineData("Pages")]
        [InlineData("FormsDescription")]
        [InlineData("RulesMaster")]
        [InlineData("Event")]
        [InlineData("ErrorInfo")]
        public async Task CreateWithoutRequiredFieldsIsRefused(string ctrl)
        {
            // The body holds only Description, so every controller must return an error and a
            // result with no values.
            var (result, error) = await api.Send(HttpMethod.Post, ctrl + "/Create", new { Description = "no name, no ids" });
            Assert.NotNull(error);
            Assert.False(result.HasValues);
        }

        /// <summary>
        /// Opens a connection of its own through DataFactory and returns ExecuteScalar's value. The
        /// connection and command are disposed when the method returns.
        /// </summary>
        internal static object Sql(string text)
        {
            using var connection = DataFactory.CreateConnection();
            connection.Open();
            using var command = DataFactory.CreateCommand(text, connection);
            return command.ExecuteScalar();
        }
    }
}
