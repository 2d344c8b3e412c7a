/*
 * Drives DepartmentBL directly, without HTTP. It takes a department through create, update, read,
 * list and delete, and checks that a department without a name is refused. The constructor only
 * makes sure the shared host has started, so the business layer has its setup before the tests
 * call it.
 */
using CoreDomain;
using PlatformBusiness.Business;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>DepartmentBL has no controller: its public calls, made directly once the program has started.</summary>
    [Collection("api")]
    public class DepartmentTests
    {
        /// <summary>
        /// The client is thrown away at once, because creating it is what starts the host.
        /// </summary>
        public DepartmentTests(Api api) { api.CreateClient().Dispose(); }

        [Fact]
        public void CreateUpdateGetListDelete()
        {
            var bl = new DepartmentBL();
            string name = Api.Unique("Dept");
            int id = bl.Create(new DepartmentDTO { Name = name, Description = "stores", CreatedAt = new DateTime(2025, 1, 1), ModifiedAt = new DateTime(2025, 1, 1), IsActive = true, CustomerID = 1, Priority = 2 });
            Assert.True(id > 0);

            // The update sends no CreatedAt, yet the read below still has the creation date, so an
            // update leaves CreatedAt as it was.
            Assert.True(bl.Update(new DepartmentDTO { ID = id, Name = name + "-b", Description = "main stores", ModifiedBy = 3, ModifiedAt = new DateTime(2025, 2, 1), IsActive = true, CustomerID = 1, Priority = 5 }));
            DepartmentDTO got = bl.GetById(id);
            Assert.Equal(name + "-b", got.Name);
            Assert.Equal("main stores", got.Description);
            Assert.Equal(5, got.Priority);
            Assert.Equal(new DateTime(2025, 1, 1), got.CreatedAt);
            Assert.Equal(new DateTime(2025, 2, 1), got.ModifiedAt);
            Assert.Contains(bl.List(), d => d.ID == id && d.Name == name + "-b");

            Assert.True(bl.Delete(id));
            // A second delete of the same id answers false, because nothing is left to remove.
            Assert.False(bl.Delete(id));
            Assert.Null(bl.GetById(id));
            Assert.DoesNotContain(bl.List(), d => d.ID == id);
        }

        [Fact]
        public void CreateWithoutNameIsRefused()
        {
            // ThrowsAny accepts any exception type, so only the refusal itself is pinned down.
            Assert.ThrowsAny<Exception>(() => new DepartmentBL().Create(new DepartmentDTO { Description = "no name" }));
        }
    }
}
