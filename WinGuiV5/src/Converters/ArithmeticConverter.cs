/*
 * Evaluates a small arithmetic expression, given as the binding parameter, over up to three bound
 * values named x, y and z, for use in a WPF multi-binding. The parameter is scanned once to record
 * each variable's signed value, the binary operators in order of appearance and which variables
 * sit inside parentheses. A second stage then combines them, either through a branch for each
 * parenthesised pair or strictly left to right. Any parse or indexing failure is logged and gives
 * 0.0.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Microsoft.Win32;
using WinGuiV5;
using System.Linq;

namespace WinGuiV5.Converters
{
    public class ArithmeticConverter : IMultiValueConverter
    {
        public object Convert(object[] values_obj, Type targetType, object parameter_obj, CultureInfo culture)
        {
            var arithmeticStr = parameter_obj as string;

            // A null or non-string parameter yields 0.0 without logging.
            if (arithmeticStr == null) return 0.0;
            try
            {
                // Bound values fill x, y and z in binding order, each parsed from its ToString
                // text, so a non-numeric value or a fourth value throws and ends in the catch's
                // 0.0.
                var values = new double[3];
                for (int i = 0; i < values_obj.Length; ++i)
                {
                    values[i] = double.Parse(values_obj[i].ToString());
                }
                // Spaces are removed so that neighbour checks such as arithmeticStr[i - 1] see the
                // real preceding symbol.
                arithmeticStr = arithmeticStr.Replace(" ", "");
                bool inParentheses = false;
                // Slots 0, 1 and 2 hold the signed values of x, y and z; a slot stays null when
                // its variable does not appear in the expression.
                double?[] stack = new double?[3];
                for (int i = 0; i < stack.Length; ++i ) stack[i] = null;
                // Holds at most two binary operators, with '_' meaning none; a third operator
                // overruns the array and lands in the catch.
                char[] operators = new[] { '_', '_' };
                int numOp = 0;

                bool[] inPars = new bool[3];
                bool isGroupNegated = false;
                for (int i = 0; i < arithmeticStr.Length; ++i )
                {
                    char sign = arithmeticStr[i];
                    switch (sign)
                    {
                        case ',': continue;
                        // A minus after an operand or a closing parenthesis is a binary
                        // subtraction, stored as '+' because the next operand carries the sign
                        // itself: for "x-y" with 10 and 3 this gives 10 + (-3) = 7. A minus before
                        // '(' negates the whole group instead.
                        case '-':
                            if (i > 0)
                                if (arithmeticStr[i - 1] == 'x' || arithmeticStr[i - 1] == 'y' || arithmeticStr[i - 1] == 'z' || arithmeticStr[i - 1] == ')')
                                {
                                    operators[numOp++] = '+';
                                }
                            if(i < arithmeticStr.Length - 1)
                                if (arithmeticStr[i + 1] == '(')
                                {
                                    isGroupNegated = true;
                                }
                            continue;
                        case '+': operators[numOp++] = '+'; continue;
                        case '*': operators[numOp++] = '*'; continue;
                        // Parenthesis state is a single flag, so nesting is not tracked; each
                        // variable only records whether it was read inside a group.
                        case '(': inParentheses = true; continue;
                        case ')': inParentheses = false; continue;
                        case 'x':
                            // A variable directly after '-' is stored negated; in "-(x+y)" the
                            // variables follow '(' and '+', so the group sign is applied later
                            // through isGroupNegated.
                            if (i > 0 && arithmeticStr[i - 1] == '-')
                            {
                                stack[0] = -1.0 * values[0];
                            }
                            else
                            {
                                stack[0] = values[0];
                            }
                            inPars[0] = inParentheses;
                            continue;
                        case 'y':
                            if (i > 0 && arithmeticStr[i - 1] == '-')
                            {
                                stack[1] = -1.0 * values[1];
                            }
                            else
                            {
                                stack[1] = values[1];
                            }
                            inPars[1] = inParentheses;
                            continue;
                        case 'z':
                            if (i > 0 && arithmeticStr[i - 1] == '-')
                            {
                                stack[2] = -1.0 * values[2];
                            }
                            else
                            {
                                stack[2] = values[2];
                            }
                            inPars[2] = inParentheses;
                            continue;
                        default: continue;
                    }
                }
                double result = 0.0;
                // Tells whether the parenthesised group comes first, as in "(x+y)*z" or
                // "-(x+y)*z"; then operators[0] is the inner operator and operators[1] the outer
                // one, otherwise the roles swap. A parameter shorter than two characters throws
                // here and yields 0.0.
                bool parsFirst = arithmeticStr[0] == '(' || arithmeticStr[1] == '(';
                if (inPars.Any(x => x == true)) // elso 3 kifejezes kozul van zarojelben
                {
                    // calculate stack elements in pars one by one respecting sign only
                    if (inPars[0] && inPars[1])
                    {
                        // Example: "(x+y)*z" with 1, 2, 3 gives the inner 1 + 2 = 3, then the
                        // outer '*' gives 9.
                        if ((parsFirst ? operators[0] : operators[1]) == '*') result = stack[0].Value * stack[1].Value;
                        if ((parsFirst ? operators[0] : operators[1]) == '+') result = stack[0].Value + stack[1].Value;
                        // Group negation is applied to the inner result before the third operand
                        // is combined, so "-(x+y)*z" with 1, 2, 3 gives -9.
                        if (isGroupNegated) result *= -1.0;
                        if ((parsFirst ? operators[1] : operators[0]) != '_')
                        {
                            switch (parsFirst ? operators[1] : operators[0])
                            {
                                case '*': result *= stack[2].Value; break;
                                // With "+" the third term is added here, as the y+z and
                                // x+z branches add the remaining term.
                                case '+': result += stack[2].Value; break;
                            }
                        }
                    }
                    else if (inPars[1] && inPars[2])
                    {
                        // For "x*(y+z)" parsFirst is false, so operators[1] is the inner '+' and
                        // operators[0] is the outer '*' applied to x.
                        if ((parsFirst ? operators[0] : operators[1]) == '*') result = stack[1].Value * stack[2].Value;
                        if ((parsFirst ? operators[0] : operators[1]) == '+') result = stack[1].Value + stack[2].Value;
                        if (isGroupNegated) result *= -1.0;
                        // When there is no outer operator ('_'), x is left out of the result.
                        if ((parsFirst ? operators[1] : operators[0]) != '*')
                        {
                            if ((parsFirst ? operators[1] : operators[0]) == '+') result += stack[0].Value;
                        }
                        else
                        {
                            result *= stack[0].Value;
                        }
                    }
                    else if (inPars[0] && inPars[2])
                    {
                        if ((parsFirst ? operators[0] : operators[1]) == '*') result = stack[0].Value * stack[2].Value;
                        if ((parsFirst ? operators[0] : operators[1]) == '+') result = stack[0].Value + stack[2].Value;
                        if (isGroupNegated) result *= -1.0;
                        if ((parsFirst ? operators[1] : operators[0]) != '*')
                        {
                            if ((parsFirst ? operators[1] : operators[0]) == '+') result += stack[1].Value;
                        }
                        else
                        {
                            result *= stack[1].Value;
                        }
                    }
                    // Only pairs of parenthesised variables match a branch; a lone variable in
                    // parentheses, as in "(x)*y", leaves result at 0.0.
                    return result;
                }
                else
                {
                    // Without parentheses, operators are applied strictly left to right with no
                    // precedence: "x+y*z" with 1, 2, 3 gives (1 + 2) * 3 = 9. seen counts the
                    // operands met so far, so operators[seen - 1] is the operator just before the
                    // current operand.
                    int seen = 0;
                    for (int i = 0; i < stack.Length; ++i )
                    {
                        if (stack[i].HasValue)
                        {
                            if (seen == 0)
                            {
                                result = stack[i].Value;
                            }
                            else
                            {
                                switch (operators[seen - 1])
                                {
                                    case '*': result *= stack[i].Value; break;
                                    case '+': result += stack[i].Value; break;
                                }
                            }
                            ++seen;
                        }
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                // The raw parameter is included in the log message; the binding then receives 0.0.
                App.Current.Logger.LogError("Cannot convert arithmetic value, where param is: " + parameter_obj, ex);
                return 0.0;
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only one-way binding is supported.
            throw new NotSupportedException();
        }
    }
}
