using System.Reflection;
using PlatformBaseLibrary;
using PlatformBusiness;
using PlatformBusiness.Business;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();

var app = builder.Build();

// The BLs read AppCache's lists from Redis without a null check: load each list from the database into Redis
// (its getter writes it) before the first request, and the organisation configuration from the Authorize service.
new AppCache(DataFactory.GetCacheConnectionstring());
foreach (PropertyInfo list in typeof(AppCache).GetProperties(BindingFlags.Public | BindingFlags.Static)
             .Where(p => p.CanWrite && p.Name != nameof(AppCache.SessionList)))
{
    list.SetValue(null, null);
    list.GetValue(null);
}
new CommonBL().OrganizationConfigList();

app.MapControllers();
app.Run();

public partial class Program { }
