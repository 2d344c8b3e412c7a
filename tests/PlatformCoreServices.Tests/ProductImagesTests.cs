/*
 * Exercises the product image records and the two image upload routes over HTTP. The record test
 * takes one row through Create, Update, Get, List and Delete, each step using the Id that Create
 * answered. The upload tests post multipart forms with a client from api.NewClient, then check the
 * status and, when the upload is accepted, the file written on disk.
 */
using PlatformBaseLibrary;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Product images (ProductImagesMAS) and the two upload jobs that save image files under AppSettings:UploadPath.</summary>
    [Collection("api")]
    public class ProductImagesTests
    {
        private readonly Api api;
        public ProductImagesTests(Api api) { this.api = api; }

        [Fact]
        public async Task ProductImageCreateUpdateGetListDelete()
        {
            // A random ItemId of at least 100000, so the Get below checks a value this run chose.
            int item = Random.Shared.Next(100000, int.MaxValue);
            string file = Api.Unique("img") + ".png";
            int id = (int)await api.Post("ProductImagesMAS/Create", new { ItemId = item, ImageFile = file, IsActive = true });
            Assert.True(id > 0);

            // Update keeps the Id and adds a "b-" prefix to the file name, so Get can tell updated
            // data from created data.
            Assert.True((bool)await api.Post("ProductImagesMAS/Update", new { Id = id, ItemId = item, ImageFile = "b-" + file, IsActive = true }));
            var row = await api.Get("ProductImagesMAS/Get?id=" + id);
            Assert.Equal("b-" + file, (string)row["ImageFile"]);
            Assert.Equal(item, (int)row["ItemId"]);
            Assert.Contains(await api.Get("ProductImagesMAS/List"), r => (int)r["Id"] == id);

            Assert.True((bool)await api.Delete("ProductImagesMAS/Delete?Id=" + id));
            Assert.DoesNotContain(await api.Get("ProductImagesMAS/List"), r => (int)r["Id"] == id);
        }

        [Fact]
        public async Task ProductImageWithoutFileIsRefused()
        {
            // An empty ImageFile is refused: Send hands back the error and a result token with no
            // child values.
            var (result, error) = await api.Send(HttpMethod.Post, "ProductImagesMAS/Create", new { ItemId = 5, ImageFile = "" });
            Assert.NotNull(error);
            Assert.False(result.HasValues);
        }

        [Theory]
        [InlineData("FileUpload/InventoryImages")]
        [InlineData("InventoryFileUpload/InventoryImages")]
        public async Task UploadSavesTheFile(string path)
        {
            // These exact bytes are compared byte for byte with the stored file at the end.
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
            using HttpClient client = api.NewClient();
            // The upper-case ".PNG" name matters: the EndsWith check expects the saved name to
            // keep that case.
            using var form = new MultipartFormDataContent { { new ByteArrayContent(png), "file", "photo.PNG" } };
            using HttpResponseMessage response = await client.PostAsync("/PlatformCoreServices/Inventory/" + path, form);
            Assert.Equal(System.Net.HttpStatusCode.Created, response.StatusCode);
            // The body is a JSON string, so its quotes are trimmed to get the bare file name that
            // is joined to AppSettings:UploadPath below.
            string saved = (await response.Content.ReadAsStringAsync()).Trim('"');
            Assert.EndsWith(".PNG", saved);
            Assert.Equal(png, File.ReadAllBytes(Path.Combine(DataFactory.GetConfiguration()["AppSettings:UploadPath"], saved)));
        }

        [Fact]
        public async Task UploadOfAnotherKindOfFileIsRefused()
        {
            using HttpClient client = api.NewClient();
            using var form = new MultipartFormDataContent { { new ByteArrayContent(new byte[] { 1, 2 }), "file", "notes.txt" } };
            using HttpResponseMessage response = await client.PostAsync("/PlatformCoreServices/Inventory/FileUpload/InventoryImages", form);
            Assert.Equal(System.Net.HttpStatusCode.BadRequest, response.StatusCode);
        }
    }
}
