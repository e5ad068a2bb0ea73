using System;

namespace Prisarix.Data;

/// <summary>
/// Common base for all old field name attributes. OldName is fixed in the constructor and only the
/// class itself can change it afterwards.
/// </summary>
public abstract class DataOldFieldNameAttributeBase : Attribute
{
    protected DataOldFieldNameAttributeBase(string oldName)
    {
        OldName = oldName;
    }

    /// <summary>
    /// Возвращает старое имя поля.
    /// </summary>
    public string OldName { get; private set; }
}
