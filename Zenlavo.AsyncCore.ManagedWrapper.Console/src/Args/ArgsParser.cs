/*
 * Splits a command line into a leading command word and a dictionary of hyphen-prefixed options by
 * firing each character as a trigger on a Stateless state machine. CreateStateMachine sets which
 * characters each state accepts. Parse adds entry and exit actions that grow one shared
 * StringBuilder and move its text into the command, the current key or the dictionary as states
 * change. For example, run -a -b "x y" gives command run, with a mapped to an empty string and b
 * to x y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stateless;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console.Args
{
    internal enum State
    {
        Command,
        Start,
        Option,
        Value,
        Quote,
        Esc,
        End
    }

    /// <summary>
    /// Character triggers hold their own char codes, so Parse maps a char to a trigger by casting,
    /// and Quote's entry actions cast the trigger back to append it; the negative values can never
    /// match a char.
    /// </summary>
    internal enum Trigger
    {
        Space = ' ',
        Hyphen = '-',
        QuotationMark = '"',
        BackSlash = '\\',

        OtherChar = -1,
        EOL = -2
    }

    internal static class ArgsParser
    {
        /// <summary>
        /// A trigger with no transition in the current state is refused by Stateless; for example,
        /// two spaces after a value fail because Start accepts only a hyphen or EOL.
        /// </summary>
        public static StateMachine<State, Trigger> CreateStateMachine(Func<bool> emptyValueCheck)
        {
            StateMachine<State, Trigger> machine = new StateMachine<State, Trigger>(State.Command);

            machine.Configure(State.Command)
                .PermitReentry(Trigger.OtherChar);
            machine.Configure(State.Command)
                .Permit(Trigger.Space, State.Start);
            machine.Configure(State.Command)
                .Permit(Trigger.EOL, State.End);

            machine.Configure(State.Start)
                .Permit(Trigger.Hyphen, State.Option);
            machine.Configure(State.Start)
                .Permit(Trigger.EOL, State.End);

            machine.Configure(State.Option)
                .Permit(Trigger.Space, State.Value);
            machine.Configure(State.Option)
                .PermitReentry(Trigger.OtherChar);
            machine.Configure(State.Option)
                .Permit(Trigger.EOL, State.End);

            // A hyphen ends a value only while nothing has been collected, which makes the
            // previous option a flag; in a non-empty unquoted value such as a-b the guard fails
            // and parsing stops.
            machine.Configure(State.Value)
                .PermitIf(Trigger.Hyphen, State.Option, emptyValueCheck, "Empty value.");
            machine.Configure(State.Value)
                .Permit(Trigger.Space, State.Start);
            machine.Configure(State.Value)
                .Permit(Trigger.QuotationMark, State.Quote);
            machine.Configure(State.Value)
                .PermitReentry(Trigger.OtherChar);
            machine.Configure(State.Value)
                .Permit(Trigger.EOL, State.End);

            // Spaces and hyphens inside quotes are kept as text, and since Quote has no EOL
            // transition an unclosed quote fails at the end of input.
            machine.Configure(State.Quote)
                .Permit(Trigger.QuotationMark, State.Value);
            machine.Configure(State.Quote)
                .Permit(Trigger.BackSlash, State.Esc);
            machine.Configure(State.Quote)
                .PermitReentry(Trigger.Hyphen);
            machine.Configure(State.Quote)
                .PermitReentry(Trigger.Space);
            machine.Configure(State.Quote)
                .PermitReentry(Trigger.OtherChar);

            // Only a backslash or a quotation mark may follow a backslash, and both are kept
            // literally.
            machine.Configure(State.Esc)
                .Permit(Trigger.BackSlash, State.Quote);
            machine.Configure(State.Esc)
                .Permit(Trigger.QuotationMark, State.Quote);

            return machine;
        }

        /// <summary>
        /// A repeated option keeps its last value, and an empty string gives an empty command and
        /// no options.
        /// </summary>
        public static IDictionary<string, string> Parse(string str, out string command)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            StringBuilder value = new StringBuilder();
            string key = null;
            string cmd = null;

            // The lambda captures the variable value, so the guard tests whichever new
            // StringBuilder the exit actions last assigned.
            StateMachine<State, Trigger> stateMachine = CreateStateMachine(() => value.Length == 0);

            stateMachine.Configure(State.Command)
                .OnEntryFrom(new StateMachine<State, Trigger>.TriggerWithParameters<char>(Trigger.OtherChar), (arg, tran) =>
                {
                    if (tran.IsReentry)
                        value.Append(arg);
                });
            // Stateless runs exit actions on reentry too, so only a real exit on space or EOL
            // moves the text into cmd and starts a new builder.
            stateMachine.Configure(State.Command)
                .OnExit(tran =>
                {
                    if (!tran.IsReentry)
                    {
                        cmd = value.ToString();
                        value = new StringBuilder();
                    }
                });

            stateMachine.Configure(State.Option)
                .OnEntryFrom(new StateMachine<State, Trigger>.TriggerWithParameters<char>(Trigger.OtherChar), (arg, tran) =>
                {
                    if (tran.IsReentry)
                        value.Append(arg);
                });
            stateMachine.Configure(State.Option)
                .OnExit(tran =>
                {
                    if (!tran.IsReentry)
                    {
                        key = value.ToString();
                        // An option that ends the input is stored here as a flag, because no Value
                        // state follows to store it.
                        if (tran.Destination != State.End)
                            value = new StringBuilder();
                        else
                            dic[key] = string.Empty;
                    }
                });

            stateMachine.Configure(State.Value)
                .OnEntryFrom(new StateMachine<State, Trigger>.TriggerWithParameters<char>(Trigger.OtherChar), (arg, tran) =>
                {
                    if (tran.IsReentry)
                        value.Append(arg);
                });
            // These exit actions choose their work by destination, and a move into Quote runs none
            // of them, so quoted and unquoted parts join: ab"c d" gives abc d.
            stateMachine.Configure(State.Value)
                .OnExit(tran =>
                {
                    if (tran.Destination == State.Option)
                    {
                        dic[key] = string.Empty;
                        value = new StringBuilder();
                    }
                });
            stateMachine.Configure(State.Value)
                .OnExit(tran =>
                {
                    if (tran.Destination == State.Start)
                    {
                        dic[key] = value.ToString();
                        value = new StringBuilder();
                    }
                });
            stateMachine.Configure(State.Value)
                .OnExit(tran =>
                {
                    if (tran.Destination == State.End)
                    {
                        dic[key] = value.ToString();
                    }
                });

            stateMachine.Configure(State.Quote)
                .OnEntry(tran =>
                {
                    if (tran.IsReentry && tran.Trigger != Trigger.OtherChar)
                        value.Append((char) tran.Trigger);
                });
            stateMachine.Configure(State.Quote)
                .OnEntryFrom(new StateMachine<State, Trigger>.TriggerWithParameters<char>(Trigger.OtherChar), (arg, tran) =>
                {
                    if (tran.IsReentry)
                        value.Append(arg);
                });
            // Coming from Esc, the trigger is the escaped backslash or quotation mark; the
            // backslash that led into Esc was never appended.
            stateMachine.Configure(State.Quote)
                .OnEntry(tran =>
                {
                    if (tran.Source == State.Esc)
                        value.Append((char) tran.Trigger);
                });

            foreach (char c in str)
            {
                // Letters, tabs and every other char without a defined trigger value become
                // OtherChar.
                Trigger trigger = Enum.IsDefined(typeof(Trigger), (Trigger) c) ? (Trigger) c : Trigger.OtherChar;
                stateMachine.Fire(new StateMachine<State, Trigger>.TriggerWithParameters<char>(trigger), c);
            }
            stateMachine.Fire(Trigger.EOL);

            if (!stateMachine.IsInState(State.End))
            {
                throw new InvalidOperationException($"Invalid final state: {stateMachine.State}");
            }

            command = cmd;
            return dic;
        }
    }
}
