using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace TradePumpNet.Tests
{
    /// <summary>
    /// Runs the host stand-in from the test output as a process and reads what it prints.
    /// </summary>
    class Host : IDisposable
    {
        readonly Process _process;

        public Host(String quotes = null)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "NstHost.dll"));
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            if (quotes != null)
                info.Environment["TRADEPUMP_QUOTES"] = quotes;
            _process = Process.Start(info);
        }

        /// <summary>
        /// Types a line and returns what the host printed up to the line with its result.
        /// </summary>
        public List<String> Type(String line)
        {
            _process.StandardInput.WriteLine(line);
            return ReadUntil(l => l.StartsWith(line + " -> "));
        }

        public List<String> ReadUntil(Func<String, bool> last)
        {
            List<String> lines = new List<String>();
            do
            {
                Task<String> read = _process.StandardOutput.ReadLineAsync();
                Assert.True(read.Wait(30000), "the host printed nothing");
                Assert.NotNull(read.Result);
                lines.Add(read.Result);
            }
            while (!last(lines[lines.Count - 1]));
            return lines;
        }

        public void Dispose()
        {
            _process.Kill();
            _process.Dispose();
        }
    }
}
