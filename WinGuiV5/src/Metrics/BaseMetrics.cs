/*
 * Defines typed metric properties and the base metric that gathers them into a name-to-string map
 * for the session logger. A MetricProperty reports its default text until its Value is assigned,
 * and from then on it formats the value; subclasses change only that formatting step. A concrete
 * metric lists its properties in GetProperties. Send walks that list, adds one extra flag entry
 * for each modifiable property, and hands the map to UserSessionLogger.LogMetricAlways tagged with
 * the metric's Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WinGuiV5.Converters;
using WinGuiV5.Enums;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CSharpExtensions;

namespace WinGuiV5.Metrics
{
    public class DateTimeMetricProperty : MetricProperty<DateTime>
    {
        public DateTimeMetricProperty(string name) : base(name, "unknown")
        {
        }

        protected override string GetValueAsString()
        {
            // The value is converted to UTC first because ToUniversalTime always returns a Utc
            // kind, so the round-trip "o" text always ends in Z. An Unspecified kind is treated as
            // local time and shifted by the local offset.
            var value = Value.ToUniversalTime();
            return value.ToString("o");
        }
    }

    public class LogTypeMetricProperty : MetricProperty<LogType>
    {
        public LogTypeMetricProperty() : base("log_type", "unknown")
        {
        }

        public LogTypeMetricProperty(LogType logType) : this()
        {
            Value = logType;
        }

        protected override string GetValueAsString()
        {
            return EnumDescriptionConverter.EnumToString(Value);
        }
    }

    public abstract class MetricBase : IMetric
    {
        public abstract List<IMetricProperty> GetProperties();

        public bool IsSent { get; set; }

        public ExtendedMetricsType Type { get; }

        protected MetricBase(ExtendedMetricsType type)
        {
            Type = type;
        }

        public override string ToString()
        {
            var result = Type + " {" + Environment.NewLine;
            // Each property is appended on its own tab-indented line through its ToString, which
            // formats the value even when it was never set, unlike GetValue.
            result = GetProperties().Aggregate(result, (current, property) => current + "\t" + property + Environment.NewLine);
            result += "}";

            return result;
        }

        public void Send()
        {
            // IsSent is set before the map is built, so it is already true if a later Add or the
            // logger throws.
            IsSent = true;

            var parameters = new Dictionary<string, string>();
            foreach (var property in GetProperties())
            {
                // Dictionary.Add throws on a repeated key, so property names and modified-flag
                // names must be unique within one metric.
                parameters.Add(property.Name, property.GetValue());

                if (property is IModifiableMetricProperty)
                {
                    // Modifiable properties add a second entry, for example expiration plus
                    // modified_expiration, saying whether the value was ever assigned.
                    parameters.Add(((IModifiableMetricProperty)property).ModifiedFlagName, ((IModifiableMetricProperty)property).GetModifiedFlagValue());
                }
            }

            UserSessionLogger.Instance.LogMetricAlways(Type, parameters);
        }
    }

    public class MetricProperty<T> : IMetricProperty
    {
        private T value;
        private readonly string defaultValue;

        /// <summary>
        /// Every assignment through Value sets this, even one equal to the old value. It decides
        /// whether GetValue formats the value or returns the default text.
        /// </summary>
        public bool WasModified { get; set; }

        public string Name { get; }

        public T Value
        {
            get => value;
            set
            {
                WasModified = true;
                this.value = value;
            }
        }

        public MetricProperty(string name, string defaultValue = "unknown")
        {
            Name = name;
            this.defaultValue = defaultValue;
        }

        public virtual string GetValue()
        {
            // An unassigned property reports the constructor's default text, "unknown" unless
            // given otherwise, and never the type's default such as 0 or the minimum date.
            return WasModified ? GetValueAsString() : defaultValue;
        }

        public void SetValue(object newValue)
        {
            // A null or differently typed argument is ignored and leaves WasModified unchanged.
            if (newValue is T typedValue)
            {
                Value = typedValue;
            }
        }

        public override string ToString()
        {
            return $"{Name}: {GetValueAsString()}";
        }

        /// <summary>
        /// Subclasses override only this formatting step, while GetValue still chooses between it
        /// and the default text.
        /// </summary>
        protected virtual string GetValueAsString()
        {
            return Value.GetDescription();
        }
    }

    public class ModifiableMetricProperty<T> : MetricProperty<T>, IModifiableMetricProperty
    {
        public string ModifiedFlagName { get; }

        public ModifiableMetricProperty(string name, string modifiedFlagName, string defaultValue = "unknown") : base(name, defaultValue)
        {
            ModifiedFlagName = modifiedFlagName;
        }

        public string GetModifiedFlagValue()
        {
            return WasModified.ToMetricsBool();
        }

        public override string ToString()
        {
            // Prints Value directly rather than through GetValueAsString, followed by a marker
            // showing whether it was assigned.
            return $"{Name}: {Value} " + (WasModified ? "[Modified]" : "[Not modified]");
        }
    }

    public class SourceMetricProperty : MetricProperty<MetricsSource>
    {
        public SourceMetricProperty() : base("source", "unknown")
        {
        }

        public SourceMetricProperty(MetricsSource source) : this()
        {
            Value = source;
        }

        protected override string GetValueAsString() 
        {         
            return MetricsHelper.SourceToString(Value);
        }
    }
}
