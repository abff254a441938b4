/*
 * Holds a lock-guarded list of symbol and interval subscriptions and turns incoming quotes into
 * rows for the external feed. Start creates a QuoteFeed and hooks OnTick to its Ticks event.
 * AddSymbol and RemoveSymbol edit the list, and OnTick reads it under the same lock. For every
 * matching subscription, OnTick fills three columns and then commits the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TradePumpNet
{
    public class Datapump
    {
   
        ~Datapump()
        {
         
        }

        /// <summary>
        /// Keyed by Symbol plus Interval; AddSymbol keeps pairs unique, so a quote writes at most
        /// one row per interval.
        /// </summary>
        List<Chart> listenForSymbols = new List<Chart>();
        private readonly Object _lock = new Object();
        /// <summary>
        ///  Event loop. Called when new ticks arrive.  We are passing an array for E because there may be more than
        ///  one new tick.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void OnTick(Object sender, List<Quote> e)
        {

            // Taking the same lock as AddSymbol and RemoveSymbol keeps the list from changing
            // while it is being enumerated.
            lock (_lock)
            {
                foreach(var item in e)
               {
                // Symbol matching here is exact and case-sensitive. Example: a quote for "IBM"
                // matches the "IBM" entries for intervals 60 and 1, and writes one row to each.
                IEnumerable<Chart> charts = listenForSymbols.Where(c => c.Symbol == item.Symbol);
                if (charts != null)
                {

                    foreach (var chart in charts)
                    {
                        // Columns 1, 2 and 3 line up with the Date/Time, Close and Volume labels
                        // that RequestTicker sets, so a row must be filled in that order before
                        // NSTCOMMITROW.
                        UnmanagedExports.NSTSETVALUE(chart.Symbol, chart.Interval, 1, item.TimeStamp.ToOADate());
                        UnmanagedExports.NSTSETVALUE(chart.Symbol, chart.Interval, 2, item.Bid);
                        UnmanagedExports.NSTSETVALUE(chart.Symbol, chart.Interval, 3, item.Vol);
                        UnmanagedExports.NSTCOMMITROW(chart.Symbol,chart.Interval);
                    }
                }
            }
            }
        }

        public void Start()
        {
            Logger.Log("Start Pump");
            // The feed's Ticks event is what drives OnTick; nothing is written to the feed before
            // Start runs.
            QuoteFeed feed = new QuoteFeed();
            feed.Ticks += OnTick;
            feed.Start();
        }
        /// <summary>
        /// julianStartDate is an OLE Automation date; this method only logs the request and loads
        /// no bars.
        /// </summary>
        public void GetBars(String ticker, double julianStartDate, int interval)
        {
            Logger.Log("GetBars(" + ticker + "," + DateTime.FromOADate(julianStartDate).ToString("G") + "," + interval.ToString() + ")");
        }

        public void AddSymbol(String ticker, int interval)
        {
            lock (_lock)
            {
                if (!listenForSymbols.Any(s => s.Symbol == ticker && s.Interval == interval))
                {
                    Chart chart = new Chart();
                    chart.Symbol = ticker;
                    chart.Interval = interval;
                    listenForSymbols.Add(chart);
                    Logger.Log("Added Symbol:" + ticker + " interval:"+interval.ToString());
                } 
            }
        }

        public void RemoveSymbol(String ticker, int interval)
        {
            lock (_lock)
            {
                
                // Matching ignores case under the current culture, unlike the exact comparison
                // that AddSymbol uses for duplicates. The log line below is written whether or not
                // anything was removed.
                if (listenForSymbols.Any(s => s.Symbol.Equals(ticker, StringComparison.CurrentCultureIgnoreCase) && s.Interval == interval))
                {
                    listenForSymbols.RemoveAll(s => s.Symbol.Equals(ticker, StringComparison.CurrentCultureIgnoreCase) && s.Interval.Equals(interval));
                }
                Logger.Log("Remove Symbol:" + ticker + " interval:" + interval.ToString());
                
                }
        }
        
        
    }
}
