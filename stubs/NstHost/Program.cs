// Stand-in for the charting host that loads TradePumpNet.dll, and no more: it finds each entry
// point by its DllExport export name, as the host finds it in the DLL's export table, and calls
// it for each line typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using RGiesecke.DllExport;
using TradePumpNet;

namespace NstHost
{
    class Program
    {
        static void Main()
        {
            var exports = typeof(UnmanagedExports).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(m => m.GetCustomAttribute<DllExportAttribute>() != null)
                .ToDictionary(m => m.GetCustomAttribute<DllExportAttribute>().ExportName);
            String line;
            while ((line = Console.ReadLine()) != null)
            {
                String[] words = line.Split(' ');
                String name;
                Object[] args;
                switch (words.Length == 3 ? words[0] : "")
                {
                    case "login":
                        name = "UserIDPasswordChanged";
                        args = new Object[] { words[1], words[2] };
                        break;
                    case "request":
                        name = "RequestTicker";
                        args = new Object[] { words[1], words[1], "", DateTime.Today.ToOADate(), Single.Parse(words[2], CultureInfo.InvariantCulture), "Date/Time,Close,Volume" };
                        break;
                    case "remove":
                        name = "RemoveTicker";
                        args = new Object[] { words[1], Single.Parse(words[2], CultureInfo.InvariantCulture) };
                        break;
                    default:
                        Console.WriteLine("type: login USER PASS, request TICKER INTERVAL or remove TICKER INTERVAL");
                        continue;
                }
                Console.WriteLine(line + " -> " + exports[name].Invoke(null, args));
            }
        }
    }
}
