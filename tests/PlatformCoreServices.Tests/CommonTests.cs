/*
 * Exercises the Common routes end to end: saving a session and logging out, code templates and the
 * codes they issue, and the lists the program reads from the Authorize and HMS services. Answers
 * in the result envelope go through Api's helpers. Raw covers routes that answer plain text, such
 * as "true" or a code. The logout test empties the cache that later calls rely on, then starts a
 * second program so the lists are filled again.
 */
using System.Net.Http.Json;
using CoreDomain;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Common jobs: session, code templates, and the lists of the Authorize and HMS stand-ins (stubs/PlatformServices).</summary>
    [Collection("api")]
    public class CommonTests
    {
        private readonly Api api;
        public CommonTests(Api api) { this.api = api; }

        /// <summary>
        /// Returns the body as text and does not read ErrorInfo, for answers that are not the
        /// result envelope; only the status is checked.
        /// </summary>
        private async Task<string> Raw(HttpMethod method, string path, object body = null)
        {
            using HttpClient client = api.NewClient();
            using var request = new HttpRequestMessage(method, "/PlatformCoreServices/Inventory/" + path);
            if (body != null)
                request.Content = JsonContent.Create(body, body.GetType());
            using HttpResponseMessage response = await client.SendAsync(request);
            Assert.True(response.IsSuccessStatusCode, path + ": " + (int)response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task SessionLogoutSessionAndLogout()
        {
            Assert.Equal("true", await Raw(HttpMethod.Post, "Common/Session", new { SessionID = "s-1", AuthToken = "t-1", UserId = 2 }));
            // Reads the cache directly. Assert.Single holds only if this session is the one entry
            // in the cache's "Session" list.
            SessionDTO session = Assert.Single(new CacheService(DataFactory.GetCacheConnectionstring()).GetData<List<SessionDTO>>("Session"));
            Assert.Equal(("s-1", "t-1", 2), (session.SessionID, session.AuthToken, session.UserId));
            Assert.Equal("true", await Raw(HttpMethod.Post, "Common/LogoutSession", "key"));
            // Logout answers with the same body it was sent.
            Assert.Equal("bye", await Raw(HttpMethod.Post, "Common/Logout", "bye"));
            // Logout emptied Redis: a store's duplicate check reads AppCache's list instead
            string store = Api.Unique("Store");
            // Creations must still work after logout, so a unique name must not be answered
            // "Already".
            Assert.NotEqual("Already", (string)await api.Post("StoreMAS/Create", new { Name = store, StoreTypeId = 1, Code = store, IsActive = true, HospitalId = 1, BranchId = 1 }));
            // The HSN create answers its new id as a string, hence the parse.
            Assert.True(int.Parse((string)await api.Post("HSNMAS/Create", new { HSNCode = "3004", HSNName = store, HospitalId = 1, BranchId = 1, IsActive = true })) > 0);
            int type = (int)await api.Post("ProductTypeMAS/Create", new { Code = "PT", Name = store, Prefix = "P", StartValue = 100, IsActive = true, HospitalId = 1, BranchId = 1 });
            Assert.True((int)await api.Post("GroupMAS/Create", new { Code = "G", Name = store, ParentId = type, IsActive = true, HospitalId = 1, BranchId = 1 }) > 0);
            using var fresh = new Api(); // Logout emptied Redis: a fresh start fills the cached lists again
            fresh.NewClient().Dispose();
        }

        [Fact]
        public async Task CodeTemplatesAndCodes()
        {
            // Picks a branch number that earlier runs are unlikely to have used, so the list below
            // holds only this test's templates.
            int branch = Random.Shared.Next(1000, int.MaxValue);
            // Both templates go in one array, and the answer is a single id.
            int id = (int)await api.Post("Common/CreateCodeTemplate", new object[] {
                new { EntityId = 1, TypeName = "PO", Prefix = "PO-", NoOfDigits = 4, StartValue = 1, IsActive = 1, HospitalId = 1, BranchId = branch },
                new { EntityId = 3, TypeName = "SR", Prefix = "SR-", NoOfDigits = 4, StartValue = 1, IsActive = 1, HospitalId = 1, BranchId = branch } });
            Assert.True(id > 0);

            // entity 3 is inactive in the Authorize service: its template is not listed
            var list = await api.Get($"Common/GetCodeTemplateList?BranchId={branch}&OrganizationId=1");
            var row = Assert.Single(list);
            Assert.Equal("PO-", (string)row["Prefix"]);
            Assert.Equal(branch, (int)row["BranchId"]);

            // The prefix plus StartValue 1 padded to NoOfDigits 4 gives "PO-0001". The next call
            // gives "PO-0002", so each call advances the branch's counter.
            Assert.Equal("PO-0001", await Raw(HttpMethod.Get, $"Common/GetCode?EntityId=1&HospitalId=1&BranchId={branch}"));
            Assert.Equal("PO-0002", await Raw(HttpMethod.Get, $"Common/GetCode?EntityId=1&HospitalId=1&BranchId={branch}"));
        }

        [Fact]
        public async Task BranchWithoutTemplatesGetsTheDefaults()
        {
            // A template with HospitalId 0 and BranchId 0 is what a branch without templates of
            // its own gets.
            await api.Post("Common/CreateCodeTemplate", new[] {
                new { EntityId = 2, TypeName = "GRN", Prefix = "GRN-", NoOfDigits = 3, StartValue = 1, IsActive = 1, HospitalId = 0, BranchId = 0 } });
            int branch = Random.Shared.Next(1000, int.MaxValue);
            var list = await api.Get($"Common/GetCodeTemplateList?BranchId={branch}&OrganizationId=1");
            Assert.Contains(list, r => (int)r["EntityId"] == 2 && (int)r["BranchId"] == 0);
            // Only the prefix is checked, because earlier calls may already have moved the shared
            // default template's counter on.
            Assert.StartsWith("GRN-", await Raw(HttpMethod.Get, $"Common/GetCode?EntityId=2&HospitalId=1&BranchId={branch}"));
        }

        [Fact]
        public async Task AuthorizeServiceLists()
        {
            // These lists come from fixed data in the Authorize service, so exact counts and
            // values are compared.
            var config = Assert.Single(await api.Get("Common/OrganizationConfigList"));
            Assert.Equal("http://127.0.0.1:5102/", (string)config["HmsApiUrl"]);
            var organization = Assert.Single(await api.Get("Common/OrganizationList"));
            Assert.Equal(("HOSP1", "City Hospital"), ((string)organization["HospitalCode"], (string)organization["OrganizationName"]));
            // Assert.Equal on sequences also checks order, so branch 1 must come before branch 2.
            Assert.Equal(new[] { (1, "Main"), (2, "North") }, (await api.Get("Common/BranchList")).Select(b => ((int)b["HospitalBranchId"], (string)b["BranchName"])));
            Assert.Equal(new[] { (1, "Pharmacy"), (2, "Stores") }, (await api.Get("Common/DepartmentList")).Select(d => ((int)d["ID"], (string)d["DepartmentName"])));
            var sub = Assert.Single(await api.Get("Common/SubDepartmentList"));
            Assert.Equal((1, 1, "Inpatient Pharmacy"), ((int)sub["ID"], (int)sub["DepartmentId"], (string)sub["SubDepartmentName"]));
            Assert.Contains(await api.Get("Common/ListUser"), u => (int)u["UserId"] == 1 && (string)u["UserName"] == "Admin" && (string)u["EmailId"] == "admin@hospital.local");
            // Filtering by user name leaves exactly one user, with id 2.
            var users = await api.Get("Common/LoadUser?HospitalId=1&BranchId=1&UserName=STORE");
            Assert.Equal(2, (int)Assert.Single(users)["UserId"]);
        }

        [Fact]
        public async Task HmsLookups()
        {
            // A fragment of the patient's name finds exactly one inpatient.
            var patients = await api.Get("Common/LoadPatient?HospitalCode=HOSP1&BranchId=1&PatientName=rav&VisitType=IP&HospitalId=1");
            Assert.Equal("Ravi Kumar", (string)Assert.Single(patients)["PatientName"]);
            Assert.Equal("Pharmacy", (string)Assert.Single(await api.Get("Common/DepartmentListHMS?hospitalCode=HOSP1&HospitalId=1"))["Name"]);
            Assert.Equal(201, (int)Assert.Single(await api.Get("Common/SubDepartmentListHMS?departmentId=20&HospitalId=1"))["Id"]);
            Assert.Equal("Medicines", (string)Assert.Single(await api.Get("Common/CategoryListHMS?hospitalCode=HOSP1&HospitalId=1"))["Name"]);
            Assert.Equal(101, (int)Assert.Single(await api.Get("Common/SubCategoryListHMS?categoryId=10&HospitalId=1"))["Id"]);
            // An unknown hospital code yields an empty list and no error, since Get would fail on
            // an error.
            Assert.Empty(await api.Get("Common/DepartmentListHMS?hospitalCode=OTHER&HospitalId=1"));
        }
    }
}
