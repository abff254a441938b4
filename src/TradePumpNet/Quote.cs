/*
 * One tick. OnTick writes its TimeStamp, Bid and Vol into a chart row.
 */
using System;

namespace TradePumpNet
{
    public class Quote
    {
        public double Bid = 0;
        public double Ask = 0;
        public int Vol = 0;
        public String Symbol = "";
        public DateTime TimeStamp = DateTime.MinValue;
        
        public Quote()
        {
        }
    }
}
