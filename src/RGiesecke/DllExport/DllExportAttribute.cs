/*
 * Attribute that marks a method for export under ExportName with a chosen calling convention; the
 * one-argument constructor fills in StdCall.
 */
using System;
using System.Runtime.InteropServices;

namespace RGiesecke.DllExport
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    internal class DllExportAttribute : System.Attribute
    {
        /// <summary>
        /// Leaves ExportName null and CallingConvention at its enum default, so both must be set
        /// through the named properties.
        /// </summary>
        public DllExportAttribute()
        {
            
        }

        public DllExportAttribute(String exportName)
            : this(exportName, CallingConvention.StdCall)
        {
            
        }

        public DllExportAttribute(String exportName, CallingConvention callingConvention)
        {
            ExportName = exportName;
            CallingConvention = callingConvention;
        }

        public CallingConvention CallingConvention { get; set; }
        public String ExportName { get; set; }
    }
}
