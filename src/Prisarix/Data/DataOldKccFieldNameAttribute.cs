using System;

namespace Prisarix.Data;

/// <summary>
/// Атрибут, определяющий старое имя поля типа ref_puid.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class DataOldKccFieldNameAttribute : DataOldFieldNameAttributeBase
{
    /// <summary>
    /// The old name is kept in OldName by the base class.
    /// </summary>
    public DataOldKccFieldNameAttribute(string oldName) : base(oldName)
    {
    }
}
