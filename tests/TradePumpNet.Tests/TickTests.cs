using System;
using System.Globalization;
using System.IO;
using Xunit;

namespace TradePumpNet.Tests
{
    public class TickTests
    {
        [Fact]
        public void QuotesBecomeRowsOfTheChartsOfTheirSymbol()
        {
            // The file is created empty, so any starting offset taken from its length is 0 and
            // every line appended later is new.
            String quotes = Path.GetTempFileName();
            String eurusd = "EURUSD,2026-12-13 10:00:01,1.0832,1.0834,100\n";
            // Expected values trace the quote line: the time becomes its OLE Automation date in
            // G15, Close is the bid 1.0832 and Volume is 100.
            String values = " Date/Time=" + new DateTime(2026, 12, 13, 10, 0, 1).ToOADate().ToString("G15", CultureInfo.InvariantCulture) + " Close=1.0832 Volume=100";
            try
            {
                using (Host host = new Host(quotes))
                {
                    host.Type("request EURUSD 60");
                    host.Type("request EURUSD 60");
                    host.Type("request EURUSD 0");
                    // Rows of the unrequested GBPUSD and eurusd (case counts) would come before the
                    // EURUSD rows; the second request of a chart adds no second row.
                    File.AppendAllText(quotes, "GBPUSD,2026-12-13 10:00:01,1.27,1.28,5\neurusd,2026-12-13 10:00:01,1.0832,1.0834,100\n" + eurusd);
                    // The 60 request shows up as chart -60, the negated interval seen in the
                    // request test.
                    Assert.Equal(new[] { "row EURUSD -60" + values, "row EURUSD 0" + values }, host.ReadUntil(l => l.StartsWith("row EURUSD 0 ")));
                    // Removal by lowercase eurusd is expected to stop the EURUSD 60 chart.
                    host.Type("remove eurusd 60");
                    File.AppendAllText(quotes, eurusd);
                    Assert.Equal(new[] { "row EURUSD 0" + values }, host.ReadUntil(l => l.StartsWith("row EURUSD 0 ")));
                }
            }
            finally
            {
                // Deleting in finally removes the temp file even when an assertion fails.
                File.Delete(quotes);
            }
        }
    }
}
