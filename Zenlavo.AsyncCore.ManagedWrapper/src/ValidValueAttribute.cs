using System;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// Documents that the member named PropertyName of the marked parameter must equal Value for
    /// the call to be valid, e.g. [ValidValue(nameof(TresorId.HasValue), true)].
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = true)]
    public sealed class ValidValueAttribute : Attribute
    {
        public string PropertyName { get; }

        public object Value { get; }

        public ValidValueAttribute(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }
    }
}
