using System.Collections.Generic;
using Calvavik.Tiltak.Entities.Helpers;
using Xunit;

namespace Calvavik.Tiltak.Tests
{
    public class PagedListTests
    {
        [Theory]
        [InlineData(45, 2, 20, true)]   // a middle page
        [InlineData(45, 3, 20, false)]  // the last page
        [InlineData(40, 2, 20, false)]  // a last page that is exactly full
        [InlineData(0, 1, 20, false)]   // an empty result
        public void HasNextOnlyBeforeTheLastPage(int count, int page, int size, bool hasNext)
        {
            var list = new PagedList<int>(new List<int> { 1, 2 }, count, page, size);
            Assert.Equal(hasNext, list.HasNext);
            Assert.Equal(page, list.CurrentPage);
            Assert.Equal(new[] { 1, 2 }, list);
        }
    }
}
