using System;

namespace Prisarix.Data;

/// <summary>
/// Атрибут, определяющий старое имя типа, использовалось в 2010 версии приложения
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class DataTypeOldNameAttribute : Attribute
{
    /// <summary>
    /// The old type name is stored as given. Unlike the field attributes, it stays settable after
    /// construction.
    /// </summary>
    public DataTypeOldNameAttribute(string oldName)
    {
        OldName = oldName;
    }

    /// <summary>
    /// Возвращает старое имя типа, использовалось в 2010 версии приложения
    /// </summary>
    public string OldName { get; set; }
}
