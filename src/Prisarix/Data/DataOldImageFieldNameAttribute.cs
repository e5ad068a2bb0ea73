using System;

namespace Prisarix.Data;

/// <summary>
/// Атрибут, определяющий старое имя поля, используемого при отображении списка.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class DataOldImageFieldNameAttribute : DataOldFieldNameAttributeBase
{
    /// <summary>
    /// The old name is kept in OldName by the base class.
    /// </summary>
    public DataOldImageFieldNameAttribute(string oldName) : base(oldName)
    {
    }
}
