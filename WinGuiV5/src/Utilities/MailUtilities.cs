/*
 * Turns free-form address text into lists. Parse normalizes the separators and keeps only tokens
 * that contain '@'. The public methods then either split that result on commas or let
 * MailAddressCollection parse it into MailAddress objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace WinGuiV5.Utilities
{
    public class MailUtilities
    {

        public static IList<MailAddress> ParseAddressList(string addressList)
        {
            var parsingResult = Parse(addressList);

            if ( string.IsNullOrWhiteSpace(addressList) )
            {
                return new List<MailAddress>();
            }

            var msg = new MailMessage();
            try
            {
                // A parsing failure is swallowed, so the returned list can be empty for malformed
                // input.
                msg.To.Add(parsingResult);
            }
            catch
            {

            }
            return new List<MailAddress>(msg.To);
        }

        public static IList<string> ParseAddressOrDomainList(string addressList)
        {
            var parsingResult = Parse(addressList);

            if (string.IsNullOrWhiteSpace(addressList))
            {
                return new List<string>();
            }

            return parsingResult.Split(new [] {','}, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string Parse(string addressList)
        {
            if ( string.IsNullOrWhiteSpace(addressList) )
            {
                return "";
            }

            string parsed = addressList.Trim();
            parsed = parsed.Replace(';', (','));
            parsed = parsed.Replace(Environment.NewLine, ",");
            parsed = parsed.Replace("\r", ",");
            parsed = parsed.Replace("\n", ",");
            parsed = parsed.Replace("\t", ",");
            parsed = string.Join(",", parsed.Split(new [] {' '}, StringSplitOptions.RemoveEmptyEntries).Where(x => x.IndexOf("@") >= 0).ToArray());
            parsed = parsed.Replace(",,", ",");
            return parsed;
        }
    }
}
