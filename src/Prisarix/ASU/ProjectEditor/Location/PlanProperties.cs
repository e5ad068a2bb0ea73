using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ObjectLib.Spatial.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Свойства листа плана.
/// </summary>
public sealed class PlanProperties
{
    /// <summary>
    /// Создаёт свойства листа.
    /// </summary>
    /// <param name="sheet">Лист плана.</param>
    public PlanProperties(PlanSheet sheet)
    {
        Guard.ThrowIf.Argument.IsNull(sheet);
        this.Sheet = sheet.Name;
        // A plan without a level shows an empty floor instead of failing.
        this.Level = sheet.Plan.Level is { } level ? LevelText.Of(level) : string.Empty;
    }

    /// <summary>
    /// Лист.
    /// </summary>
    [PropertyOrder(0)]
    [Property(Text = SpatialDbLocalizationDictionary.План, ReadOnly = true)]
    public string Sheet { get; }

    /// <summary>
    /// Этаж.
    /// </summary>
    [PropertyOrder(1)]
    [Property(Text = SpatialDbLocalizationDictionary.Уровень, ReadOnly = true)]
    public string Level { get; }
}
