using System;
using System.Collections.Generic;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Позиция по объекту, установленному в шкаф, который не является составной частью узла,
/// а сам непосредственно <see cref="DbAsuNodeInstance">идёт в шкаф</see>.
/// </summary>
public sealed class StandaloneMountedTreeItem : MountedDeviceTreeItem, IDeletableRow
{

    /// <summary>
    /// Модель проекта.
    /// </summary>
    private readonly AsuProjectModel _model;

    /// <summary>
    /// Диалоги кабелей проекта.
    /// </summary>
    private readonly ICableDialogs _dialogs;

    /// <summary>
    /// Создание позиции по конечному устройству, установленному в шкаф.
    /// </summary>
    /// <param name="mounted">Многократный элемент дерева проекта, установленный в эту позицию.</param>
    /// <param name="parentKey">Ключ родительской строки дерева проекта.</param>
    /// <param name="services">Службы строк проекта.</param>
    /// <param name="dialogs">Диалоги кабелей проекта.</param>
    internal StandaloneMountedTreeItem(MountedDevice mounted, TreeRowKey parentKey, RowServices services, ICableDialogs dialogs)
        : base(mounted, parentKey, services)
    {
        // Services are checked again here because the model is taken from them after the base
        // constructor has run.
        Guard.ThrowIf.Argument.IsNull(services);
        Guard.ThrowIf.Argument.IsNull(dialogs);
        _model = services.Model;
        _dialogs = dialogs;
    }

    /// <summary>
    /// Совокупность изображений, представляющих устройство в дереве проекта.
    /// </summary>
    public override IEnumerable<Enum> Images => Mounted.Node.Images();

    /// <summary>
    /// <see cref="DbAsuNodeInstance">Устройство</see>, которое берётся в шкаф. <b>null</b> – в шкаф такое устройство не берётся.
    /// </summary>
    public override DbAsuNodeInstance? MountedToPlace => Mounted.Node;

    /// <summary>
    /// Значение, указывающее, можно ли удалить выбранную строку.
    /// </summary>
    public bool CanDelete => true;

    /// <summary>
    /// Значение, указывающее, можно ли удалить выбранную строку вместе с другими выбранными строками.
    /// </summary>
    public bool CanDeleteWithOthers => true;

    /// <summary>
    /// Вопрос об удалении строки.
    /// </summary>
    public string DeleteQuestion => string.Format(AsuProjectEditorLocalizationDictionary.УдалитьОбъект.GetLocalizedString(), Text);

    /// <summary>
    /// Удаление выбранной строки.
    /// </summary>
    /// <returns>Удалено ли содержимое строки.</returns>
    public bool Delete() => _model.Nodes.DeleteNode(Mounted.Node);

    /// <summary>
    /// Создание модельных свойств элемента по объекту, установленному в шкаф.
    /// </summary>
    /// <returns>Модельные свойства устройства.</returns>
    public override object CreateProperties()
        => new StandaloneDeviceProperties(_model, Mounted.Node, _dialogs);

    /// <inheritdoc/>
    bool IDeletableRow.DeletesContent => false;
}
