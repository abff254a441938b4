using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using RGiesecke.DllExport;
using TradePumpNet;

namespace TradePumpNet
{
internal static class UnmanagedExports
{
    /// <summary>
    /// Created lazily by Startup on the first ticker request and kept for the life of the process.
    /// </summary>
    static Datapump _pump = null;

    [DllImport("NSTFeed.dll", EntryPoint = "NSTSETUPDATA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern int NSTSETUPDATA(
    [MarshalAs(UnmanagedType.LPStr)] string ticker, //; { Ticker or Symbol }
    [MarshalAs(UnmanagedType.LPStr)] string description, //; { Title or description which is displayed in plot window }
    float barInterval, //; { defines the type of series. 0 all ticks, -1 - 1Sec bar, -2 - 2 Sec bar, 60 - 1 min bar interval, -86400 - Daily bar }
    int numColumns,//; { the number of columns of the row which contains the row's Date/Time
    [MarshalAs(UnmanagedType.LPStr)] string category, //; { Chart sheet category. Sheets are put under category tab in TradeStation}
    double firstDateAvailable //; {if there is historical data, the available date/time in visual basic date format; set to zero if not known}
    );

    [DllImport("NSTFeed.dll", EntryPoint = "NSTSETLABEL", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern int NSTSETLABEL(
    [MarshalAs(UnmanagedType.LPStr)] string ticker, // ;{ same ticker as NSTSETUPDATA }
    float barInterval, //; { same barinterval as NSTSETUPDATA }
    int col, //; { column index of the row with label }
    [MarshalAs(UnmanagedType.LPStr)] string label //; { label of the column }
    );

    [DllImport("NSTFeed.dll", EntryPoint = "NSTSETVALUE", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern int NSTSETVALUE(
        [MarshalAs(UnmanagedType.LPStr)] string ticker,//;   { same ticker as NSTSETUPDATA }
        float barInterval,//;    { same barinterval as NSTSETUPDATA }
        int col,// ;         { column index }
        double val //;         { value }
        );

    [DllImport("NSTFeed.dll", EntryPoint = "NSTCOMMITROW", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern int NSTCOMMITROW(
     [MarshalAs(UnmanagedType.LPStr)]string ticker,//;    { same ticker as NSTSETUPDATA }
     float barInterval//;    { same barinterval as NSTSETUPDATA }
    );

    [DllImport("NSTFeed.dll", EntryPoint = "SetDataFeedhwnd", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern void SetDataFeedhwnd(
        int hWnd //; { window handle, i.e. this parameter will contain the EXE's hWnd }
    );

    [DllImport("NSTFeed.dll", EntryPoint = "UpdatePercent", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern void UpdatePercent(
       int Percent//;  { undocumented }
    );

    [DllImport("NSTFeed.dll", EntryPoint = "RequireUserIDPassword", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern void RequireUserIDPassword();//;  { undocumented }

    [DllImport("NSTFeed.dll", EntryPoint = "GetUserIDPassword", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern void GetUserIDPassword(
         ref string UserID, //; { user ID is returned in this variable }
         ref string Password // ; { password is returned in this variable }
    );

    /// <summary>
    /// Exported with stdcall so the host can call it by name; the credentials are not stored, and 1
    /// is always returned.
    /// </summary>
    [DllExport("UserIDPasswordChanged",CallingConvention = CallingConvention.StdCall)]
    private static int UserIDPasswordChanged(
        String user, //New user name
        String pass)// New user password
    {
        Logger.Log("UserIDPasswordChanged",EventLogEntryType.Information);
        return 1;
    }
    /// <summary>
    /// Exported by name for the host; returns 1 on success and 0 on any exception, matching the NST
    /// convention.
    /// </summary>
    [DllExport("RemoveTicker", CallingConvention = CallingConvention.StdCall)]
    private static int RemoveTicker(
        [MarshalAs(UnmanagedType.LPStr)] string ticker,
        float barInterval)
    {
        Logger.Log("RemoveTicker", EventLogEntryType.Information);
        try{
        Startup();
        // The incoming interval is truncated to an integer before the sign flip, so -1 becomes 1.0
        // and 60 becomes -60.0; the same value must be used here as in RequestTicker or no chart
        // will match.
        float realInterval = (int)barInterval * -1;
        Logger.Log("Request Ticker:", EventLogEntryType.Information);
        _pump.RemoveSymbol(ticker, (int)realInterval);
        return 1;
    }
       
      catch (Exception e)
        {
            
                Logger.Log(e);
                return 0;
            
        }
    }
    [DllExport("RequestTicker", CallingConvention = CallingConvention.StdCall)]
    private static int RequestTicker(
        [MarshalAs(UnmanagedType.LPStr)] string ticker, //Possible Dataloadn symbolname like IBM, AAPL, EUR/USD etc. Must be assigned.
        [MarshalAs(UnmanagedType.LPStr)] string description,//Description of data or title of data. Must be assigned
        [MarshalAs(UnmanagedType.LPStr)] string category, //In TS, data are displayed in tabs. If null, the char of the data will exposed in stock/future tab. Otherwise, a new tab with user choosen name.
        double startdate,  // The first date of data loaded
        float BarInterval,// 0 all ticks, -1 - 1Sec bar, -2 - 2 Sec bar, 60 - 1 min bar interval, -86400 - Daily bar
        [MarshalAs(UnmanagedType.LPStr)] string ColumnNames)//Column Name. The total column is 2+n (n is the number for user specified column). The first two columns are for Date/Time of bar and the value used for Bar charting. Must be assigned with column name with /separator.
    {
        Logger.Log("RequestTicker:"+ticker+ "StartDate:"+startdate.ToString()+ " Bar Interval:"+BarInterval+" ColumnNames:"+ColumnNames, EventLogEntryType.Information);
        try
        {
            Startup();
            // Must match the three labels set below and the three values written per row in
            // Datapump.OnTick.
            int numColumns = 3;
            // Same conversion as in RemoveTicker: a fractional interval such as 0.5 truncates to
            // 0, and -86400 becomes 86400, which then names the series in every later NST call.
            float realInterval = (int)BarInterval * -1;
            Logger.Log("Request Ticker:", EventLogEntryType.Information);
            Logger.Log(ticker, EventLogEntryType.Information);
            // NSTFeed reports failure as 0; each setup step stops at the first failure and the
            // ticker is never added to the pump.
            if (NSTSETUPDATA(ticker, description, realInterval, numColumns, category, startdate) == 0)
            {
                Logger.Log("Error Requiest Ticker:NSTSETUPDATA", EventLogEntryType.Error);
                return 0;
            }
            // Column indexes start at 1; column 1 carries the date/time as an OLE Automation date.
            if (NSTSETLABEL(ticker, realInterval, 1, "Date/Time") == 0)
            {
                Logger.Log("Error Requiest Ticker:NSTSETLABEL", EventLogEntryType.Error);
                return 0;
            }
            if (NSTSETLABEL(ticker, realInterval, 2, "Close") == 0)
            {
                Logger.Log("Error Requiest Ticker:NSTSETLABEL", EventLogEntryType.Error);
                return 0;
            }
             if (NSTSETLABEL(ticker, realInterval, 3, "Volume") == 0)
            {
                Logger.Log("Error Requiest Ticker:NSTSETLABEL", EventLogEntryType.Error);
                return 0;
            }
            // The pump receives the interval as passed in, not the negated value used for the
            // series and for AddSymbol.
            _pump.GetBars(ticker, startdate, (int)BarInterval);
            UpdatePercent(100);
            Logger.Log("Finished getting tick:", EventLogEntryType.Information);
        
            // Registered only after setup succeeds, so quotes are pushed only to series the host
            // already knows.
            _pump.AddSymbol(ticker,(int)realInterval);
            
            return 1;
        }
        catch (Exception e)
        {
            Logger.Log(e);
            return 0;
        }
    }
    /// <summary>
    /// Not locked, so two first calls arriving at once on different threads could each create a
    /// pump.
    /// </summary>
    private static void Startup()
    {
        if (_pump == null)
        {
            _pump = new Datapump();
            _pump.Start();
        }
    }
}
}
