using System;
using Xunit;

namespace TradePumpNet.Tests
{
    public class EntryPointTests
    {
        [Fact]
        public void LoginReturnsOne()
        {
            using (Host host = new Host())
            {
                Assert.Equal(new[] { "login alice secret -> 1" }, host.Type("login alice secret"));
            }
        }

        [Fact]
        public void RequestSetsUpTheSeriesUnderTheNegatedIntervalOrReturnsZero()
        {
            using (Host host = new Host())
            {
                Assert.Equal(new[] { "series EURUSD -60 columns 3", "percent 100", "request EURUSD 60 -> 1" }, host.Type("request EURUSD 60"));
                // Two spaces leave an empty middle word, so the line still splits into three words
                // and reaches RequestTicker; the expected result is 0 with nothing printed before
                // it.
                Assert.Equal(new[] { "request  60 -> 0" }, host.Type("request  60"));
            }
        }

        [Fact]
        public void RemoveReturnsOne()
        {
            using (Host host = new Host())
            {
                // The chart is requested first so the removal has a series to act on, and reading
                // the request's output keeps it from coming before the removal's result.
                host.Type("request EURUSD 60");
                Assert.Equal(new[] { "remove EURUSD 60 -> 1" }, host.Type("remove EURUSD 60"));
            }
        }
    }
}
