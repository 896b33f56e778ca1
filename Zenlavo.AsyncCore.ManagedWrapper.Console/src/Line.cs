/*
 * Defines a console line as a timestamped sequence of text ranges, each with an optional colour,
 * plus the list-backed implementation the results use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    public interface ILine:IEnumerable<IRange>
    {
        DateTime Date { get; }
    }

    public interface IRange
    {
        string Data { get; }
        Color? Color { get; }
    }

    internal class Line: ILine
    {
        public List<IRange> Ranges { get; }
        /// <summary>
        /// Stamped with the local time when the line object is created, not when it is shown.
        /// </summary>
        public DateTime Date { get; } = DateTime.Now;

        public Line(List<IRange> ranges)
        {
            Ranges = ranges;
        }

        public IEnumerator<IRange> GetEnumerator()
        {
            return Ranges.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            // Joins the range texts with no separator and drops the colours.
            return string.Join("", Ranges.Select(f=>f.Data));
        }
    }
}
