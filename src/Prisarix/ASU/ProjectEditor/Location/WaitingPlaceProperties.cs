/*
 * Read-only property model for a row that describes a required placement. Position shows the
 * description passed in. Level always shows the localized "not placed" label, because such a row
 * has no placement object yet. PropertyOrder puts the position first and the level second.
 */
namespace Prisarix.ASU.ProjectEditor.Location;

using Prisarix.Common.Guard;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.Platform.Localization;
using Localization;
using Prisarix.Reflection;

/// <summary>
/// Свойства строки, описывающей требование расположения
/// </summary>
public sealed class WaitingPlaceProperties
{
    /// <inheritdoc cref="WaitingPlaceProperties"/>
    public WaitingPlaceProperties(string position)
    {
        // A null position is rejected, but an empty string is accepted and shown as it is.
        Guard.ThrowIf.Argument.IsNull(position, nameof(position));
        Position = position;
    }
    /// <summary>
    /// Описание расположения устройства
    /// </summary>
    [PropertyOrder(0)]
    [Property(Text = PlatformLocalizationDictionary.Расположение, ReadOnly = true)]
    public string Position { get; }
    /// <summary>
    /// Объект размещения устройства
    /// </summary>
    [PropertyOrder(1)]
    [Property(Text = SpatialDbLocalizationDictionary.Объект, ReadOnly = true)]
    public string Level => AsuProjectEditorLocalizationDictionary.НеРасставлено.GetLocalizedString();
}
