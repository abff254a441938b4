// Stand-in for the live quote feed, which can't be had here: it follows the file named by
// TRADEPUMP_QUOTES and raises the quotes appended to it after Start, one
// Symbol,TimeStamp,Bid,Ask,Vol a line in the invariant culture, as a batch each time it reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace TradePumpNet
{
    class QuoteFeed
    {
        public event EventHandler<List<Quote>> Ticks;

        public void Start()
        {
            String path = Environment.GetEnvironmentVariable("TRADEPUMP_QUOTES");
            if (path == null)
                return;
            long read = File.Exists(path) ? new FileInfo(path).Length : 0;
            Thread thread = new Thread(() => Follow(path, read));
            thread.IsBackground = true;
            thread.Start();
        }

        void Follow(String path, long read)
        {
            while (true)
            {
                Thread.Sleep(100);
                try
                {
                    if (!File.Exists(path))
                        continue;
                    byte[] bytes;
                    using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    {
                        stream.Seek(read, SeekOrigin.Begin);
                        bytes = new byte[stream.Length - read];
                        stream.ReadExactly(bytes);
                    }
                    // Only whole lines are taken; the rest waits for the next read.
                    int end = Array.LastIndexOf(bytes, (byte)'\n') + 1;
                    read += end;
                    List<Quote> quotes = new List<Quote>();
                    foreach (String line in Encoding.UTF8.GetString(bytes, 0, end).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                    {
                        String[] fields = line.Split(',');
                        Quote quote = new Quote();
                        quote.Symbol = fields[0];
                        quote.TimeStamp = DateTime.Parse(fields[1], CultureInfo.InvariantCulture);
                        quote.Bid = Double.Parse(fields[2], CultureInfo.InvariantCulture);
                        quote.Ask = Double.Parse(fields[3], CultureInfo.InvariantCulture);
                        quote.Vol = Int32.Parse(fields[4], CultureInfo.InvariantCulture);
                        quotes.Add(quote);
                    }
                    if (quotes.Count > 0 && Ticks != null)
                        Ticks(this, quotes);
                }
                catch (Exception e)
                {
                    Logger.Log(e);
                }
            }
        }
    }
}
