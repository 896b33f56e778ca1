/*
 * Tracks one sign-request creation session for metrics. A random 32-character correlation id and a
 * start time are fixed at construction, and every event this instance logs carries that id.
 * Callers report steps through AddState, which records and logs them, or through the one-off step
 * methods, which only log. They bracket link generation to time it and end with Finish. Finish
 * logs a finished or a cancelled event with the ordered states, the total duration in seconds, the
 * sign type and, on cancel only, the error. The nested event types fix the JSON field names, and
 * enums are written as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Converters;
using WinGuiV5.Metrics;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestCreationMetrics
    {
        /// <summary>
        /// These are lower-cased once at type initialization, so any text compared against them
        /// must be lower-cased too.
        /// </summary>
        public static string[] ErrorMessagesForPasswordProtectedPdf = new[]
        {
            "password is required to open the PDF document",
            "document is protected with an encryption"
        }.Select(a => a.ToLower()).ToArray();

        public static string[] ErrorMessagesForPdfWithFields = new[]
        {
            "DSS is already present in the document"
        }.Select(a => a.ToLower()).ToArray();

        /// <summary>
        /// Alphabet of 62 letters and digits used by RandomId.
        /// </summary>
        private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        /// <summary>
        /// One generator shared by every RandomId call.
        /// </summary>
        private static readonly Random Random = new Random();

        /// <summary>
        /// This type is public so the tab-visited event can be logged from elsewhere, while events
        /// under Type are created only by this class's methods.
        /// </summary>
        public static class MetricType
        {
            public class SignRequestTabVisited : MetricBase2
            {
                [JsonProperty("source")][JsonConverter(typeof(StringEnumConverter))]public SourceNavigation Source { get; }

                public SignRequestTabVisited(SourceNavigation source)
                {
                    Source = source;
                }
            }
        }

        private static class Type
        {
            public class SignRequestCreationStarted : MetricBase2
            {
                [JsonProperty("source")][JsonConverter(typeof(StringEnumConverter))]public SourceCreate Source { get; }
                [JsonProperty("correlation_id")]public string Id { get; }

                public SignRequestCreationStarted(SourceCreate source, string id)
                {
                    Source = source;
                    Id = id;
                }
            }

            public class SignRequestCreationStep : MetricBase2
            {
                [JsonProperty("state")][JsonConverter(typeof(StringEnumConverter))]public State State { get; }
                [JsonProperty("correlation_id")]public string Id { get; }

                public SignRequestCreationStep(State state, string id)
                {
                    State = state;
                    Id = id;
                }
            }

            public class SignRequestLinkCreated : MetricBase2
            {
                [JsonProperty("link_generation_duration")]public long Duration { get; }
                [JsonProperty("correlation_id")]public string Id { get; }

                public SignRequestLinkCreated(long duration, string id)
                {
                    Id = id;
                    Duration = duration;
                }
            }

            public class SignRequestCreation_FileInfo : MetricBase2
            {
                [JsonProperty("pdf_file_size")]public long PdfFileSize { get; }
                [JsonProperty("correlation_id")]public string Id { get; }

                public SignRequestCreation_FileInfo(int pdfPageCount, long pdfFileSize, long pdfPageHeight,
                    long pdfPageWidth, string id)
                {
                    PdfFileSize = pdfFileSize;
                    Id = id;
                }
            }

            public class SignRequestCreationCancelled : MetricBase2
            {
                [JsonProperty("state_transition")]public string States { get; }
                [JsonProperty("last_state")][JsonConverter(typeof(StringEnumConverter))]public State LastState { get; }
                [JsonProperty("error")][JsonConverter(typeof(StringEnumConverter))]public Error Error { get; }
                [JsonProperty("process_duration")]public long Duration { get; }
                [JsonProperty("correlation_id")]public string Id { get; }
                [JsonProperty("esign_type")][JsonConverter(typeof(StringEnumConverter))]public LiveLinkState.Types.EsignType EsignType { get; }

                public SignRequestCreationCancelled(LiveLinkState.Types.EsignType esignType, List<State> states, Error error, long duration,
                    string id)
                {
                    // States are joined with ", " using each state's description from
                    // EnumDescriptionConverter, in the order they were recorded.
                    States = string.Join(", ",
                        states.Select(a => EnumDescriptionConverter.EnumToString(a)));
                    // At least one state must have been recorded, because Last throws on an empty
                    // list.
                    LastState = states.Last();
                    Error = error;
                    Duration = duration;
                    Id = id;
                    EsignType = esignType;
                }
            }

            public class SignRequestCreationFinished : MetricBase2
            {
                [JsonProperty("state_transition")]public string States { get; }
                [JsonProperty("process_duration")]public long Duration { get; }
                [JsonProperty("correlation_id")]public string Id { get; }
                [JsonProperty("esign_type")][JsonConverter(typeof(StringEnumConverter))]public LiveLinkState.Types.EsignType EsignType { get; }

                public SignRequestCreationFinished(LiveLinkState.Types.EsignType esignType, List<State> states, long duration,
                    string id)
                {
                    States = string.Join(", ",
                        states.Select(a => EnumDescriptionConverter.EnumToString(a)));
                    Duration = duration;
                    Id = id;
                    EsignType = esignType;
                }
            }
        }

        /// <summary>
        /// Each character is drawn independently from Chars. A length of 32 gives 62^32 possible
        /// ids, and a length of 0 returns an empty string.
        /// </summary>
        public static string RandomId(int length)
        {
            return new
                string(Enumerable.Repeat(Chars, length)
                    .Select(s => s[Random.Next(s.Length)]).ToArray());
        }

        public LiveLinkState.Types.EsignType EsignType { get; set; }
        private long _linkGenerationDuration;
        private long _processDurationTime;
        /// <summary>
        /// LinkGenerationStarted must run before LinkCreated. Otherwise this field keeps DateTime's
        /// default, and the measured duration spans from that default.
        /// </summary>
        private DateTime _linkGenerationStartedTime;
        private readonly DateTime _processStartedTime;
        private bool _isFileInfoLogged;
        private readonly string _id;
        /// <summary>
        /// Only AddState fills this list. The one-off step methods below log a step but leave it
        /// out of the final state transition.
        /// </summary>
        private List<State> States { get; } = new List<State>();
        /// <summary>
        /// The default is NoError, and only the cancelled event reports this value.
        /// </summary>
        public Error Error { get; set; } = Error.NoError;

        public SignRequestCreationMetrics()
        {
            _processStartedTime = DateTime.Now;
            _id = RandomId(32);
        }


        public void Start(SourceCreate source)
        {
            // The start time was fixed at construction, so process duration includes any time
            // before Start.
            new Type.SignRequestCreationStarted(source, _id).Log();
        }

        public void LinkGenerationStarted()
        {
            _linkGenerationStartedTime = DateTime.Now;
        }

        public void AddState(State state)
        {
            States.Add(state);
            new Type.SignRequestCreationStep(state, _id).Log();
        }

        /// <summary>
        /// Only the first call per session logs. Later calls are ignored even if the values differ.
        /// </summary>
        public void SetFileInfo(int pdfPageCount, long pdfFileSize, long pdfPageHeight, long pdfPageWidth)
        {
            if (_isFileInfoLogged)
            {
                return;
            }

            _isFileInfoLogged = true;

            new Type.SignRequestCreation_FileInfo(pdfPageCount, pdfFileSize, pdfPageHeight, pdfPageWidth, _id).Log();
        }

        public void FileSelectionCancelled()
        {
            new Type.SignRequestCreationStep(State.FileSelectorCancelled, _id).Log();
        }

        public void SignerWasAdded()
        {
            new Type.SignRequestCreationStep(State.SignRequestSettingsSignerAdded, _id).Log();
        }

        public void SelectorWasUsed()
        {
            new Type.SignRequestCreationStep(State.SignRequestFieldSetupSelectorUsed, _id).Log();
        }

        public void SignerFieldAdded()
        {
            new Type.SignRequestCreationStep(State.SignRequestFieldSetupFieldAdded, _id).Log();
        }

        public void LinkCreated()
        {
            // The cast truncates toward zero, so 2.9 seconds is logged as 2.
            _linkGenerationDuration = (long)DateTime.Now.Subtract(_linkGenerationStartedTime).TotalSeconds;
            new Type.SignRequestLinkCreated(_linkGenerationDuration, _id).Log();
        }

        public void Finish(bool isLinkCreated)
        {
            // The duration is measured from construction, in whole seconds.
            _processDurationTime = (long)DateTime.Now.Subtract(_processStartedTime).TotalSeconds;
            // The flag alone chooses the event: finished when a link was created, cancelled
            // otherwise. Only the cancelled event carries Error.
            if (isLinkCreated)
            {
                new Type.SignRequestCreationFinished(EsignType, States, _processDurationTime, _id).Log();
                return;
            }

            new Type.SignRequestCreationCancelled(EsignType, States, Error, _processDurationTime, _id).Log();
        }
    }
}
