/*
 * One subscription: a symbol and the interval its rows go to.
 */
using System;

namespace TradePumpNet
{
    class Chart
    {
        public int Interval;
        public String Symbol = "";
    }
}
