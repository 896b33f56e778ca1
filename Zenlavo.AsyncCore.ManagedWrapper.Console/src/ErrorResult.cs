/*
 * Wraps a plain error text as a console result that yields a single red line and has nothing to
 * release on dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    internal class ErrorResult : IConsoleResult
    {
        public string Message {get;}

        public ErrorResult(string message)
        {
            Message = message;
        }
        public IEnumerator<ILine> GetEnumerator()
        {
            // A new list is built on each call, so the result can be enumerated repeatedly, each
            // time with a fresh Date.
            return new List<Line>
            {
                new Line(new List<Range> { new Range(Message, Colors.Red) }.Cast<IRange>().ToList())
            }.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}
