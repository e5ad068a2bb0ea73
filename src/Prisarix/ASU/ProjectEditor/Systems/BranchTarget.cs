/*
 * Pairs a system element with the title it is shown under, and derives an image from the element's
 * kind. Instances are created only inside the assembly, and the constructor rejects a null element
 * or title.
 */
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>
/// Элемент системы с подписью.
/// </summary>
public sealed class BranchTarget
{
    #region Конструктор
    internal BranchTarget(DbAsuSystemElement element, string title)
    {
        Guard.ThrowIf.Argument.IsNull(element);
        Guard.ThrowIf.Argument.IsNull(title);

        Element = element;
        Title = title;
    }
    #endregion

    #region Свойства
    public DbAsuSystemElement Element { get; }

    public string Title { get; }

    /// <summary>
    /// Изображение по виду элемента.
    /// </summary>
    public SystemImages Image => SystemElementKindImages.Image(Element.Kind);
    #endregion
}
