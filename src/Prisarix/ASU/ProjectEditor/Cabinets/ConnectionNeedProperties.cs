/*
 * Shows a ConnectionNeed in the property panel as three read-only values in a fixed order: display
 * title, number of connections and number of nodes. Each getter reads the need on every access
 * instead of caching a value.
 */
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Свойства требуемых подключений для панели свойств строки
/// <see cref="ConnectionNeedTreeItem"/>.
/// </summary>
public sealed class ConnectionNeedProperties
{
    private readonly ConnectionNeed _need;

    public ConnectionNeedProperties(ConnectionNeed need)
    {
        Guard.ThrowIf.Argument.IsNull(need, nameof(need));

        _need = need;
    }

    [PropertyOrder(1)]
    [Property(
        Text = ObjectLibOpsLocalizationDictionary.ИмяСигнала,
        ReadOnly = true)]
    public string ConnectionType => _need.DisplayTitle();

    /// <summary>
    /// Equals the number shown after the colon in ConnectionNeedTreeItem.Text.
    /// </summary>
    [PropertyOrder(2)]
    [Property(
        Text = PlatformLocalizationDictionary.Количество,
        ReadOnly = true)]
    public int Count => _need.Connections.Length;

    /// <summary>
    /// The length of the need's Nodes, or zero when there are none.
    /// </summary>
    [PropertyOrder(3)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.Комплексов,
        ReadOnly = true)]
    public int NodeCount => _need.Nodes.Length;
}
