using System;

namespace Prisarix.Data.SerializationConverters
{
    /// <summary>
    /// Old name of a graphic field: the column under that name held the graphic bytes before they
    /// moved to the field's own column. <see cref="DbGraphicSerializationConverter"/> carries them
    /// over.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldGraphicFieldAttribute : DataOldFieldNameAttributeBase
    {
        /// <summary>
        /// The old name is kept in OldName by the base class.
        /// </summary>
        public DataOldGraphicFieldAttribute(string oldName) : base(oldName)
        {
        }
    }
}
