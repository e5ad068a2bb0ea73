using System;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.PM;

/// <summary>
/// Представляет собой реализацию интерфейса <see cref="ISelectObjectEditorSelector"/> для
/// выбора кривой светораспределения светильника, внешнего и внутреннего контента
/// </summary>
class CurvePmContentSelector : ISelectObjectEditorSelector
{
    private readonly DbElLighting _lighting;

    /// <summary>
    /// Конструктор принимает родительский светильник
    /// </summary>
    public CurvePmContentSelector(DbElLighting lighting) => _lighting = lighting;

    /// <summary>
    /// Метод выбора или редактирования внешний .PM файл, .IES файл
    /// </summary>
    public object Select()
    {
        // When no curve is stored yet, the user must first pick a file, and the editor opens only
        // after a successful pick. Otherwise the stored curve is loaded straight into the editor.
        using var dialogu = new KccForm();
        var functionalDialogStack = CwPlatform.ResolveNotNull<IDialogStack>();
        if (String.IsNullOrEmpty(_lighting.CurvePmContent))
        {
            if (dialogu.KccSelect())
            {
                dialogu.ShowDialogOnOwner(functionalDialogStack);
                _lighting.CurvePmContent = dialogu.KccData.ToString();
                return _lighting.CurvePmContent;
            }
        }
        else
        {
            dialogu.SetData(_lighting.CurvePm);
            dialogu.ShowDialogOnOwner(functionalDialogStack);
            // Content is written back only if the editor still holds curve content.
            if (dialogu.KccData.CurvePmContent != null)
            {
                _lighting.CurvePmContent = dialogu.KccData.ToString();
                return _lighting.CurvePmContent;
            }
        }
        // If the pick is cancelled, the stored content is returned unchanged.
        return _lighting.CurvePmContent;
    }
}
