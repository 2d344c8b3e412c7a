/*
 * Runs one theory over the three authorisation controllers, which share a single body shape and
 * the same routes, and tests the stock-out tax lines through their business class. The theory
 * creates approvals at 09:00 on a random day, at 18:00 the next day and forty days later. It then
 * checks that the date-window list keeps only the first two, pages them in creation order and
 * drops a deleted record.
 */
using CoreDomain;
using Newtonsoft.Json.Linq;
using PlatformBusiness.Business;
using Xunit;

namespace PlatformCoreServices.Tests
{
    /// <summary>Stock out: the authorisations of stock documents with their paged lists by dates, and the stock-out tax lines.</summary>
    [Collection("api")]
    public class StockOutTests
    {
        private readonly Api api;
        public StockOutTests(Api api) { this.api = api; }

        [Theory]
        [InlineData("StockOutAuthorizationTM")]
        [InlineData("StockMovementAuthorizationTM")]
        [InlineData("StockWithoutAuthTM")]
        public async Task AuthorizationCreateUpdateGetDeleteAndPagedListByDates(string controller)
        {
            // A random day between 1990 and about 2044 keeps these dates unlikely to meet rows
            // from another run.
            DateTime day = new DateTime(1990, 1, 1).AddDays(Random.Shared.Next(0, 20000));
            object Auth(int id, DateTime at, string status) => new { Id = id, RefId = 9, ApprovedBy = 2, ApprovedAt = at, ApprovedLevel = 1, Type = "Issue", AuthId = 4, Status = status, IsActive = true };
            int first = (int)await api.Post(controller + "/Create", Auth(0, day.AddHours(9), "Approved"));
            int second = (int)await api.Post(controller + "/Create", Auth(0, day.AddDays(1).AddHours(18), "Approved"));
            int later = (int)await api.Post(controller + "/Create", Auth(0, day.AddDays(40), "Approved"));

            // The window ends on day+1 and the second record sits at 18:00 that day, so the end
            // date counts the whole day. The record forty days on falls outside the window.
            string list = $"{controller}/List/StartDate/EndDate/PageNum/PageSize?startDate={day:yyyy-MM-dd}&endDate={day.AddDays(1):yyyy-MM-dd}";
            Assert.Equal(new[] { first, second }, (await api.Get(list + "&pageNum=1&pageSize=10")).Select(r => (int)r["Id"]));
            // Page 2 with page size 1 returns the second record, so pages are numbered from 1.
            Assert.Equal(second, (int)Assert.Single(await api.Get(list + "&pageNum=2&pageSize=1"))["Id"]);

            Assert.True((bool)await api.Post(controller + "/Update", Auth(first, day.AddHours(9), "Rejected")));
            var row = await api.Get(controller + "/Get?id=" + first);
            Assert.Equal("Rejected", (string)row["Status"]);
            Assert.Equal(4, (int)row["AuthId"]);

            // A body missing the required fields must come back with an error rather than an id.
            Assert.NotNull((await api.Send(HttpMethod.Post, controller + "/Create", new { RefId = 0, Type = "Issue" })).Error);

            Assert.True((bool)await api.Delete(controller + "/Delete?Id=" + first));
            Assert.Equal(JTokenType.Null, (await api.Get(controller + "/Get?id=" + first)).Type);
            Assert.Equal(new[] { second }, (await api.Get(list + "&pageNum=1&pageSize=10")).Select(r => (int)r["Id"]));
        }

        [Fact]
        public void StockOutSubDetailsCreateUpdateGetListDelete()
        {
            var bl = new StockOutSubDetailsTDBL();
            int master = Random.Shared.Next(1000, int.MaxValue);
            var line = new StockOutSubDetailsTDDTO { MasterId = master, DetailId = 5, SubMasterId = 6, Percentage = 6m, Amount = 3m, Type = "CGST", IsActive = true };
            line.Id = bl.Create(line);
            Assert.True(line.Id > 0);
            line.Type = "IGST";
            Assert.True(bl.Update(line));
            Assert.Equal("IGST", bl.GetById(line.Id).Type);
            Assert.Contains(bl.List(), l => l.Id == line.Id && l.MasterId == master);
            // The window runs from yesterday to tomorrow around the creation day. Page 1 of size
            // 10 is enough because master is random and holds only this line.
            Assert.Equal(new[] { line.Id }, bl.ListStockOutSubDetailsTDByStockOutMasterTMId(master, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), 1, 10).Select(l => l.Id));

            // A line carrying nothing but a MasterId is expected to throw.
            Assert.ThrowsAny<Exception>(() => bl.Create(new StockOutSubDetailsTDDTO { MasterId = master }));

            Assert.True(bl.Delete(line.Id));
            Assert.Null(bl.GetById(line.Id));
        }
    }
}
