/*
 * Static logger that appends lines to a file beside the executing assembly. Each overload passes
 * through a level filter first. Any exception from the file write is swallowed, so logging never
 * throws to its callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace TradePumpNet
{
    public class Logger
    {
        static EventLogEntryType _logLevel = EventLogEntryType.Information;
        public static EventLogEntryType LogLevel
        {
            get { return Logger._logLevel; }
            set { _logLevel = value; }
        }
        public static void Log(String Message, EventLogEntryType LogEntryType)
        {
            // The filter compares the numeric enum values. With the level at Information (4),
            // Error (1), Warning (2) and Information pass, while SuccessAudit (8) and FailureAudit
            // (16) are dropped.
            if (LogEntryType <= _logLevel)
            {
                try
                {
                    Logger.LogToFile(Message); 
                }
                catch
                {
                }
            }
        }

        public static void Log(Exception exc, EventLogEntryType LogEntryType)
        {
            if (LogEntryType <= _logLevel)
                Log(exc.ToString(), LogEntryType);
        }
        public static void Log(string msg)
        {
            Log(msg, EventLogEntryType.Information);
        }

        public static void Log(Exception exc)
        {
            Log(exc.ToString(), EventLogEntryType.Error);
        }

        public static void LogToFile(String line)
        {
            File.AppendAllLines(Path.Combine(GetCurrentExecutingDirectory(),"TradePumpNet.log"), new List<string>() { line });
        }
        private static string GetCurrentExecutingDirectory()
        {
            // CodeBase is a file URI, and Uri.LocalPath turns it into a local path before the
            // directory is taken.
            string executingAssemblyPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            return Path.GetDirectoryName(executingAssemblyPath);
        }
    }
}
