/*
 * Runs one document type over HTTP through create, update, read, list and delete. It also checks
 * that an empty DocName is refused with the rule's own message.
 */
using Xunit;

namespace PlatformCoreServices.Tests
{
    [Collection("api")]
    public class DocTypeMasterTests
    {
        private readonly Api api;
        public DocTypeMasterTests(Api api) { this.api = api; }

        [Fact]
        public async Task CreateUpdateGetListDelete()
        {
            string name = Api.Unique("DocType");
            // Create answers the new id, while Update and Delete answer true.
            int id = (int)await api.Post("DocTypeMaster/Create", new { DocType = 4, DocName = name, FormId = 9, IsActive = true });
            Assert.True(id > 0);

            Assert.True((bool)await api.Post("DocTypeMaster/Update", new { Id = id, DocType = 5, DocName = name + "-b", FormId = 9, IsActive = true }));
            var row = await api.Get("DocTypeMaster/Get?id=" + id);
            Assert.Equal(name + "-b", (string)row["DocName"]);
            Assert.Equal(5, (int)row["DocType"]);
            Assert.True((bool)row["IsActive"]);

            var list = await api.Get("DocTypeMaster/List");
            Assert.Contains(list, r => (int)r["Id"] == id && (string)r["DocName"] == name + "-b");

            Assert.True((bool)await api.Delete("DocTypeMaster/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("DocTypeMaster/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task CreateWithoutDocNameIsRefused()
        {
            // Uses Send rather than Post, so the error comes back to be checked instead of failing
            // the test.
            var (result, error) = await api.Send(HttpMethod.Post, "DocTypeMaster/Create", new { DocType = 4, DocName = "", FormId = 9 });
            Assert.Equal("DocName is required", (string)error["ErrorMessage"]); // the rule's message, not a stack trace
            Assert.False(result.HasValues);
        }
    }
}
