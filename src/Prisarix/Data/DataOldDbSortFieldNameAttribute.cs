using System;

namespace Prisarix.Data;

/// <summary>
/// Атрибут, определяющий старое имя поля, используемого при отображении списка.
/// Сделнан перерасчет порядка сортировки обьектов на основе данного поля.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class DataOldDbSortFieldNameAttribute : DataOldFieldNameAttributeBase
{
    /// <summary>
    /// The old name is passed to the base class, which keeps it unchanged in OldName.
    /// </summary>
    public DataOldDbSortFieldNameAttribute(string oldName) : base(oldName)
    {
    }
}
