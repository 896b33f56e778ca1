/*
 * Holds one flag for each Office, Word, Excel and PowerPoint build (2010, 2013 or 2016, x86 or
 * x64) and turns the set flags into a list of names.
 */
using System.Collections.Generic;

namespace WinGuiV5.Outlook
{
    /// <summary>
    /// All 24 flags start false, so a new instance yields an empty list until some flags are set.
    /// </summary>
    public class OfficeVersions
    {
        public bool Office2010X86 { get; set; }
        public bool Office2010X64 { get; set; }
        public bool Office2013X86 { get; set; }
        public bool Office2013X64 { get; set; }
        public bool Office2016X86 { get; set; }
        public bool Office2016X64 { get; set; }

        public bool Word2010X86 { get; set; }
        public bool Word2010X64 { get; set; }
        public bool Word2013X86 { get; set; }
        public bool Word2013X64 { get; set; }
        public bool Word2016X86 { get; set; }
        public bool Word2016X64 { get; set; }

        public bool Excel2010X86 { get; set; }
        public bool Excel2010X64 { get; set; }
        public bool Excel2013X86 { get; set; }
        public bool Excel2013X64 { get; set; }
        public bool Excel2016X86 { get; set; }
        public bool Excel2016X64 { get; set; }

        public bool PowerPoint2010X86 { get; set; }
        public bool PowerPoint2010X64 { get; set; }
        public bool PowerPoint2013X86 { get; set; }
        public bool PowerPoint2013X64 { get; set; }
        public bool PowerPoint2016X86 { get; set; }
        public bool PowerPoint2016X64 { get; set; }

        /// <summary>
        /// Checks each of the 24 flags in a fixed order and adds the property's own name for each
        /// one that is set. The order is Office, Word, Excel, PowerPoint; within each product it
        /// runs 2010, 2013, 2016, with x86 before x64. With only Word2013X64 and Excel2010X86 set,
        /// the result is "Word2013X64" then "Excel2010X86". With no flags set it is an empty list,
        /// not null.
        /// </summary>
        public List<string> GetResult()
        {
            System.Collections.Generic.List<string> result = new List<string>();

            if (Office2010X86) result.Add("Office2010X86");
            if (Office2010X64) result.Add("Office2010X64");
            if (Office2013X86) result.Add("Office2013X86");
            if (Office2013X64) result.Add("Office2013X64");
            if (Office2016X86) result.Add("Office2016X86");
            if (Office2016X64) result.Add("Office2016X64");

            if (Word2010X86) result.Add("Word2010X86");
            if (Word2010X64) result.Add("Word2010X64");
            if (Word2013X86) result.Add("Word2013X86");
            if (Word2013X64) result.Add("Word2013X64");
            if (Word2016X86) result.Add("Word2016X86");
            if (Word2016X64) result.Add("Word2016X64");

            if (Excel2010X86) result.Add("Excel2010X86");
            if (Excel2010X64) result.Add("Excel2010X64");
            if (Excel2013X86) result.Add("Excel2013X86");
            if (Excel2013X64) result.Add("Excel2013X64");
            if (Excel2016X86) result.Add("Excel2016X86");
            if (Excel2016X64) result.Add("Excel2016X64");

            if (PowerPoint2010X86) result.Add("PowerPoint2010X86");
            if (PowerPoint2010X64) result.Add("PowerPoint2010X64");
            if (PowerPoint2013X86) result.Add("PowerPoint2013X86");
            if (PowerPoint2013X64) result.Add("PowerPoint2013X64");
            if (PowerPoint2016X86) result.Add("PowerPoint2016X86");
            if (PowerPoint2016X64) result.Add("PowerPoint2016X64");

            return result;
        }
    }
}
