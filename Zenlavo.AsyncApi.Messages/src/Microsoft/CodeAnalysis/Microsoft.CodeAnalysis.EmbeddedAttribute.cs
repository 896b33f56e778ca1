using System;

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Internal marker attribute with no state; only its presence carries meaning.
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddedAttribute"/> class.
        /// </summary>
        public EmbeddedAttribute()
        {
        }
    }
}
