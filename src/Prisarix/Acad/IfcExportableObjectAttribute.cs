using System;

namespace Prisarix.Acad
{
    /// <summary>
    /// Marks a model object class that the IFC export offers as a class of its own in the type
    /// mapping. Only the class that carries the attribute is listed, not its subclasses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class IfcExportableObjectAttribute : Attribute
    {
        /// <summary>
        /// Name of the class shown to users: a string or a member of a localization dictionary.
        /// </summary>
        public object Text { get; set; }
    }
}
