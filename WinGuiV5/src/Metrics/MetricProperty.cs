/*
 * Named metric values that report a default text until they are assigned. MetricProperty tracks
 * whether Value was ever set. The modifiable variant also reports that fact under a second name,
 * and the source variant formats MetricsSource through MetricsHelper.
 */
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CSharpExtensions;

namespace WinGuiV5.Metrics
{
    public class MetricProperty<T> : IMetricProperty
    {
        public bool WasModified { get; set; }

        public string Name { get; }

        public T Value
        {
            get => value;
            set
            {
                // Any assignment counts as a modification, even one equal to the previous value or
                // the default.
                WasModified = true;
                this.value = value;
            }
        }

        private readonly string defaultValue;
        private T value;

        public MetricProperty(string name, string defaultValue = "unknown")
        {
            Name = name;
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Example: a new property named "result" yields "unknown" until Value is assigned, and the
        /// converted value afterwards.
        /// </summary>
        public virtual string GetValue() => WasModified ? GetValueAsString() : defaultValue;

        public void SetValue(object newValue)
        {
            // A value of another type, or null, is ignored and leaves WasModified unchanged.
            if (newValue is T newTValue) Value = newTValue;
        }

        public override string ToString() => Name + ": " + GetValueAsString();

        protected virtual string GetValueAsString() => Value.GetDescription();
    }

    public class ModifiableMetricProperty<T> : MetricProperty<T>, IModifiableMetricProperty
    {
        public string ModifiedFlagName { get; }

        public ModifiableMetricProperty(string name, string modifiedFlagName, string defaultValue = "unknown") : base(name, defaultValue)
        {
            ModifiedFlagName = modifiedFlagName;
        }

        public string GetModifiedFlagValue() => WasModified.ToMetricsBool();

        /// <summary>
        /// Unlike the base, this prints Value directly and appends whether it was modified.
        /// </summary>
        public override string ToString() => Name + ": " + Value + " " + (WasModified ? "[Modified]" : "[Not modified]");
    }

    public class SourceMetricProperty : MetricProperty<MetricsSource>
    {
        public SourceMetricProperty() : base("source")
        {
        }

        public SourceMetricProperty(MetricsSource source) : this()
        {
            Value = source;
        }

        protected override string GetValueAsString() => MetricsHelper.SourceToString(Value);
    }
}
