/*
 * Turns each core message from a message source into one coloured console line, lazily as the
 * caller enumerates. A line holds the topic type in dark cyan, the nonzero topic ids in
 * parentheses, and the message text, which is shown in red when the message has an Error property
 * with a non-null value. Disposing the result disposes the source.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    internal class ConsoleResult : IConsoleResult
    {
        private ICoreMessageEnumerable Source {get;}

        public ConsoleResult(ICoreMessageEnumerable source)
        {
            Source = source;
        }

        private ILine ToLine(MessageResult result)
        {
            List<IRange> list = new List<IRange> {new Range(result.Topic.Type.ToString(), Colors.DarkCyan), new Range(" ")};

            // This block runs only when at least one id is nonzero, so the trailing ", " removed
            // below always exists; UserspaceId 5 and Id 7 give (UserspaceId: 5, Id: 7).
            if (result.Topic.UserspaceId != 0 || result.Topic.TresorId != 0 || result.Topic.Id != 0 || result.Topic.Id2 != 0 || result.Topic.QueryId != 0)
            {
                StringBuilder message = new StringBuilder();
                message.Append("(");
                if (result.Topic.UserspaceId != 0)
                {
                    message.Append($"UserspaceId: {result.Topic.UserspaceId}, ");
                }
                if (result.Topic.TresorId != 0)
                {
                    message.Append($"TresorId: {result.Topic.TresorId}, ");
                }
                if (result.Topic.Id != 0)
                {
                    message.Append($"Id: {result.Topic.Id}, ");
                }
                if (result.Topic.Id2 != 0)
                {
                    message.Append($"Id2: {result.Topic.Id2}, ");
                }
                if (result.Topic.QueryId != 0)
                {
                    message.Append($"QueryId: {result.Topic.QueryId}, ");
                }
                message.Remove(message.Length - 2, 2);
                message.Append(")");

                list.Add(new Range(message.ToString()));
                list.Add(new Range(" "));
            }

            // The Error property is looked up by reflection on the runtime type, so any message
            // type works; a null message yields a range with null text and no colour.
            list.Add(new Range(result.Message?.ToString(), result.Message?.GetType().GetProperty("Error")?.GetValue(result.Message) != null ? Colors.Red : (Color?)null));

            return new Line(list);
        }

        public IEnumerator<ILine> GetEnumerator()
        {
            // Select defers ToLine until each item is read, so a line is built only when the
            // source yields a message.
            return Source.Select(ToLine).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Source?.Dispose();
        }
    }
}
