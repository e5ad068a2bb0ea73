using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Schemes;

/// <summary>
/// Идентифицирует часть проекта, получающую собственную схему.
/// </summary>
/// <param name="Kind">Вид части.</param>
/// <param name="Id">Ключ части.</param>
public readonly record struct SchemePartKey(SchemePartKind Kind, int Id)
{
    /// <summary>
    /// Возвращает ключ части системы.
    /// </summary>
    public static SchemePartKey Of(DbAsuSystemElement element)
    {
        // Element keys use the element's DbId. A key built from a system element therefore equals
        // the key read back from its scheme's PartKind and PartId, which lets Bind and Of match
        // them.
        Guard.ThrowIf.Argument.IsNull(element);
        return new SchemePartKey(SchemePartKind.Element, element.DbId);
    }

    /// <summary>
    /// Возвращает ключ части, которой принадлежит схема.
    /// </summary>
    public static SchemePartKey Of(DbAsuScheme scheme)
    {
        Guard.ThrowIf.Argument.IsNull(scheme);
        return new SchemePartKey(scheme.PartKind, scheme.PartId);
    }
}
