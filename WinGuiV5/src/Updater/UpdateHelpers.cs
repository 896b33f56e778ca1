/*
 * Decides whether an installer file may be run by checking its embedded signature.
 * VerifyUpdateNoDeleteOnError first asks WinTrust, then extracts the signed message with the
 * CryptoAPI calls in GetSignedCmsDataFromFile. It unpacks nested signatures through
 * CollectSignedCms, then checks every signer's digest algorithm, certificate signature algorithm
 * and subject. VerifyUpdate wraps it and deletes the file on any result other than NoError,
 * including when an exception escapes.
 */
namespace WinGuiV5.Updater
{
    using System;
    using System.Linq;
    using System.ComponentModel;

    using System.IO;

    using System.Runtime.InteropServices;
    using System.Security.Cryptography.Pkcs;

    using System.Collections.Generic;

    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography;

    using Utilities;

    internal class UpdateHelpers
    {
        private const int CERT_QUERY_CONTENT_FLAG_ALL = 16382;

        private const int CERT_QUERY_FORMAT_FLAG_ALL = 14;

        private const int CMSG_ENCODED_MESSAGE = 29;

        /// <summary>
        /// Decodes the outer message, then for every signer looks for unsigned attributes with the
        /// given OID. Each attribute value's raw bytes are decoded as another signed message,
        /// recursing to any depth. The result lists the outer message first, then nested ones in
        /// depth-first order; one outer signature with one nested signature yields two entries.
        /// Malformed data throws from Decode.
        /// </summary>
        public static SignedCms[] CollectSignedCms(byte[] cmsData)
        {
            var mainCms = new SignedCms();
            mainCms.Decode(cmsData);

            var foundCounterSignatures =
                mainCms.SignerInfos.Cast<SignerInfo>()
                    .SelectMany(
                        x => x.UnsignedAttributes.Cast<CryptographicAttributeObject>())
                    .Where(x => x.Oid.Value == "1.3.6.1.4.1.311.2.4.1")
                    .SelectMany(
                        x =>
                            x.Values.Cast<Pkcs9AttributeObject>().SelectMany(y => CollectSignedCms(y.RawData))).ToArray();

            return (new[]
            {
                mainCms
            }).Concat(foundCounterSignatures).ToArray();
        }

        /// <summary>
        /// Accepts a certificate subject only if it parses into unique comma-separated key=value
        /// pairs and matches one of the fixed requirement sets below. Returns the first failing
        /// check, or NoError.
        /// </summary>
        private static UpdateVerificationResult ValidateSubject(string subject)
        {
            // Lowercasing makes both keys and values compare case-insensitively.
            subject = subject.ToLower();

            // Rejecting quotes and backslashes excludes quoted or escaped values, whose embedded
            // commas or equals signs the simple splits below would misread. Control characters and
            // anything above 127 are rejected too.
            if (subject.Any(x => x < ' ' || x > 127 || x == '\"' || x == '\\'))
            {
                return UpdateVerificationResult.SubjectContainsInvalidCharacter;
            }

            var subjectDict = new Dictionary<string, string>();

            foreach (var elem in subject.Split(','))
            {
                // A value containing '=' splits into more than two parts and fails here; an empty
                // subject yields one empty part and fails here as well.
                var kvpair = elem.Split('=');
                if (kvpair.Length != 2)
                {
                    return UpdateVerificationResult.SubjectHasNoEqual;
                }

                if (kvpair[0].Length == 0)
                {
                    return UpdateVerificationResult.SubjectKeyIsNull;
                }

                // Only one leading space after a comma is removed; values keep their spaces, so
                // "o=zenlavo ag" must match exactly.
                var abbr = kvpair[0][0] == ' ' ? kvpair[0].Substring(1) : kvpair[0];

                // Example: "CN=Foo, O=Foo" becomes "cn=foo" and " o=foo", giving keys cn and o; a
                // key with two leading spaces keeps one space and fails here.
                if (abbr.Length == 0 || abbr.Contains(' '))
                {
                    return UpdateVerificationResult.AbbreveationIsInvalid;
                }

                if (subjectDict.ContainsKey(abbr))
                {
                    return UpdateVerificationResult.AbbreveationUsedMore;
                }

                subjectDict[abbr] = kvpair[1];
            }

            // Passes when at least one set is fully met: every key it lists is present and its
            // value is one of the allowed strings. Keys not listed in that set are ignored, so
            // extra subject fields do not cause failure.
            if (!(new[]
                {
                    new[]
                    {
                        new SubjectRequirement<string,string[]>("o", new[] {"zenlavo kft.", "zenlavo kft"}),
                        new SubjectRequirement<string,string[]>("cn", new[] {"zenlavo kft.", "zenlavo kft"}),
                        new SubjectRequirement<string,string[]>("c", new[] {"hu"}),
                        new SubjectRequirement<string,string[]>("l", new[] {"examplecity"}),
                    },
                    new[]
                    {
                        new SubjectRequirement<string,string[]>("o", new[] {"zenlavo zrt.", "zenlavo zrt"}),
                        new SubjectRequirement<string,string[]>("cn", new[] {"zenlavo zrt.", "zenlavo zrt"}),
                        new SubjectRequirement<string,string[]>("c", new[] {"hu"}),
                        new SubjectRequirement<string,string[]>("l", new[] {"examplecity"}),
                    },
                    new[]
                    {
                        new SubjectRequirement<string,string[]>("o", new[] {"zenlavo ag"}),
                        new SubjectRequirement<string,string[]>("cn", new[] {"zenlavo ag"}),
                        new SubjectRequirement<string,string[]>("l", new[] {"examplevillage"}),
                        new SubjectRequirement<string,string[]>("s", new[] {"example region"}),
                        new SubjectRequirement<string,string[]>("c", new[] {"ch"})
                    },
                }).Any(requirements => requirements.All(req => subjectDict.ContainsKey(req.Abbr) && req.AllowedValues.Contains(subjectDict[req.Abbr]))))
            {
                                    
                return UpdateVerificationResult.AbbreveationInRequirementsInvalid;
            }

            return UpdateVerificationResult.NoError;
        }

