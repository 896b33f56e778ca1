/*
 * Defines protobuf message classes for log records and crash reports. Log carries a severity, an
 * optional ErrorCause and a source file and line. LogCrash carries raw dump bytes and a list of
 * ErrorCause parameters. LogResult and LogCrashResult pair one of those queries with optional
 * Error and Empty sub-messages, and UserTrackingId holds one string. Every class writes through
 * WriteTo with a size from CalculateSize, parses through MergeFrom(CodedInputStream) behind its
 * static Parser, and overlays instances with MergeFrom(other). Scalar, string and bytes fields at
 * their default are left off the wire and ignored by merges, and unrecognized tags are kept in
 * _unknownFields and written back out.
 */
namespace Zenlavo.AsyncApi.Messages {

  /// <summary>
  /// Holds one log record on fields 1 to 4, which map to wire tags 8, 18, 26 and 32. Each tag is
  /// the field number shifted left three bits, ORed with the wire type: 0 for varints (Severity,
  /// LogLocationLine) and 2 for length-delimited data (Error, LogLocationFile). For example, field
  /// 2 gives 2 &lt;&lt; 3 | 2 = 18.
  /// </summary>
  public sealed class Log : Google.Protobuf.IMessage<Log>, Google.Protobuf.IMessage, System.IEquatable<Log>, Google.Protobuf.IDeepCloneable<Log>  {
    /// <summary>
    /// The factory lambda gives MessageParser a fresh empty Log for each parse, so Parser.ParseFrom
    /// ends in MergeFrom(CodedInputStream) on a new instance.
    /// </summary>
    private static readonly Google.Protobuf.MessageParser<Log> _parser = new Google.Protobuf.MessageParser<Log>(() => new Log());
    /// <summary>
    /// Holds wire fields whose tags the switch below doesn't handle. It stays null until the first
    /// such field arrives, and WriteTo, CalculateSize and GetHashCode skip it while it is null.
    /// </summary>
    private Google.Protobuf.UnknownFieldSet _unknownFields;
    public const int SeverityFieldNumber = 1;
    /// <summary>
    /// Debug is 0, the proto3 default, so a Debug severity isn't serialized. Verbose and
    /// Unspecified are also 0 and behave the same.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Log.Types.Severity severity_ = global::Zenlavo.AsyncApi.Messages.Log.Types.Severity.Debug;
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// Null means no error cause. An empty but non-null ErrorCause differs from null: it is still
    /// written as tag 18 with a zero length, and Equals treats the two as different.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.ErrorCause error_;
    public const int LogLocationFileFieldNumber = 3;
    /// <summary>
    /// Starts as an empty string, and the setter rejects null, so every LogLocationFile.Length
    /// check below runs without a null test.
    /// </summary>
    private string logLocationFile_ = "";
    public const int LogLocationLineFieldNumber = 4;
    /// <summary>
    /// Zero counts as unset and is neither written nor merged.
    /// </summary>
    private uint logLocationLine_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<Log> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Picks this type's descriptor by its fixed position in the file's message list. The index
      // has to match the order in the reflection data, because reflection and JSON formatting read
      // field names from it.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[15]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Log() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Log(Log other) : this() {
      severity_ = other.severity_;
      Error = other.error_ != null ? other.Error.Clone() : null;
      logLocationFile_ = other.logLocationFile_;
      logLocationLine_ = other.logLocationLine_;
      // Unknown fields are cloned too, so the copy writes them back out exactly as the original
      // would.
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Log Clone() {
      // Clone goes through the copy constructor, so it inherits that deep copy of Error and the
      // unknown fields.
      return new Log(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Log.Types.Severity Severity {
      get { return severity_; }
      set {
        severity_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.ErrorCause Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LogLocationFile {
      get { return logLocationFile_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. To clear the file name, assign an
        // empty string.
        logLocationFile_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint LogLocationLine {
      get { return logLocationLine_; }
      set {
        logLocationLine_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Log);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Log other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Severity != other.Severity) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (LogLocationFile != other.LogLocationFile) return false;
      if (LogLocationLine != other.LogLocationLine) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Severity != global::Zenlavo.AsyncApi.Messages.Log.Types.Severity.Debug) hash ^= Severity.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (LogLocationFile.Length != 0) hash ^= LogLocationFile.GetHashCode();
      if (LogLocationLine != 0) hash ^= LogLocationLine.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text through JsonFormatter for logging and debugging. With
      // default settings, fields at their default values are left out, as on the wire.
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (Severity != global::Zenlavo.AsyncApi.Messages.Log.Types.Severity.Debug) {
        output.WriteRawTag(8);
        // The enum is sent as its int value in varint form. Aliases with the same number, such as
        // Info and Information (both 1), therefore encode to the same bytes.
        output.WriteEnum((int) Severity);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the sub-message's length before its bytes, which is why
        // CalculateSize uses ComputeMessageSize, a figure that covers both.
        output.WriteMessage(Error);
      }
      if (LogLocationFile.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(LogLocationFile);
      }
      if (LogLocationLine != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(LogLocationLine);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Severity != global::Zenlavo.AsyncApi.Messages.Log.Types.Severity.Debug) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeEnumSize((int) Severity);
      }
      if (error_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Error);
      }
      if (LogLocationFile.Length != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(LogLocationFile);
      }
      if (LogLocationLine != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeUInt32Size(LogLocationLine);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Log other) {
      if (other == null) {
        return;
      }
      if (other.Severity != global::Zenlavo.AsyncApi.Messages.Log.Types.Severity.Debug) {
        Severity = other.Severity;
      }
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.ErrorCause();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.LogLocationFile.Length != 0) {
        LogLocationFile = other.LogLocationFile;
      }
      if (other.LogLocationLine != 0) {
        LogLocationLine = other.LogLocationLine;
      }
      // Unknown fields from both messages are combined, not replaced.
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // ReadEnum returns the raw int, and the cast keeps it even when no Severity member has
            // that number. Such a value is stored as is and written back unchanged by WriteTo.
            Severity = (global::Zenlavo.AsyncApi.Messages.Log.Types.Severity) input.ReadEnum();
            break;
          }
          case 18: {
            // Reusing an existing Error lets a second tag-18 occurrence merge into the first,
            // which is the protobuf rule for a singular message field that appears more than once.
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.ErrorCause();
            }
            input.ReadMessage(Error);
            break;
          }
          case 26: {
            // Unlike MergeFrom(Log), reading replaces the file name even when the incoming string
            // is empty.
            LogLocationFile = input.ReadString();
            break;
          }
          case 32: {
            LogLocationLine = input.ReadUInt32();
            break;
          }
        }
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Several names share a number. Verbose and Unspecified equal Debug (0), Information and
      /// Medium equal Info (1), High equals Error (3), and VeryHigh equals Critical (4). The
      /// members marked PreferredAlias = false aren't chosen when JsonFormatter turns a number into
      /// a name, so 1 prints as Info. Comparing Severity.Unspecified == Severity.Debug is true.
      /// </summary>
      public enum Severity {
        [global::Google.Protobuf.Reflection.OriginalName("Debug")] Debug = 0,
        [global::Google.Protobuf.Reflection.OriginalName("Info")] Info = 1,
        [global::Google.Protobuf.Reflection.OriginalName("Warning")] Warning = 2,
        [global::Google.Protobuf.Reflection.OriginalName("Error")] Error = 3,
        [global::Google.Protobuf.Reflection.OriginalName("Critical")] Critical = 4,
        [global::Google.Protobuf.Reflection.OriginalName("Exception")] Exception = 5,
        [global::Google.Protobuf.Reflection.OriginalName("Information", PreferredAlias = false)] Information = 1,
        [global::Google.Protobuf.Reflection.OriginalName("Notice")] Notice = 6,
        [global::Google.Protobuf.Reflection.OriginalName("Verbose", PreferredAlias = false)] Verbose = 0,
        [global::Google.Protobuf.Reflection.OriginalName("Medium", PreferredAlias = false)] Medium = 1,
        [global::Google.Protobuf.Reflection.OriginalName("High", PreferredAlias = false)] High = 3,
        [global::Google.Protobuf.Reflection.OriginalName("VeryHigh", PreferredAlias = false)] VeryHigh = 4,
        [global::Google.Protobuf.Reflection.OriginalName("Unspecified", PreferredAlias = false)] Unspecified = 0,
      }
    }
  }

  /// <summary>
  /// Pairs a Log in Query with an Error and an Empty Result, three optional sub-messages on fields
  /// 1 to 3, written as tags 10, 18 and 26. Nothing here makes Error and Result exclusive: both may
  /// be set or neither, and whichever are non-null are written.
  /// </summary>
  public sealed class LogResult : Google.Protobuf.IMessage<LogResult>, Google.Protobuf.IMessage, System.IEquatable<LogResult>, Google.Protobuf.IDeepCloneable<LogResult>  {
    private static readonly Google.Protobuf.MessageParser<LogResult> _parser = new Google.Protobuf.MessageParser<LogResult>(() => new LogResult());
    private Google.Protobuf.UnknownFieldSet _unknownFields;
    public const int QueryFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.Log query_;
    public const int ErrorFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    public const int ResultFieldNumber = 3;
    private global::Zenlavo.AsyncApi.Messages.Empty result_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<LogResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[16]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogResult(LogResult other) : this() {
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogResult Clone() {
      return new LogResult(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Log Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LogResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LogResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // A null sub-message adds nothing, while a present one, even an empty one, XORs in its own
      // hash.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (query_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LogResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.Log();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          Result = new global::Zenlavo.AsyncApi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.Log();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          case 26: {
            if (result_ == null) {
              Result = new global::Zenlavo.AsyncApi.Messages.Empty();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries a raw byte dump on field 1 (tag 10) and a list of ErrorCause.Types.Parameter entries
  /// on field 2 (tag 18). An empty Dump counts as unset, and the list is written as one tag-18
  /// record per element.
  /// </summary>
  public sealed class LogCrash : Google.Protobuf.IMessage<LogCrash>, Google.Protobuf.IMessage, System.IEquatable<LogCrash>, Google.Protobuf.IDeepCloneable<LogCrash>  {
    private static readonly Google.Protobuf.MessageParser<LogCrash> _parser = new Google.Protobuf.MessageParser<LogCrash>(() => new LogCrash());
    private Google.Protobuf.UnknownFieldSet _unknownFields;
    public const int DumpFieldNumber = 1;
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so Dump.Length is read below without a null
    /// test.
    /// </summary>
    private Google.Protobuf.ByteString dump_ = Google.Protobuf.ByteString.Empty;
    /// <summary>
    /// Codec for the Context list, built from tag 18 and the Parameter parser. WriteTo,
    /// CalculateSize and MergeFrom all pass the list through it, so the same tag is used
    /// everywhere.
    /// </summary>
    private static readonly Google.Protobuf.FieldCodec<global::Zenlavo.AsyncApi.Messages.ErrorCause.Types.Parameter> _repeated_context_codec
        = Google.Protobuf.FieldCodec.ForMessage(18, global::Zenlavo.AsyncApi.Messages.ErrorCause.Types.Parameter.Parser);
    /// <summary>
    /// Readonly and exposed only through a getter: callers add or remove entries on this one list
    /// but can't swap it. Only the copy constructor assigns a different instance.
    /// </summary>
    private readonly Google.Protobuf.Collections.RepeatedField<global::Zenlavo.AsyncApi.Messages.ErrorCause.Types.Parameter> context_ = new Google.Protobuf.Collections.RepeatedField<global::Zenlavo.AsyncApi.Messages.ErrorCause.Types.Parameter>();
    public const int ContextFieldNumber = 2;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<LogCrash> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogCrash() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogCrash(LogCrash other) : this() {
      // ByteString is immutable, so sharing the reference is enough. RepeatedField.Clone
      // deep-clones message elements, so the copy's Parameters are separate objects.
      dump_ = other.dump_;
      context_ = other.context_.Clone();
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogCrash Clone() {
      return new LogCrash(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Google.Protobuf.ByteString Dump {
      get { return dump_; }
      set {
        // Null is rejected; assign ByteString.Empty to clear the dump.
        dump_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Google.Protobuf.Collections.RepeatedField<global::Zenlavo.AsyncApi.Messages.ErrorCause.Types.Parameter> Context {
      get { return context_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LogCrash);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LogCrash other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // ByteString's != compares contents, not references. Context must then match element by
      // element, in order.
      if (Dump != other.Dump) return false;
      if(!context_.Equals(other.context_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Dump is skipped at length 0, but the list is hashed even when empty. An empty
      // RepeatedField always gives the same hash, so equal messages still hash alike.
      if (Dump.Length != 0) hash ^= Dump.GetHashCode();
      hash ^= context_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (Dump.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(Dump);
      }
      context_.WriteTo(output, _repeated_context_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Dump.Length != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeBytesSize(Dump);
      }
      size += context_.CalculateSize(_repeated_context_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LogCrash other) {
      if (other == null) {
        return;
      }
      if (other.Dump.Length != 0) {
        Dump = other.Dump;
      }
      context_.Add(other.context_);
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Dump = input.ReadBytes();
            break;
          }
          case 18: {
            // Each tag-18 occurrence adds one Parameter, so entries spread through the input, even
            // with other fields between them, collect in wire order.
            context_.AddEntriesFrom(input, _repeated_context_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same shape as LogResult, except that Query holds a LogCrash. The three optional
  /// sub-messages use tags 10, 18 and 26, merge recursively and compare by value.
  /// </summary>
  public sealed class LogCrashResult : Google.Protobuf.IMessage<LogCrashResult>, Google.Protobuf.IMessage, System.IEquatable<LogCrashResult>, Google.Protobuf.IDeepCloneable<LogCrashResult>  {
    private static readonly Google.Protobuf.MessageParser<LogCrashResult> _parser = new Google.Protobuf.MessageParser<LogCrashResult>(() => new LogCrashResult());
    private Google.Protobuf.UnknownFieldSet _unknownFields;
    public const int QueryFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.LogCrash query_;
    public const int ErrorFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    public const int ResultFieldNumber = 3;
    private global::Zenlavo.AsyncApi.Messages.Empty result_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<LogCrashResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[18]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogCrashResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogCrashResult(LogCrashResult other) : this() {
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogCrashResult Clone() {
      return new LogCrashResult(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LogCrash Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LogCrashResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LogCrashResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (query_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LogCrashResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.LogCrash();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          Result = new global::Zenlavo.AsyncApi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.LogCrash();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          case 26: {
            if (result_ == null) {
              Result = new global::Zenlavo.AsyncApi.Messages.Empty();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps a single string on field 1 (tag 10). The property carries a trailing underscore,
  /// UserTrackingId_, because C# forbids a member with the same name as its enclosing class; the
  /// field-number constant uses the same spelling.
  /// </summary>
  public sealed class UserTrackingId : Google.Protobuf.IMessage<UserTrackingId>, Google.Protobuf.IMessage, System.IEquatable<UserTrackingId>, Google.Protobuf.IDeepCloneable<UserTrackingId>  {
    private static readonly Google.Protobuf.MessageParser<UserTrackingId> _parser = new Google.Protobuf.MessageParser<UserTrackingId>(() => new UserTrackingId());
    private Google.Protobuf.UnknownFieldSet _unknownFields;
    public const int UserTrackingId_FieldNumber = 1;
    /// <summary>
    /// Empty means unset; the string is never null because the setter rejects null.
    /// </summary>
    private string userTrackingId_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<UserTrackingId> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[19]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserTrackingId() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserTrackingId(UserTrackingId other) : this() {
      userTrackingId_ = other.userTrackingId_;
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UserTrackingId Clone() {
      return new UserTrackingId(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string UserTrackingId_ {
      get { return userTrackingId_; }
      set {
        // Assign an empty string, not null, to clear the id.
        userTrackingId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UserTrackingId);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UserTrackingId other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares ordinally, so ids that differ only in case or Unicode normalization are
      // unequal.
      if (UserTrackingId_ != other.UserTrackingId_) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (UserTrackingId_.Length != 0) hash ^= UserTrackingId_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      // An empty id isn't written, so a message holding "" with no unknown fields serializes to
      // zero bytes.
      if (UserTrackingId_.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(UserTrackingId_);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Example: id "abc" gives 1 tag byte + 1 length byte + 3 = 5 bytes.
      if (UserTrackingId_.Length != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(UserTrackingId_);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UserTrackingId other) {
      if (other == null) {
        return;
      }
      if (other.UserTrackingId_.Length != 0) {
        UserTrackingId_ = other.UserTrackingId_;
      }
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If tag 10 appears more than once, the last string read is kept, even an empty one.
            // This lets parsing clear the id where MergeFrom(UserTrackingId) cannot.
            UserTrackingId_ = input.ReadString();
            break;
          }
        }
      }
    }

  }

}
