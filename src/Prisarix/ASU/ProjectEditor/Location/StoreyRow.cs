/*
 * Holds one row of the level-import decision: a drawing storey, its display text, and the targets
 * its rooms may be loaded into. Changing Target raises PropertyChanged so the view can follow the
 * choice.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Guard;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Import;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Строка перечня вариантов для решения по уровню: этаж, куда загрузить его помещения</summary>
public sealed class StoreyRow : INotifyPropertyChanged
{
    /// <summary>
    /// The value starts as one of Targets, chosen in the constructor.
    /// </summary>
    private StoreyTarget _target;

    internal StoreyRow(SourceStorey storey, ImmutableArray<DbSpatialLevel> levels)
    {
        ThrowIf.Argument.IsNull(storey);
        Storey = storey;
        Text = LevelText.Of(storey.Name, storey.Elevation);
        // There is one Onto entry per project level, in the given order, followed by "new level"
        // and "don't load". So three project levels give five targets.
        ImmutableArray<StoreyTarget> onto = levels.Select(StoreyTarget.Onto).ToImmutableArray();
        StoreyTarget newLevel = StoreyTarget.NewLevel();
        StoreyTarget nowhere = StoreyTarget.Nowhere();
        Targets = onto.Add(newLevel).Add(nowhere);
        // The default target is the existing project level the storey matches, found by reference
        // among the Onto entries. Without a match, a storey that has rooms defaults to a new
        // level, and an empty storey defaults to not loading.
        DbSpatialLevel? found = storey.LevelIn(levels);
        _target = found is not null ? onto.First(target => ReferenceEquals(target.Level, found))
            : storey.Rooms.IsEmpty ? nowhere : newLevel;
    }

    /// <summary>Изменилась выбранная цель</summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Уровень разбора</summary>
    public SourceStorey Storey { get; }

    /// <summary>Отображение строки в решении</summary>
    public string Text { get; }

    /// <summary>Сколько помещений на этом уровне</summary>
    public int RoomCount => Storey.Rooms.Length;

    /// <summary>Что можно выбрать</summary>
    public ImmutableArray<StoreyTarget> Targets { get; }

    /// <summary>Во что поместить</summary>
    public StoreyTarget Target
    {
        get => _target;
        set
        {
            ThrowIf.Argument.IsNull(value);
            // Targets are compared by reference, so setting the same instance raises no event.
            if (ReferenceEquals(value, _target))
                return;
            _target = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Target)));
        }
    }
}