        /// <summary>
        /// Get verification result without the exception's deleting the file after an error. Only use in dependent functions, otherwise
        /// (possibly malicious) update files will not be removed. Use this function to test.
        /// </summary>
        public static UpdateVerificationResult VerifyUpdateNoDeleteOnError(string fname, bool onlySecureDigest = false)
        {
            // WinTrust must accept the embedded signature before any of the stricter checks run;
            // otherwise UnverifiedEmbeddedSignature is returned.
            if (WinTrust.VerifyEmbeddedSignature(fname))
            {
                var allCmsList = CollectSignedCms(GetSignedCmsDataFromFile(fname));
                // Signers from the outer signature and all nested signatures are checked together.
                var signerInfos = allCmsList.SelectMany(cms => cms.SignerInfos.Cast<SignerInfo>()).ToArray();
                var certificateInfos = signerInfos.Select(x => x.Certificate).ToArray();
                var names = certificateInfos.Select(x => x.Subject).ToArray();

                // With onlySecureDigest, every signer must use SHA-256, -384 or -512; without it,
                // one such signer is enough. Example: a file dual-signed with sha1 and sha256
                // passes by default but fails when onlySecureDigest is true.
                if (onlySecureDigest)
                {
                    if (signerInfos.Select(x => x.DigestAlgorithm.FriendlyName).Any(x => x != "sha256" && x != "sha384" && x != "sha512"))
                    {
                        return UpdateVerificationResult.InvalidSignatureAlgorithm;
                    }
                }
                else
                {
                    if (signerInfos.Select(x => x.DigestAlgorithm.FriendlyName).All(x => x != "sha256" && x != "sha384" && x != "sha512"))
                    {
                        return UpdateVerificationResult.InvalidSignatureAlgorithm;
                    }
                }

                int validNames = 0;

                // Each signer certificate must be signed with RSA over SHA-256, -384 or -512 and
                // have an accepted subject; the first failure is returned as is.
                foreach (var cert in certificateInfos)
                {
                    var sigAlg = cert.SignatureAlgorithm.FriendlyName;
                    if (sigAlg != "sha256RSA" && sigAlg != "sha384RSA" && sigAlg != "sha512RSA")
                    {

                        return UpdateVerificationResult.InvalidSignatureAlgorithm;
                    }

                    UpdateVerificationResult valRes = ValidateSubject(cert.Subject);
                    if (valRes != UpdateVerificationResult.NoError)
                    {
                        return valRes;
                    }

                    validNames++;
                }


                // A message with no signers passes the loop without checks, so it is rejected
                // here.
                if (certificateInfos.Length == 0 || validNames != certificateInfos.Length)
                {
                    return UpdateVerificationResult.UnknownError;
                }

                return UpdateVerificationResult.NoError;
            }

            return UpdateVerificationResult.UnverifiedEmbeddedSignature;
        }

