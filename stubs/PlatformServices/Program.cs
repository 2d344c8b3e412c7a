// Stand-in for the platform's two other programs, which are not served here:
// - the Authorize service (sign-in, roles, branches, users, passwords, mail, organisation lists, entities, rights, approvals) on http://127.0.0.1:5101/
// - the HMS service (patients, hospital categories and departments, packages) on http://127.0.0.1:5102/
// It answers only the routes that the inventory back end calls, from data.json (approvals and changed passwords are kept in memory;
// the mail that SendMail would send to a known address is not sent),
// in the shapes that its callers parse: the Authorize service's GET answers are a JSON string that holds {"result": ...},
// its POST/PUT answers are {"result": ...}; the HMS answers are {"data": ...} and need the HmsAuthToken of the organisation configuration.
// A known user signs in; an unknown user, a wrong password, an unknown id, a password change with a wrong old password
// or a mail to an unknown address is refused (401/404 with a text body).
using System.Text.Json;
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
app.Urls.Add("http://127.0.0.1:5101");
app.Urls.Add("http://127.0.0.1:5102");
JsonObject data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))).AsObject();
JsonArray approvals = data["ApprovalHistory"].AsArray();

IEnumerable<JsonNode> Rows(string name) => data[name].AsArray();
JsonArray List(IEnumerable<JsonNode> rows) => new JsonArray(rows.Select(r => r.DeepClone()).ToArray());
string Q(HttpRequest r, string key) => r.Query[key].ToString();
int QI(HttpRequest r, string key) => int.TryParse(r.Query[key], out int v) ? v : 0;
bool Is(JsonNode row, string key, int value) => row[key] != null && (int)row[key] == value;
JsonNode User(JsonNode u) { JsonObject o = u.DeepClone().AsObject(); o.Remove("Password"); return o; }

IResult Get(JsonNode result) => Results.Content(JsonSerializer.Serialize(new JsonObject { ["result"] = result }.ToJsonString()), "application/json");
IResult Post(JsonNode result) => Results.Content(new JsonObject { ["result"] = result }.ToJsonString(), "application/json");
IResult Hms(JsonNode result) => Results.Content(new JsonObject { ["data"] = result }.ToJsonString(), "application/json");
IResult Refuse(int status, string text) => Results.Text(text, statusCode: status);
IResult GetOne(JsonNode row, string what) => row == null ? Refuse(404, "Unknown " + what) : Get(User(row));
void GetList(string route, string name) => app.MapGet(route, () => Get(List(Rows(name)))).RequireHost("*:5101");

// Authorize service: sign-in, roles, branches, users, passwords
app.MapGet("/Login/GetRoles", (HttpRequest r) =>
{
    JsonNode user = Rows("Users").FirstOrDefault(u => (string)u["EmailId"] == Q(r, "EmailId") && (string)u["Password"] == Q(r, "Password"));
    return user == null ? Refuse(401, "Invalid EmailId or Password") : Get(List(Rows("UserRoles").Where(x => Is(x, "UserId", (int)user["UserId"]))));
}).RequireHost("*:5101");
app.MapGet("/Login/GetLoginVerification", (HttpRequest r) => GetOne(Rows("Users").FirstOrDefault(u => Is(u, "UserId", QI(r, "UserId"))), "user")).RequireHost("*:5101");
app.MapGet("/UserMaster/Get", (HttpRequest r) => GetOne(Rows("Users").FirstOrDefault(u => Is(u, "UserId", QI(r, "id"))), "user")).RequireHost("*:5101");
app.MapGet("/Password/GetUserMailId", (HttpRequest r) => GetOne(Rows("Users").FirstOrDefault(u => (string)u["EmailId"] == Q(r, "EmailId")), "EmailId")).RequireHost("*:5101");
app.MapGet("/UserMaster/List", () => Get(new JsonArray(Rows("Users").Select(User).ToArray()))).RequireHost("*:5101");
app.MapGet("/RoleMaster/GetRolesByUserId", (HttpRequest r) =>
    Get(List(Rows("UserRoles").Where(x => Is(x, "UserId", QI(r, "UserId")) && Is(x, "BranchId", QI(r, "BranchId")))))).RequireHost("*:5101");
app.MapGet("/BranchMaster/GetBranchesByUserId", (HttpRequest r) =>
    Get(List(Rows("Branches").Where(b => Rows("UserRoles").Any(x => Is(x, "UserId", QI(r, "UserId")) && Is(x, "BranchId", (int)b["ID"])))))).RequireHost("*:5101");
