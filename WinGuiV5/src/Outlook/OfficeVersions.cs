/*
 * Records which Office, Word, Excel and PowerPoint builds are flagged, by release and by X86 or
 * X64 width, plus an optional free-text Version, and turns them into a list of labels. A caller
 * sets the flags first, then calls GetResult, which reads every flag in a fixed order: product
 * group, then release, then width. Version, when not empty, is appended last.
 */
using System.Collections.Generic;

namespace WinGuiV5.Outlook
{
    public class OfficeVersions
    {
        /// <summary>
        /// Each flag maps to one label in GetResult, spelled exactly as the property name.
        /// </summary>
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
        /// Defaults to empty, so GetResult leaves it out unless a caller assigns a value.
        /// </summary>
        public string Version { get; set; } = string.Empty;

        /// <summary>
        /// Example: with Word2013X64 and Excel2010X86 true and Version "abc", the result is
        /// ["Word2013X64", "Excel2010X86", "abc"]. With nothing set, the result is an empty list.
        /// </summary>
        public List<string> GetResult()
        {
            // A new list is built on every call, so repeated calls return independent lists.
            var result = new List<string>();
            if(Office2010X86)
                result.Add("Office2010X86");
            if (Office2010X64)
                result.Add("Office2010X64");
            if (Office2013X86)
                result.Add("Office2013X86");
            if (Office2013X64)
                result.Add("Office2013X64");
            if (Office2016X86)
                result.Add("Office2016X86");
            if (Office2016X64)
                result.Add("Office2016X64");


            if (Word2010X86)
                result.Add("Word2010X86");
            if (Word2010X64)
                result.Add("Word2010X64");
            if (Word2013X86)
                result.Add("Word2013X86");
            if (Word2013X64)
                result.Add("Word2013X64");
            if (Word2016X86)
                result.Add("Word2016X86");
            if (Word2016X64)
                result.Add("Word2016X64");

            if (Excel2010X86)
                result.Add("Excel2010X86");
            if (Excel2010X64)
                result.Add("Excel2010X64");
            if (Excel2013X86)
                result.Add("Excel2013X86");
            if (Excel2013X64)
                result.Add("Excel2013X64");
            if (Excel2016X86)
                result.Add("Excel2016X86");
            if (Excel2016X64)
                result.Add("Excel2016X64");

            if (PowerPoint2010X86)
                result.Add("PowerPoint2010X86");
            if (PowerPoint2010X64)
                result.Add("PowerPoint2010X64");
            if (PowerPoint2013X86)
                result.Add("PowerPoint2013X86");
            if (PowerPoint2013X64)
                result.Add("PowerPoint2013X64");
            if (PowerPoint2016X86)
                result.Add("PowerPoint2016X86");
            if (PowerPoint2016X64)
                result.Add("PowerPoint2016X64");

            // The comparison is ordinal against the empty string. A whitespace-only value is still
            // added, and so is a null, since null differs from string.Empty.
            if (Version != string.Empty)
                result.Add(Version);


            return result;
        }
    }
}
