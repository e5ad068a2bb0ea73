/*
 * Presents a node in a property grid, with rows ordered by PropertyOrder. Getters read the node
 * directly, while every setter goes through model.Nodes and never writes node fields itself. When
 * a rename is refused, the name stays as it was and a warning dialog shows the rejected value.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>Свойства узла в сетке свойств.</summary>
public class NodeInstanceProperties
{
    private readonly AsuProjectModel _model;
    private readonly DbAsuNodeInstance _node;
    private readonly IEditorDialogs _dialogs;

    public NodeInstanceProperties(
        AsuProjectModel model, DbAsuNodeInstance node, IEditorDialogs dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(dialogs);

        _model = model;
        _node = node;
        _dialogs = dialogs;
    }

    [PropertyOrder(1)]
    [Property(Text = AsuDbLocalizationDictionary.Название)]
    public string Name
    {
        get => _node.InstanceName;
        set
        {
            // A null name throws here, before the model is asked to rename.
            Guard.ThrowIf.Argument.IsNull(value);
            // RenameNode returns false when it refuses the name, and the dialog then shows the
            // name the user tried.
            if (!_model.Nodes.RenameNode(_node, value))
            {
                _dialogs.WarnNameRefused(
                    value, AsuProjectEditorLocalizationDictionary.ИмяЗанято);
            }
        }
    }

    [PropertyOrder(2)]
    [Property(
        Text = AsuDbLocalizationDictionary.ШаблонУзла,
        ReadOnly = true)]
    public string Template => _node.Template?.DisplayTitle() ?? string.Empty;

    /// <summary>
    /// A node with no system element shows an empty string; otherwise the model's Systems builds
    /// the full number.
    /// </summary>
    [PropertyOrder(3)]
    [Property(
        Text = AsuDbLocalizationDictionary.Система,
        ReadOnly = true)]
    public string Element => _node.Element == null ? string.Empty : _model.Systems.FullNumber(_node.Element);

    /// <remarks>Флажок показывает обратное значение
    /// <see cref="DbAsuNodeInstance.ExcludedFromSpecification"/>.</remarks>
    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.УчитыватьВОтчете)]
    public bool InSpecification
    {
        // The value is inverted: a node excluded from the specification shows an unchecked box.
        get => !_node.ExcludedFromSpecification;
        set => _model.Nodes.SetInSpecification(_node, value);
    }

    [PropertyOrder(100)]
    [Property(Text = PlatformLocalizationDictionary.ВыделятьПоМаске)]
    public bool IsMarkedByMask
    {
        // Reads the stored mark on the node, while the setter changes it through model.Nodes.
        get => StoredMarks.IsByMask(_node);

        set => _model.Nodes.SetMarkedByMask(_node, value);
    }
}
