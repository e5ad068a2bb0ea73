using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Guard;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Куда загрузить помещения уровня чертежа: в уровень проекта, в новый или не загрузить вовсе</summary>
public sealed class StoreyTarget
{
    /// <summary>
    /// Instances come only from the three factories, which keep Level and Loads consistent.
    /// </summary>
    private StoreyTarget(string text, DbSpatialLevel? level, bool loads)
    {
        Text = text;
        Level = level;
        Loads = loads;
    }

    /// <summary>Отображение варианта</summary>
    public string Text { get; }

    /// <summary>Уровень проекта; у нового уровня и у «Не загружать» его нет</summary>
    public DbSpatialLevel? Level { get; }

    /// <summary>Будут ли на этом уровне помещения</summary>
    public bool Loads { get; }

    internal static StoreyTarget Onto(DbSpatialLevel level)
    {
        ThrowIf.Argument.IsNull(level);
        // Choosing an existing level loads rooms into that level.
        return new StoreyTarget(LevelText.Of(level), level, true);
    }

    /// <summary>
    /// The new-level choice has no level yet but still loads rooms.
    /// </summary>
    internal static StoreyTarget NewLevel() => new(AsuProjectEditorLocalizationDictionary.НовыйУровень.GetLocalizedString(), null, true);

    /// <summary>
    /// Only this choice has Loads false; its rooms are skipped.
    /// </summary>
    internal static StoreyTarget Nowhere() => new(AsuProjectEditorLocalizationDictionary.НеЗагружать.GetLocalizedString(), null, false);
}
