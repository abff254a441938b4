/*
 * Checks that Logger.LogLevel filters by severity: three marked entries are logged at the Warning
 * level and read back from TradePumpNet.log beside the Logger assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using TradePumpNet;
using Xunit;

namespace TradePumpNet.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void LogLevelLetsThroughOnlyEntriesAtLeastAsSevere()
        {
            // A fresh GUID marks this run's entries, so text left in the log by earlier runs can't
            // pass or fail the assertions.
            String mark = Guid.NewGuid().ToString();
            EventLogEntryType level = Logger.LogLevel;
            try
            {
                Logger.LogLevel = EventLogEntryType.Warning;
                Logger.Log("info " + mark);
                Logger.Log("warning " + mark, EventLogEntryType.Warning);
                Logger.Log(new Exception("error " + mark));
            }
            finally
            {
                // LogLevel is static, so it is restored in finally to leave other tests' logging
                // unchanged.
                Logger.LogLevel = level;
            }
            String log = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(Logger).Assembly.Location), "TradePumpNet.log"));
            Assert.DoesNotContain("info " + mark, log);
            Assert.Contains("warning " + mark, log);
            Assert.Contains("error " + mark, log);
        }
    }
}