        public static UpdateVerificationResult VerifyUpdate(string fname, bool shouldCheckLocks = true, bool onlySecureDigest = false)
        {
            var delme = true;

            try
            {
                // Exceptions from the check propagate to the caller after the finally block has
                // deleted the file, because delme is still true.
                var ret = VerifyUpdateNoDeleteOnError(fname, onlySecureDigest);

                if (ret == UpdateVerificationResult.NoError)
                {
                    delme = false;
                }

                return ret;
            }
            finally
            {
                if (delme)
                {
                    try
                    {
                        // if the files cannot be verified, just to be sure remove it to be reloaded
                        // the next time from the cloud.
                        File.Delete(fname);
                    }
                    catch (Exception ex)
                    {
                        // A failed delete is only logged; the method still returns or rethrows the
                        // verification outcome.
                        App.Current.Logger.LogError("Failed to remove invalid, unverified updater!", ex);

                        // The extra diagnostics log the file's size, its attributes and the names
                        // of processes holding it; each failure there is logged and swallowed.
                        if (shouldCheckLocks)
                        {
                            try
                            {

                                var info = new FileInfo(fname);

                                var props = info.Length;
                                var attribs = info.Attributes;
                                App.Current.Logger.LogError("Params for wrong updater. size:" + props + ";attr:" + attribs);

                                try
                                {
                                    var lockingProcs = FileUtil.WhoIsLocking(fname);
                                    var joinedNames = string.Join(", ", lockingProcs.Select(x => x.ProcessName));
                                    App.Current.Logger.LogError("Processes locking the updater file: " + joinedNames);
                                }
                                catch (Exception e)
                                {
                                    App.Current.Logger.LogError("Failed to get wrong update locking info!", e);
                                }
                            }
                            catch (Exception ex1)
                            {
                                App.Current.Logger.LogError("Failed to get wrong update extra params!", ex1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the raw encoded signed message embedded in a file. Any CryptoAPI failure throws
        /// Win32Exception with the last Windows error.
        /// </summary>
        public static byte[] GetSignedCmsDataFromFile(string filename)
        {
            int dwMsgAndCertEncodingType;
            int dwContentType;
            int dwFormatType;
            IntPtr hCertStore = IntPtr.Zero;
            IntPtr hCryptMsg = IntPtr.Zero;
            IntPtr pvContext = IntPtr.Zero;
            bool bResult;
            // Get message handle and store handle from the signed file.
            bResult = WinCrypt.CryptQueryObject(
                WinCrypt.CERT_QUERY_OBJECT_FILE,
                Marshal.StringToHGlobalUni(filename),
                CERT_QUERY_CONTENT_FLAG_ALL,
                CERT_QUERY_FORMAT_FLAG_ALL,
                0,
                out dwMsgAndCertEncodingType,
                out dwContentType,
                out dwFormatType,
                ref hCertStore,
                ref hCryptMsg,
                ref pvContext);

            if (!bResult)
            {
                // On error, throw exception.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // Get encoded message size.

            int dwData = 0;
            // The first call passes no buffer so that dwData receives the required size; the
            // second call fills a buffer of that size.
            bResult = WinCrypt.CryptMsgGetParam(
                hCryptMsg,
                CMSG_ENCODED_MESSAGE,
                0,
                IntPtr.Zero,
                ref dwData);
            if (!bResult)
            {
                // On error, throw exception.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // Allocate memory for the encoded message.
            var pvData = new byte[dwData];


            bResult = WinCrypt.CryptMsgGetParam(
                hCryptMsg,
                CMSG_ENCODED_MESSAGE,
                0,
                pvData,
                ref dwData);
            if (!bResult)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            return pvData;
        }

        /// <summary>
        /// Decodes only the outer message; nested signatures stay as unsigned attributes and are
        /// not expanded as CollectSignedCms does.
        /// </summary>
        public static SignedCms GetSignedCmsFromFile(string filename)
        {
            var cmsBin = GetSignedCmsDataFromFile(filename);
            var cms = new SignedCms();
            cms.Decode(cmsBin);

            return cms;
        }
    }
}
