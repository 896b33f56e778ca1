/*
 * Turns one console command, given as a text line or as a name plus key-value arguments, into a
 * result that describes a request or carries error text. For "send", topic fields are read and
 * removed from a lowercased copy of the arguments first. The static Types table then maps the
 * topic to its response topic and payload type, and the payload is built from JSON or by filling
 * writable properties through reflection. ParseAndRemove takes the first alias present, converts
 * it and deletes it, so the order of reads decides which keys the payload still sees. Failures
 * come back as ErrorResult values, not exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Google.Protobuf;
using Zenlavo.AsyncCore.ManagedWrapper.Console.Args;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console {
	/// <summary>
	/// A static class whose only shared state is the Types table. That table is built once and only
	/// read, so each call works on its own copy of the arguments and its own Topic and payload
	/// objects.
	/// </summary>
	public static class ConsoleManager {
		/// <summary>
		/// Parse failures are returned as an ErrorResult and never thrown to the caller.
		/// </summary>
		public static IConsoleResult Send(string commandWithArgs) {
			// The two-argument overload catches every exception inside its own body, so this catch
			// in effect handles failures from ArgsParser.Parse itself, including a null or
			// malformed input line.
			try {
				// Filled through the out parameter of ArgsParser.Parse. It is passed on unchanged,
				// so the case folding of the command name happens only in the overload.
				string command;
				// The parsed dictionary is handed straight to the overload, which copies it with
				// lowercased keys before any lookup, so the case that ArgsParser produces for keys
				// does not matter here.
				IDictionary<string, string> args = ArgsParser.Parse(commandWithArgs, out command);
				// Delegates to the overload, so a text line and a prebuilt dictionary follow
				// exactly the same rules for aliases, defaults and error reporting.
				return Send(command, args);
			} catch (Exception ex) {
				// ToString includes the exception type and stack trace as well as the message. The
				// error text for a parse failure is therefore longer than the short messages
				// produced for a missing or unknown topic.
				return new ErrorResult(ex.ToString());
			}
		}

		/// <summary>
		/// A null args makes the ToDictionary call throw ArgumentNullException, which the general
		/// catch turns into an ErrorResult. Values in args may be null; ParseAndRemove then falls
		/// back to its default, or hands the null to the parse delegate.
		/// </summary>
		public static IConsoleResult Send(string command, IDictionary<string, string> args) {
			// The whole body, including the switch and every reflection step, sits inside this
			// try. The method therefore returns a result for any failure instead of throwing to
			// its caller.
			try {
				// Keys are lowercased so that every later lookup can use lowercase aliases. This
				// also builds a new dictionary, so the removals below never touch the caller's
				// dictionary. Two keys that differ only in case make ToDictionary throw
				// ArgumentException, which the general catch returns as text.
				args = args.ToDictionary(f => f.Key.ToLowerInvariant(), f => f.Value);

				// A null command throws here, and the catch below turns that into an ErrorResult.
				switch (command.ToLowerInvariant()) {
					// Matching is done on the lowercased name, so "Send" and "SEND" also land
					// here, while the error messages in the other cases quote the command as it
					// was typed.
					case "send":
						// A fresh Topic is built per call. Any id field not supplied keeps the 0
						// default assigned below.
						Topic topic = new Topic();

						// Topic arguments are read and removed before the payload is filled.
						// Otherwise a key such as "id" could also set a payload property of the
						// same name.
						string topicType = args.ParseAndRemove("topictype", "t");
						// A key that is present with an empty value is treated like a missing one.
						// Its entry has already been removed from args by this point, which does
						// not matter because the command stops here.
						if (String.IsNullOrEmpty(topicType)) {
							// Returned before any payload work, so no message type is created when
							// the topic is missing.
							return new ErrorResult("TopicType missing.");
						}

						// Declared ahead of TryParse because it is filled through an out
						// parameter.
						Topic.Types.Type type;
						// The true argument makes the name match ignore case, so
						// "getvariablerequest" is accepted. Enum.TryParse also accepts numeric
						// text such as "5", which yields that number as the enum value even when
						// no name carries it; such a value then reaches the Types lookup.
						if (!Enum.TryParse(topicType, true, out type)) {
							// The message quotes the raw text the user gave, not a normalized
							// name.
							return new ErrorResult($"Unknown topic: {topicType}");
						}

						// The topic type is assigned before the id fields are read, so a bad id
						// fails the command only after the topic itself has been accepted.
						topic.Type = type;
						// The id fields default to 0 when absent. Text that is not a valid ulong
						// fails the whole command.
						topic.UserspaceId = args.ParseAndRemove(ulong.Parse, 0UL, "userspaceid", "u");
						// Same rule as the userspace id, with "tresorid" and "ti" as the two
						// aliases. For example "ti=42" sets TresorId to 42, and "ti=-1" fails with
						// OverflowException because a ulong cannot be negative.
						topic.TresorId = args.ParseAndRemove(ulong.Parse, 0UL, "tresorid", "ti");
						// Because "id" and "i" are consumed here, a top-level payload property
						// whose lowercased name is "id" can only be reached through the "m.id"
						// alias, which FillProperty tries second.
						topic.Id = args.ParseAndRemove(ulong.Parse, 0UL, "id", "i");
						// Read with "id2" and "i2". An absent key leaves Id2 at 0, the same
						// default the other ids get.
						topic.Id2 = args.ParseAndRemove(ulong.Parse, 0UL, "id2", "i2");
						// The value is ignored, so the flag is true whenever the key is present,
						// even if its value is empty.
						bool listen = args.ParseAndRemove(f => true, false, "listen", "l"); //if defined then true
						// Uses the same presence-only rule as listen, with "continue" and "c" as
						// aliases. The two flags are independent, so "continue" may be given
						// without "listen".
						bool keepListening = args.ParseAndRemove(f => true, false, "continue", "c"); //if defined then true
						// "m" is checked before "message". If both are given, only "m" is used and
						// removed, and "message" is left in args.
						string customMessage = args.ParseAndRemove("m", "message");
						
						// A topic that parses as an enum value but has no entry in Types makes the
						// indexer throw KeyNotFoundException. That exception comes back as an
						// ErrorResult carrying the full exception text.
						var actual = Types[topic.Type];
						// The response topic from the table, handed to the result together with
						// the request topic so that both are known to whoever consumes it.
						Topic.Types.Type actualType = actual.Item1;
						// A System.Type for the payload class. It is either the target of the JSON
						// parser below or the class that Activator instantiates.
						Type actualMessage = actual.Item2;

						// Both branches below assign this, so the null initial value never reaches
						// the result.
						IMessage message = null;
						// Only null selects the key-value path. An "m" given with an empty value
						// still goes to the JSON parser, and whatever that parser throws for empty
						// input is reported through the general catch.
						if (customMessage != null) {
							// Generated protobuf message types expose a public static Parser
							// property, which is read here by reflection. With JSON the remaining
							// key-value args are ignored, because FillProperty is not called on
							// this path.
							message = ((MessageParser) actualMessage.GetProperty("Parser", BindingFlags.Static | BindingFlags.Public).GetValue(null)).ParseJson(customMessage);
						} else {
							// The payload starts from a fresh default instance, so any field not
							// named in args keeps its protobuf default.
							message = (IMessage) Activator.CreateInstance(actualMessage);
							// The empty path makes top-level property names serve as bare keys,
							// for example "name" for a property called Name. Keys that match no
							// property stay in args and are not reported.
							FillProperty(message, args, "");
						}

						// The result bundles the request topic, the response topic from the table,
						// the payload and both listen flags, so one value describes the whole
						// request.
						return new ConsoleResult(new CoreMessages(topic, actualType, message, listen, keepListening));
					// Arguments are ignored for this command, yet they have already been copied
					// and lowercased above. Two keys that differ only in case therefore still make
					// "listen" return an error.
					case "listen":
						// No topic, payload or table lookup is involved; every "listen" call
						// returns a new result of this simpler kind.
						return new ConsoleResult(new SimpleCoreMessages());
					// "help" and "about" are recognized but answered with a not-supported error,
					// unlike unknown commands.
					case "help":
						// The text quotes the command as typed, so "HELP" is echoed as "HELP" even
						// though the match was made on lowercase.
						return new ErrorResult($"Command not supported: \"{command}\"");
					// Handled the same way as "help", with its own case label but identical text.
					case "about":
						// Same message format as the help case, quoting the command exactly as
						// given.
						return new ErrorResult($"Command not supported: \"{command}\"");
					// Reached for any other name, including an empty command string, since
					// ToLowerInvariant of "" is "".
					default:
						// The wording "Unknown command" separates names that are not recognized at
						// all from the recognized but unsupported ones above.
						return new ErrorResult($"Unknown command: \"{command}\"");
				}
			} catch (PropertySetUnsuccessfulException setEx) {
				// Only the message is returned here, without type or stack trace. For an enum
				// mismatch the user sees the property, its type, the rejected value and the
				// accepted names.
				return new ErrorResult(setEx.Message);
			} catch (Exception ex) {
				// Covers everything else, such as TargetInvocationException from a Parse method,
				// JSON parse errors or KeyNotFoundException from the table, using the full
				// ToString text.
				return new ErrorResult(ex.ToString());
			}
		}

		/// <summary>
		/// With a null parse delegate and a null default, the result is the stored text of the
		/// first alias present, or null when none is present or the stored value is null. Callers
		/// treat null as "not given".
		/// </summary>
		private static string ParseAndRemove(this IDictionary<string, string> args, params string[] keys) {
			// The type argument is written out because the null delegate and null default give the
			// compiler nothing to infer T from.
			return args.ParseAndRemove<string>(null, null, keys);
		}

		/// <summary>
		/// Keys are tried in the given order, and the first one present wins. Only that key is
		/// removed, so a later alias for the same value stays in args. Exceptions from parse, such
		/// as FormatException or OverflowException from ulong.Parse, propagate to the catch in
		/// Send. When parse is null and the stored value is null or not a T, the default is
		/// returned.
		/// </summary>
		private static T ParseAndRemove<T>(this IDictionary<string, string> args, Func<string, T> parse = null, T @default = default(T), params string[] keys) {
			// Reused as the out target of each TryGetValue, so after a failed lookup it holds null
			// until the next key matches.
			string value = null;

			// With an empty keys array the loop does not run and the default is returned directly.
			foreach (string key in keys) {
				// The lookup uses the copied dictionary's default, case-sensitive comparer. It
				// finds keys only because they were lowercased in Send and every alias passed in
				// is lowercase too.
				if (args.TryGetValue(key, out value)) {
					// Starts at the type's default and is overwritten by exactly one of the three
					// branches below.
					T actual = default(T);
					if (parse != null) {
						// The delegate receives the stored text as is. ulong.Parse("42") gives 42,
						// "abc" throws FormatException, and a null value throws
						// ArgumentNullException. The flag lambdas return true for any input, null
						// included.
						actual = parse(value);
					} else if (value is T) { 
						// The string is cast through object because C# does not allow a direct
						// conversion from string to an unconstrained T. With T as string, this
						// returns the same value.
						actual = (T) ((object)value);
					} else {
						// Reached only when no parse delegate is given and the stored value is
						// null, since every non-null value is a string and passes the is-T test
						// when T is string.
						actual = @default;
					}
					// Each argument is consumed once, so a later lookup cannot match it again.
					args.Remove(key);
					// If the parse delegate throws, the Remove above is never reached, so the key
					// stays in args. The command fails as a whole in that case anyway.
					return actual;
				}
			}
			// Returned when none of the aliases is a key in args. For the id fields this is 0, for
			// the flags false, and for strings null.
			return @default;
		}

		/// <summary>
		/// Sets one property from args: it looks up a value under the property's dotted path and
		/// converts it according to the property type. If there is no value and the property holds
		/// a message, it builds and fills that nested message only when keys under its path exist.
		/// </summary>
		private static void FillProperty(object obj, PropertyInfo prop, IDictionary<string, string> args, string path) {
			// ToLowerInvariant keeps the folding culture-neutral, so the generated names match the
			// lowercased keys that Send produced, whatever the machine's culture.
			string actualProp = prop.Name.ToLowerInvariant();
			// The path is built from lowercased property names joined by dots. For example, Name
			// inside Item gives "item.name".
			path = String.IsNullOrEmpty(path) ? actualProp : $"{path}.{actualProp}";

			// Four aliases are tried in order: the plain path, the path with an "m." prefix, and
			// both again with trailing underscores trimmed. For a property named "Type_" nested
			// under "Item", the keys tried are "item.type_", "m.item.type_", "item.type" and
			// "m.item.type". Only the first match is consumed.
			string value = args.ParseAndRemove(path, $"m.{path}", path.TrimEnd('_'), $"m.{path.TrimEnd('_')}");

			// A null here means no alias was found, or the stored value was null. In both cases a
			// scalar property keeps its current value, normally the protobuf default.
			if (value != null) {
				// An exact type comparison, so only properties declared as string take this
				// branch. Every other type falls through to the checks below.
				if (prop.PropertyType == typeof (string)) {
					// Strings are assigned as typed, with no trimming or case change.
					prop.SetValue(obj, value);
				} else if (prop.PropertyType.GetTypeInfo().IsEnum) {
					// All declared names of the enum are collected. They serve both as the match
					// list and as the accepted values listed in the error.
					string[] possibleValues = Enum.GetNames(prop.PropertyType);
					// Kept so that the error message shows the value exactly as typed, not its
					// lowercased form.
					string originalValue = value;
					// The input is folded once here, and each name is folded inside the lambda, so
					// "ACTIVE" matches a name "Active".
					value = value.ToLowerInvariant();
					// The match ignores case, but the stored name keeps the enum's own casing for
					// Enum.Parse. SingleOrDefault throws InvalidOperationException if two enum
					// names differ only in case. That exception is reported through the general
					// catch rather than as a set failure.
					value = possibleValues.SingleOrDefault(f => f.ToLowerInvariant() == value);

					// No name matched. Numeric text such as "1" is rejected here because only
					// names are compared, unlike the topic type, which goes through Enum.TryParse
					// and accepts numbers.
					if (value == null) {
						// Thrown as the dedicated type so that Send reports only the message, with
						// the list of accepted names joined by commas.
						throw new PropertySetUnsuccessfulException(
							$"\"{prop.Name}\" property ({prop.PropertyType}) can not set with value: \"{originalValue}\". Accepted values: {String.Join(", ", possibleValues)}");
					}
					// Enum.Parse receives a name taken from GetNames, so it matches exactly and
					// does not throw for a value that reached this line.
					prop.SetValue(obj, Enum.Parse(prop.PropertyType, value));
				} else if (prop.PropertyType == typeof (ByteString)) {
					// ByteString values are taken as the UTF-8 bytes of the typed text, with no
					// other decoding.
					prop.SetValue(obj, ByteString.CopyFromUtf8(value));
				} else {
					// Any other property type is set through its first public static Parse(string)
					// overload, for example ulong.Parse or bool.Parse. If that Parse throws,
					// Invoke wraps the error in TargetInvocationException, which reaches the
					// general catch with its full text.
					MethodInfo method = prop.PropertyType.GetMethods().Where(f => f.IsStatic).Where(f => f.IsPublic).Where(f => f.Name == "Parse")
						.Where(f => {
							// Each candidate's parameters are read to keep only single-argument
							// overloads. A Parse that also takes a format provider or styles is
							// skipped.
							ParameterInfo[] pars = f.GetParameters();
							// Count() here is the LINQ extension on the array, equal to its
							// Length.
							return pars != null && pars.Count() == 1;
						}).Where(f => f.GetParameters().First().ParameterType == typeof (string)).FirstOrDefault();

					// Null when the property type has no public static Parse taking one string.
					// Such properties cannot be set from key-value text and need the JSON form.
					if (method == null) {
						// Unlike the enum case, the message carries no list of accepted values,
						// since there is no fixed set to offer.
						throw new PropertySetUnsuccessfulException(
							$"\"{prop.Name}\" property ({prop.PropertyType}) can not set with value: \"{value}\"");
					}
					// The string array is passed as the object[] argument list of Invoke. Parse's
					// boxed result is then assigned; for example a bool property given "True" gets
					// true, while "1" makes bool.Parse throw FormatException, which arrives
					// wrapped.
					prop.SetValue(obj, method.Invoke(null, new[] {value}));
				}
			} else if (typeof (IMessage).IsAssignableFrom(prop.PropertyType)) {
				// A nested message is created only when some remaining key starts with "path.", so
				// unmentioned sub-messages stay unset. Only the unprefixed form is checked here;
				// keys beginning with "m." do not trigger creation.
				if (args.Keys.Any(f => f.StartsWith($"{path}."))) {
					// The nested message is created through its public parameterless constructor,
					// so it starts with all fields at their defaults before the recursion fills
					// them.
					object instance = Activator.CreateInstance(prop.PropertyType);
					// Recursion continues with the extended path, so keys for deeper levels chain,
					// for example "a.b.c".
					FillProperty(instance, args, path);
					// The instance is attached only after all of its children are filled. If a
					// child fails, the exception leaves this method first, and the command fails
					// as a whole.
					prop.SetValue(obj, instance);
				}
			}
		}

		/// <summary>
		/// Fills every writable property of obj's runtime type from args, using path as the prefix
		/// for the lowercased property names. Send calls it with an empty path for the payload, and
		/// the single-property overload calls it again for each nested message.
		/// </summary>
		private static void FillProperty(object obj, IDictionary<string, string> args, string path) {
			// Only writable properties are visited. Generated repeated and map fields have getters
			// only, so they cannot be filled from key-value args and need the JSON form.
			foreach (var prop in obj.GetType().GetProperties().Where(f => f.CanWrite)) {
				// Each matched key is removed, so two properties whose aliases overlap, such as
				// "Type" and "Type_", compete for the key "type", and the one visited first takes
				// it.
				FillProperty(obj, prop, args, path);
			}
		}

		/// <summary>
		/// This table maps each request topic to the topic its response arrives on and the payload
		/// message type. Several requests share a payload type, and some share a response pairing
		/// only by name. A topic must be listed here for "send" to accept it.
		/// </summary>
		private static Dictionary<Topic.Types.Type, Tuple<Topic.Types.Type, Type>> Types { get; } = new Dictionary<Topic.Types.Type, Tuple<Topic.Types.Type, Type>> {
			{Topic.Types.Type.AccountUpdatedNotification, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.AccountUpdatedResponse, typeof (Empty))},
			{Topic.Types.Type.SubSectionsUpdateNotification, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SubSectionsUpdateResponse, typeof (Empty))},
			{Topic.Types.Type.UpdateSubSectionsNotification, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.UpdateSubSectionsResponse, typeof (Empty))},
			{Topic.Types.Type.AccountUpdateErrorNotification, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.AccountUpdateErrorResponse, typeof (Empty))},
			{Topic.Types.Type.WriteLogMessageRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.WriteLogMessageResponse, typeof (Log))},
			{Topic.Types.Type.ExceptionMessageNotification, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ExceptionMessageResponse, typeof (Empty))},
			{Topic.Types.Type.SetVariableWithSubVersion, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetVariableWithSubVersionResponse, typeof (SetVariable))},
			{Topic.Types.Type.GetVariableRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetVariableResponse, typeof (GetVariable))},
			{Topic.Types.Type.ValidateEmailRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ValidateEmailResponse, typeof (ValidateEmail))},
			{Topic.Types.Type.ValidateDomainRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ValidateDomainResponse, typeof (ValidateDomain))},
			{Topic.Types.Type.ValidatePasswordRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ValidatePasswordResponse, typeof (ValidatePassword))},
			{Topic.Types.Type.ValidateUsernameRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ValidateUsernameResponse, typeof (ValidateUserName))},
			{Topic.Types.Type.ValidateTresornameRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ValidateTresornameResponse, typeof (TresorName))},
			{Topic.Types.Type.ValidateDeviceNameRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ValidateDeviceNameResponse, typeof (ValidateDeviceName))},
			{Topic.Types.Type.VerifyCodeSignatureRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.VerifyCodeSignatureResponse, typeof (VerifyCodeSignature))},
			{Topic.Types.Type.ChangeLanguageRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ChangeLanguageResponse, typeof (SetLanguage))},
			{Topic.Types.Type.SetBandwidthSettingsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetBandwidthSettingsResponse, typeof (BandwidthSettings))},
			{Topic.Types.Type.GetBandwidthSettingsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetBandwidthSettingsResponse, typeof (Empty))},
			{Topic.Types.Type.SetProxySettingsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetProxySettingsResponse, typeof (ProxySettings))},
			{Topic.Types.Type.GetProxySettingsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetProxySettingsResponse, typeof (Empty))},
			{Topic.Types.Type.SetLogSettingsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetLogSettingsResponse, typeof (LogSettings))},
			{Topic.Types.Type.GetLogSettingsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetLogSettingsResponse, typeof (Empty))},
			{Topic.Types.Type.GetLogPathRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetLogPathResponse, typeof (FSPath))},
			{Topic.Types.Type.GetDesktopInfoRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDesktopInfoResponse, typeof (Empty))},
			{Topic.Types.Type.AccountNotificationMessageResponse, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.AccountNotificationAcknowledge, typeof (Empty))},
			{Topic.Types.Type.CompleteNpsSurveyRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CompleteNpsSurveyResponse, typeof (CompleteNpsSurvey))},
			{Topic.Types.Type.OpenHelpUrl, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.OpenHelpUrlResponse, typeof (Url))},
			{Topic.Types.Type.CreateLinkToDownloadLiveLink, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetLinkToDownloadLiveLinkResponse, typeof (DownloadLiveLink))},
			{Topic.Types.Type.SendMetricsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SendMetricsResponse, typeof (Metric))},
			{Topic.Types.Type.SetMetricsInfo, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetMetricsInfoResponse, typeof (SetMetricsInfo))},
			{Topic.Types.Type.SetMinimizeNetworkUsage, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetMinimizeNetworkUsageResponse, typeof (SetMinimizeNetworkUsage))},
			{Topic.Types.Type.SetPauseSync, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetPauseSyncResponse, typeof (SetPauseSync))},
			{Topic.Types.Type.StartTracingRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.StartTracingResponse, typeof (StartTracing))},
			{Topic.Types.Type.StopTracingRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.StopTracingResponse, typeof (Empty))},
			{Topic.Types.Type.SetRefreshRateRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetRefreshRateResponse, typeof (RefreshRate))},
			{Topic.Types.Type.GetSyncStatusRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetSyncStatusResponse, typeof (Empty))},
			{Topic.Types.Type.QuitRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.QuitResponse, typeof (Empty))},
			{Topic.Types.Type.LoginWithExistingSessionRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.LoginWithExistingSessionResponse, typeof (Login))},
			{Topic.Types.Type.GetAccountPortalUrlRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetAccountPortalUrlResponse, typeof (GetAccountPortalUrl))},
			{Topic.Types.Type.RequestTwoFactorCode, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RequestTwoFactorCodeResponse, typeof (RequestTwoFactorCode))},
			{Topic.Types.Type.LogoutRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.LogoutResponse, typeof (Logout))},
			{Topic.Types.Type.SetVariableRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetVariableResponse, typeof (SetVariable))},
			{Topic.Types.Type.GetVariableWithSubVersionRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetVariableWithSubVersionResponse, typeof (GetVariable))},
			{Topic.Types.Type.CreateTresorRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateTresorResponse, typeof (CreateTresor))},
			{Topic.Types.Type.CreateOrGetSpecialTresorRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateOrGetSpecialTresorResponse, typeof (CreateOrGetSpecialTresor))},
			{Topic.Types.Type.GetTresorRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetTresorResponse, typeof (Empty))},
			{Topic.Types.Type.InitUserSpacesRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.InitUserSpacesResponse, typeof (Empty))},
			{Topic.Types.Type.DownloadAndRepairRootMetaRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadAndRepairRootMetaResponse, typeof (Url))},
			{Topic.Types.Type.DownloadAndRepairRootMetaWithPassworRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadAndRepairRootMetaWithPasswordResponse, typeof (AcceptInvitationLink))},
			{Topic.Types.Type.MoveToFolderRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.MoveToFolderResponse, typeof (FSPath))},
			{Topic.Types.Type.InitHomeSpaceRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.InitHomeSpaceResponse, typeof (Empty))},
			{Topic.Types.Type.InitReferenceSpaceRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.InitReferenceSpaceResponse, typeof (Empty))},
			{Topic.Types.Type.StartElevatedSessionRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.StartElevatedSessionResponse, typeof (StartElevatedSession))},
			{Topic.Types.Type.StopElevatedSessionRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.StopElevatedSessionResponse, typeof (Empty))},
			{Topic.Types.Type.SetPassword, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetPasswordResponse, typeof (Password))},
			{Topic.Types.Type.RecoverPasswordRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RecoverPasswordResponse, typeof (RecoverPassword))},
			{Topic.Types.Type.SetE2EPasswordRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetE2EPasswordResponse, typeof (Empty))},
			{Topic.Types.Type.ReplyToDomainInvitationRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ReplyToDomainInvitationResponse, typeof (ReplyToDomainInvitation))},
			{Topic.Types.Type.SearchMyFilesRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SearchMyFilesResponse, typeof (Empty))},
			{Topic.Types.Type.SearchMyFilesMoreRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SearchMyFilesMoreResponse, typeof (SearchPathQuery))},
			{Topic.Types.Type.SearchRecentsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SearchRecentsResponse, typeof (SearchPathQuery))},
			{Topic.Types.Type.SearchRecentsMoreRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SearchRecentsMoreResponse, typeof (SearchPathQuery))},
			{Topic.Types.Type.SearchSharedWithMeRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SearchSharedWithMeResponse, typeof (Empty))},
			{Topic.Types.Type.RevokeDeviceRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RevokeDeviceResponse, typeof (RevokeDevice))},
			{Topic.Types.Type.AcquireCryptoContextRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.AcquireCryptoContextResponse, typeof (Empty))},
			{Topic.Types.Type.AddExcludedRecentsActions, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.AddExcludedRecentsActionsResponse, typeof (SetExcludedRecentsActions))},
			{Topic.Types.Type.SendABTestEventRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SendABTestEventResponse, typeof (SendABTestEvent))},
			{Topic.Types.Type.RegisterAsFileOpenerRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RegisterAsFileOpenerResponse, typeof (Empty))},
			{Topic.Types.Type.UnregisterAsFileOpenerRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.UnregisterAsFileOpenerResponse, typeof (Empty))},
			{Topic.Types.Type.RegisterAsHandlerOfURLSchemeRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RegisterAsHandlerOfURLSchemeResponse, typeof (Empty))},
			{Topic.Types.Type.SendDumpsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SendDumpsResponse, typeof (FSPath))},
			{Topic.Types.Type.SetSyncActionsPaused, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetSyncActionsPausedResponse, typeof (StopSyncing))},
			{Topic.Types.Type.StopSyncing, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.StopSyncingResponse, typeof (Empty))},
			{Topic.Types.Type.StopSyncingWithItemList, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.StopSyncingWithItemListResponse, typeof (StopSyncing))},
			{Topic.Types.Type.MarkFolderAsSyncRootRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.MarkFolderAsSyncRootResponse, typeof (StopSyncing))},
			{Topic.Types.Type.UnmarkFolderAsSyncRootRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.UnmarkFolderAsSyncRootResponse, typeof (Empty))},
			{Topic.Types.Type.InviteTresorMemberRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.InviteTresorMemberResponse, typeof (InviteTresorMembers))},
			{Topic.Types.Type.CanInviteTresorMemberRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CanInviteTresorMemberResponse, typeof (CanInviteTresorMember))},
			{Topic.Types.Type.GetInvitationLinkRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetInvitationLinkResponse, typeof (CreateInvitationLink))},
			{Topic.Types.Type.UpdateLocalTimeXRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.UpdateLocalTimeXResponse, typeof (RelPath))},
			{Topic.Types.Type.InitLiveLinkFromLocalRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.InitLiveLinkFromLocalResponse, typeof (InitLiveLinkFromLocal))},
			{Topic.Types.Type.InitLocalFromLiveLinkRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.InitLocalFromLiveLinkResponse, typeof (FSPath))},
			{Topic.Types.Type.CreateFolderRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateFolderResponse, typeof (PathElement))},
			{Topic.Types.Type.SetSelectiveSyncRulesRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetSelectiveSyncRulesResponse, typeof (SelectiveSyncRules))},
			{Topic.Types.Type.GetRootItemsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetRootItemsResponse, typeof (Empty))},
			{Topic.Types.Type.GetDownloadSizeRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDownloadSizeResponse, typeof (Empty))},
			{Topic.Types.Type.GetUploadSizeRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetUploadSizeResponse, typeof (Empty))},
			{Topic.Types.Type.ExportTresorActivityRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ExportTresorActivityResponse, typeof (ExportTresorActivity))},
			{Topic.Types.Type.IsSyncStoppedForSubTreeRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.IsSyncStoppedForSubTreeResponse, typeof (RelPath))},
			{Topic.Types.Type.GetFileCollisionRenameName, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetFileCollisionRenameNameResponse, typeof (GetFileCollisionRenameName))},
			{Topic.Types.Type.CreateMountPoint, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateMountPointResponse, typeof (TresorName))},
			{Topic.Types.Type.AddExistingTresor, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.AddExistingTresorResponse, typeof (TresorName))},
			{Topic.Types.Type.SetTresorPinStatus, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetTresorPinStatusResponse, typeof (SetTresorPinStatus))},
			{Topic.Types.Type.SetTresorRecentsExclusion, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetTresorRecentsExclusionResponse, typeof (SetTresorRecentsExclusion))},
			{Topic.Types.Type.SetTresorLocalVariable, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetTresorLocalVariableResponse, typeof (SetVariable))},
			{Topic.Types.Type.GetTresorLocalVariable, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetTresorLocalVariableResponse, typeof (GetVariable))},
			{Topic.Types.Type.DownloadToSyncPath, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadToSyncPathResponse, typeof (DownloadToSyncPath))},
			{Topic.Types.Type.CreateLinkToDownloadItemsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateLinkToDownloadItemsResponse, typeof (RelPath))},
			{Topic.Types.Type.DestroyLinkToDownloadItems, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DestroyLinkToDownloadItemsResponse, typeof (Empty))},
			{Topic.Types.Type.UpdateDirectoryChildrenItemsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.UpdateDirectoryChildrenItemsResponse, typeof (RelPath))},
			{Topic.Types.Type.GetItemInfoRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetItemInfoResponse, typeof (RelPathWithTrash))},
			{Topic.Types.Type.OpenItemRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.OpenItemResponse, typeof (RelPathWithTrash))},
			{Topic.Types.Type.GetDirectoryChildrenRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDirectoryChildrenResponse, typeof (GetDirectoryChildren))},
			{Topic.Types.Type.DownloadFileRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadFileResponse, typeof (DownloadFile))},
			{Topic.Types.Type.DownloadToPathRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadToPathResponse, typeof (DownloadItems))},
			{Topic.Types.Type.DownloadFilesAsZipRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadFilesAsZipResponse, typeof (DownloadTresor))},
			{Topic.Types.Type.UploadRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.UploadResponse, typeof (Upload))},
			{Topic.Types.Type.UploadWithOverrideRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.UploadWithOverrideResponse, typeof (RelPath))},
			{Topic.Types.Type.GetSharingInfosRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetSharingInfosResponse, typeof (Empty))},
			{Topic.Types.Type.DeleteChildrenRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DeleteChildrenResponse, typeof (DeleteChildren))},
			{Topic.Types.Type.RemoveChildrenRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RemoveChildrenResponse, typeof (RemoveChildren))},
			{Topic.Types.Type.RestoreChildrenRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RestoreChildrenResponse, typeof (RestoreChildren))},
			{Topic.Types.Type.CopyRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CopyResponse, typeof (Copy))},
			{Topic.Types.Type.MoveRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.MoveResponse, typeof (Move))},
			{Topic.Types.Type.WatchDirectory, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.WatchDirectoryResponse, typeof (WatchDirectory))},
			{Topic.Types.Type.DestroyWatchDirectory, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DestroyWatchDirectoryResponse, typeof (WatchDirectory))},
			{Topic.Types.Type.CreateLinkToFileRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateLinkToFileResponse, typeof (TemporaryDirectoryWatchItem))},
			{Topic.Types.Type.DestroyLinkToFile, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DestroyLinkToFileResponse, typeof (TemporaryDirectoryWatchItem))},
			{Topic.Types.Type.SetItemSpecialIconRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetItemSpecialIconResponse, typeof (RelPathWithTrash))},
			{Topic.Types.Type.RemoveItemSpecialIconRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RemoveItemSpecialIconResponse, typeof (RelPathWithTrash))},
			{Topic.Types.Type.DownloadRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadResponse, typeof (RelPathWithTrash))},
			{Topic.Types.Type.DownloadWithOverrideRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadWithOverrideResponse, typeof (RelPathWithTrash))},
			{Topic.Types.Type.OpenLocation, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.OpenLocationResponse, typeof (Empty))},
			{Topic.Types.Type.OpenLocationForTresor, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.OpenLocationForTresorResponse, typeof (Empty))},
			{Topic.Types.Type.GetLinkToCurrentTresorRoleRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetLinkToCurrentTresorRoleResponse, typeof (Empty))},
			{Topic.Types.Type.BeginPendingTransaction, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.BeginPendingTransactionResponse, typeof (ChangeTresorMemberPermission))},
			{Topic.Types.Type.CommitPendingTransaction, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CommitPendingTransactionResponse, typeof (Empty))},
			{Topic.Types.Type.CreateLiveLinkRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateLiveLinkResponse, typeof (CreateLiveLink))},
			{Topic.Types.Type.ModifyLiveLink, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ModifyLiveLinkResponse, typeof (ModifyLiveLink))},
			{Topic.Types.Type.DestroyLiveLink, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DestroyLiveLinkResponse, typeof (Empty))},
			{Topic.Types.Type.WatchLiveLinkAccessLogRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.WatchLiveLinkAccessLogResponse, typeof (WatchLiveLinkAccessLog))},
			{Topic.Types.Type.DestroyLiveLinkAccessLogWatcher, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DestroyLiveLinkAccessLogWatcherResponse, typeof (Empty))},
			{Topic.Types.Type.DownloadLiveLinkAccessLogsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadLiveLinkAccessLogsResponse, typeof (DownloadLiveLinkAccessLogs))},
			{Topic.Types.Type.ApplyPublicLogonStatus, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ApplyPublicLogonStatusResponse, typeof (Empty))},
			{Topic.Types.Type.GetRestorePointsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetRestorePointsResponse, typeof (Empty))},
			{Topic.Types.Type.AddWatchModifed, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.AddWatchModifedResponse, typeof (Empty))},
			{Topic.Types.Type.RemoveWatchModifed, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RemoveWatchModifedResponse, typeof (Empty))},
			{Topic.Types.Type.IsServerFrozenRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.IsServerFrozenResponse, typeof (Empty))},
			{Topic.Types.Type.IsServerOverWarningSizeRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.IsServerOverWarningSizeResponse, typeof (Empty))},
			{Topic.Types.Type.IsTresorRepairNeededRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.IsTresorRepairNeededResponse, typeof (Empty))},
			{Topic.Types.Type.CreateDomainGroupRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateDomainGroupResponse, typeof (CreateDomainGroup))},
			{Topic.Types.Type.InviteDomainMembersRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.InviteDomainMembersResponse, typeof (InviteDomainMembers))},
			{Topic.Types.Type.GetDomainGroupsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDomainGroupsResponse, typeof (Empty))},
			{Topic.Types.Type.GetDomainMembersRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDomainMembersResponse, typeof (Empty))},
			{Topic.Types.Type.GetDomainInvitationsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDomainInvitationsResponse, typeof (Empty))},
			{Topic.Types.Type.GetDomainPoliciesRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDomainPoliciesResponse, typeof (Empty))},
			{Topic.Types.Type.ChangeDomainMemberPasswordRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ChangeDomainMemberPasswordResponse, typeof (ChangeDomainMemberPassword))},
			{Topic.Types.Type.GetDomainDevicesRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDomainDevicesResponse, typeof (Empty))},
			{Topic.Types.Type.GetDomainTresorsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDomainTresorsResponse, typeof (Empty))},
			{Topic.Types.Type.GetDomainAdminsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDomainAdminsResponse, typeof (Empty))},
			{Topic.Types.Type.AddUsersToGroupRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.AddUsersToGroupResponse, typeof (AddUsersToGroup))},
			{Topic.Types.Type.GetGroupMembersRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetGroupMembersResponse, typeof (Empty))},
			{Topic.Types.Type.RevokeDomainDeviceRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RevokeDomainDeviceResponse, typeof (RevokeDomainDevice))},
			{Topic.Types.Type.GetDomainSettingsRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDomainSettingsResponse, typeof (Empty))},
			{Topic.Types.Type.GetDomainSubscriptionRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDomainSubscriptionResponse, typeof (Empty))},
			{Topic.Types.Type.OpenLocalFileRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.OpenLocalFileResponse, typeof (FSPath))},
			{Topic.Types.Type.DeleteLocalFileRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DeleteLocalFileResponse, typeof (FSPath))},
			{Topic.Types.Type.CreateLocalFileRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateLocalFileResponse, typeof (CreateLocalFile))},
			{Topic.Types.Type.CreateLocalFileFromContentRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateLocalFileFromContentResponse, typeof (CreateLocalFileFromContent))},
			{Topic.Types.Type.CheckLocalFileRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CheckLocalFileResponse, typeof (CheckLocalFile))},
			{Topic.Types.Type.OpenLocalFolderRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.OpenLocalFolderResponse, typeof (FSPath))},
			{Topic.Types.Type.GetLocalFileInfoRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetLocalFileInfoResponse, typeof (FSPath))},
			{Topic.Types.Type.GetLocalDrivesRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetLocalDrivesResponse, typeof (Empty))},
			{Topic.Types.Type.VerifyZenlavoConfigRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.VerifyZenlavoConfigResponse, typeof (ZenlavoConfig))},
			{Topic.Types.Type.DeleteZenlavoConfigRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DeleteZenlavoConfigResponse, typeof (Empty))},
			{Topic.Types.Type.CreatePrintTokenRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreatePrintTokenResponse, typeof (Empty))},
			{Topic.Types.Type.DestroyPrintTokenRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DestroyPrintTokenResponse, typeof (Empty))},
			{Topic.Types.Type.UploadFileDirectlyRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.UploadFileDirectlyResponse, typeof (UploadFileDirectly))},
			{Topic.Types.Type.CreateSpecialDirectoryChildRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateSpecialDirectoryChildResponse, typeof (CreateSpecialDirectoryChild))},
			{Topic.Types.Type.CreateSpecialDirectoryChildWithOverrideRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateSpecialDirectoryChildWithOverrideResponse, typeof (CreateSpecialDirectoryChild))},
			{Topic.Types.Type.CreateNewKeyRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateNewKeyResponse, typeof (Empty))},
			{Topic.Types.Type.SetBuildInfoRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetBuildInfoResponse, typeof (Empty))},
			{Topic.Types.Type.SetTOTPSettings, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetTOTPSettingsResponse, typeof (TOTPSettings))},
			{Topic.Types.Type.DownloadSetTwoFactorCodeForPhoneNumberVerificationRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadSetTwoFactorCodeForPhoneNumberVerificationResponse, typeof (SetupAndVerifyPhoneNumber))},
			{Topic.Types.Type.DownloadSetTwoFactorCodeAndVerifyPhoneNumberRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadSetTwoFactorCodeAndVerifyPhoneNumberResponse, typeof (SetTwoFactor))},
			{Topic.Types.Type.DownloadGetTwoFactorKeyURLRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadGetTwoFactorKeyURLResponse, typeof (GetTwoFactorKey))},
			{Topic.Types.Type.GetDrmOffice2016TokenRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetDrmOffice2016TokenResponse, typeof (GetDrmOffice2016Token))},
			{Topic.Types.Type.GetItemForDragAndDrop, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetItemForDragAndDropResponse, typeof (Empty))},
			{Topic.Types.Type.RegisterHandlerForDragAndDrop, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.RegisterHandlerForDragAndDropResponse, typeof (Empty))},
			{Topic.Types.Type.CreateFileForDragAndDrop, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.CreateFileForDragAndDropResponse, typeof (FSPath))},
			{Topic.Types.Type.DropItemForSendTo, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DropItemForSendToResponse, typeof (PathElement))},
			{Topic.Types.Type.DropItemInWindow, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DropItemInWindowResponse, typeof (Empty))},
			{Topic.Types.Type.DownloadFileFromUrlRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadFileFromUrlResponse, typeof (DownloadFileFromUrl))},
			{Topic.Types.Type.DestroyDownloadFileFromUrlSessionRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DestroyDownloadFileFromUrlSessionResponse, typeof (Empty))},
			{Topic.Types.Type.DownloadFileToMemory, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DownloadFileToMemoryResponse, typeof (DownloadFileToMemory))},
			{Topic.Types.Type.DestroyDownloadFileToMemorySessionRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.DestroyDownloadFileToMemorySessionResponse, typeof (Empty))},
			{Topic.Types.Type.GetTresorId, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.GetTresorIdResponse, typeof (Empty))},
			{Topic.Types.Type.SelectDriveLetterForDirRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SelectDriveLetterForDirResponse, typeof (FSPath))},
			{Topic.Types.Type.ChangeFileSystemDriverSetting, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ChangeFileSystemDriverSettingResponse, typeof (FileSystemStructure))},
			{Topic.Types.Type.ChangeTestUserSubscriptionRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.ChangeTestUserSubscriptionResponse, typeof (ChangeTestUserSubscription))},
			{Topic.Types.Type.SetTestUserSyncPolicyRequest, new Tuple<Topic.Types.Type, Type>(Topic.Types.Type.SetTestUserSyncPolicyResponse, typeof (SetTestUserSyncPolicy))},
		};
	}
}
