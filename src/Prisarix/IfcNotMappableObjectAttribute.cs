using System;
using Prisarix.Studio;

namespace Prisarix
{
    /// <summary>
    /// Marks an object type that the IFC export does not map to an IFC type, in every application but
    /// those listed in <see cref="ExceptApplication"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public sealed class IfcNotMappableObjectAttribute : Attribute
    {
        /// <summary> The applications in which the type is mapped after all. </summary>
        public ApplicationTypeEnum[] ExceptApplication { get; set; } = Array.Empty<ApplicationTypeEnum>();
    }
}
