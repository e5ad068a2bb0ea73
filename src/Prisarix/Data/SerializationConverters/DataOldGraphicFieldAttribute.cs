using System;

namespace Prisarix.Data.SerializationConverters
{
    /// <summary>
    /// Старое имя поля графики: при открытии базы данные старой колонки переносит
    /// <see cref="DbGraphicSerializationConverter"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldGraphicFieldAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldGraphicFieldAttribute(string oldName) : base(oldName)
        {
        }
    }
}