app.MapPost("/Password/ChangePassword", (JsonObject b) =>
{
    JsonNode user = Rows("Users").FirstOrDefault(u => Is(u, "UserId", (int?)b["UserId"] ?? 0) && (string)u["Password"] == (string)b["OldPassword"]);
    if (user == null || string.IsNullOrEmpty((string)b["NewPassword"]))
        return Refuse(401, "Invalid UserId or OldPassword");
    user["Password"] = (string)b["NewPassword"];
    return Post(true);
}).RequireHost("*:5101");
app.MapPost("/LoginCredentialMail/SendMail", (JsonObject b) =>
    Rows("Users").Any(u => (string)u["EmailId"] == (string)b["EmailId"]) ? Post(true) : Refuse(404, "Unknown EmailId")).RequireHost("*:5101");

// Authorize service: organisation lists, entities, rights
GetList("/OrganizationMaster/List", "Organizations");
GetList("/BranchMaster/List", "Branches");
GetList("/DepartmentMaster/List", "Departments");
GetList("/SubDepartmentMaster/List", "SubDepartments");
GetList("/Common/ListOrganizationConfig", "OrganizationConfig");
GetList("/UserStoreMapping/List", "UserStoreMapping");
app.MapGet("/EntityMaster/GetEntityByModuleId", (HttpRequest r) => Get(List(Rows("Entities").Where(e => Is(e, "ModuleId", QI(r, "ModuleId")))))).RequireHost("*:5101");
app.MapGet("/EntityOperationsDeptRoleMap/GetRightsByRoleIdModuleId", (HttpRequest r) =>
    Get(List(Rows("Rights").Where(x => Is(x, "RoleId", QI(r, "RoleId")) && Is(x, "ModuleId", QI(r, "ModuleId")))))).RequireHost("*:5101");

// Authorize service: approvals (kept in memory)
app.MapGet("/ApprovalHistory/GetApprovalHistoryByEntityTransactionId", (HttpRequest r) =>
{
    lock (approvals) return Get(List(approvals.Where(a => Is(a, "EntityTransactionId", QI(r, "Id")))));
}).RequireHost("*:5101");
app.MapPost("/ApprovalHistory/Create", (JsonObject body) =>
{
    lock (approvals)
    {
        body["ID"] = approvals.Max(a => (int)a["ID"]) + 1;
        approvals.Add(body);
        return Post((int)body["ID"]);
    }
}).RequireHost("*:5101");
IResult Decide(JsonObject body)
{
    lock (approvals)
    {
        JsonNode row = approvals.FirstOrDefault(a => Is(a, "ID", (int)body["ID"]));
        if (row == null) return Refuse(404, "Unknown approval");
        foreach (string key in new[] { "ApproverID", "IsApproved", "ApprovedAt", "Remarks", "DepRoleID" })
            row[key] = body[key]?.DeepClone();
        return Post(row.DeepClone());
    }
}
app.MapPost("/ApprovalHistory/Update", Decide).RequireHost("*:5101");
app.MapPost("/ApprovalHistory/ApprovalReject", Decide).RequireHost("*:5101");
app.MapPut("/ApprovalHistory/ApprovalStatus", (HttpRequest r) =>
{
    lock (approvals)
    {
        foreach (JsonNode a in approvals.Where(a => Is(a, "EntityTransactionId", QI(r, "ID"))))
            a["Status"] = Q(r, "Status").ToLower() == "true";
        return Post(true);
    }
}).RequireHost("*:5101");

// HMS service
bool HmsToken(HttpRequest r) => Rows("OrganizationConfig").Any(c => (string)c["HmsAuthToken"] == r.Headers["X-Auth-Token"].ToString());
app.MapPost("/SearchPatientList/SearchPatientList", (HttpRequest r, JsonObject b) => !HmsToken(r) ? Refuse(401, "Invalid token") :
    Hms(List(Rows("Patients").Where(p => (string)p["HospitalCode"] == (string)b["HospitalCode"] && Is(p, "BranchId", (int)b["BranchId"])
        && ((string)p["PatientName"]).Contains((string)b["PatientName"] ?? "", StringComparison.OrdinalIgnoreCase)
        && (string.IsNullOrEmpty((string)b["VisitType"]) || (string)p["VisitType"] == (string)b["VisitType"]))))).RequireHost("*:5102");
app.MapPost("/Hospitalsetup/Category_Department_Ins_Upd_sel", (HttpRequest r, JsonObject b) => !HmsToken(r) ? Refuse(401, "Invalid token") :
    (string)b["QueryType"] == "CDS" ? Hms(List(Rows("HmsCategories").Where(c => Is(c, "CategoryId", (int)b["CategoryId"]) && (string)c["HospitalCode"] == (string)b["HospitalCode"])))
    : (string)b["QueryType"] == "SDPC" ? Hms(List(Rows("HmsSubCategories").Where(c => Is(c, "DepartmentId", (int)b["DepartmentId"]))))
    : Refuse(400, "Unknown QueryType")).RequireHost("*:5102");
app.MapPost("/Service_Master/ServiceMaster", (HttpRequest r, JsonObject b) => !HmsToken(r) ? Refuse(401, "Invalid token") : Hms(b)).RequireHost("*:5102");

app.Run();
