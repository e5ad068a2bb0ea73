using System;

namespace Prisarix.Utils
{
    /// <summary>
    /// Says who a field's object belongs to (who made it and ends its life), for example "The
    /// constructor argument": the class only uses the object and does not dispose of it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class BelongsToAttribute : Attribute
    {
        /// <summary>
        /// The owner of the field's object is <paramref name="owner"/>.
        /// </summary>
        public BelongsToAttribute(string owner)
        {
            Owner = owner?.Trim() ?? string.Empty;
        }

        /// <summary> Who the object belongs to. </summary>
        public string Owner { get; }
    }
}
