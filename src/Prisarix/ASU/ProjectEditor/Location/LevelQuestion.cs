using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Вопрос про один подуровень: взять существующий или задать новый (с именем,
/// отметкой и высотой). Готовый ответ отдаёт <see cref="Choice"/>.
/// </summary>
public sealed class LevelQuestion : INotifyPropertyChanged
{
    bool _picksExisting;
    string _name;

    public LevelQuestion(
        AsuProjectEditorLocalizationDictionary title,
        ImmutableArray<LevelOption> levels,
        double nextElevation)
    {
        Title = title;
        Levels = levels;
        // With no levels Existing stays null and PicksExisting starts false, so the dialog starts
        // on the new-level branch.
        Existing = levels.FirstOrDefault();
        // The default name avoids names already used by the offered levels.
        _name = LevelNames.Next(levels.Select(option => option.Level).ToImmutableArray());
        // The dialog edits whole millimetres, so the elevation is rounded: 3000.6 becomes 3001.
        Elevation = (int)Math.Round(nextElevation);
        // Default height is 3000 mm; NewLevel replaces it.
        Height = 3000;
    }

    /// <summary>
    /// Вопрос про новый подуровень с заданными именем, отметкой и высотой.
    /// </summary>
    public static LevelQuestion NewLevel(
        AsuProjectEditorLocalizationDictionary title, string name, double elevation, double height)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        return new LevelQuestion(title, ImmutableArray<LevelOption>.Empty, elevation)
        {
            Name = name,
            Height = (int)Math.Round(height),
        };
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Заголовок вопроса.</summary>
    public AsuProjectEditorLocalizationDictionary Title { get; }

    /// <summary>Существующие уровни, из которых можно выбрать.</summary>
    public ImmutableArray<LevelOption> Levels { get; }

    /// <summary>Есть ли существующие уровни для выбора.</summary>
    public bool HasLevels => !Levels.IsEmpty;

    public bool PicksExisting
    {
        get => _picksExisting;
        set
        {
            if (value == _picksExisting)
            {
                return;
            }
            _picksExisting = value;
            // Both notifications are sent because the two radio buttons and enabled states bind to
            // opposite properties.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PicksExisting)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MakesNew)));
        }
    }

    public bool MakesNew
    {
        get => !PicksExisting;
        set => PicksExisting = !value;
    }

    /// <summary>Выбранный уровень.</summary>
    public LevelOption? Existing { get; set; }

    /// <summary>Имя нового уровня: предложено имя по умолчанию.</summary>
    public string Name
    {
        get => _name;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _name = value;
        }
    }

    /// <summary>Отметка нового уровня, мм.</summary>
    public int Elevation { get; set; }

    /// <summary>Высота нового уровня, мм.</summary>
    public int Height { get; set; }

    /// <summary>
    /// Выбранное: существующий подуровень или новый с обрезанным именем,
    /// отметкой и высотой; <see langword="null"/> — если выбор не задан.
    /// </summary>
    public Prisarix.ObjectLib.Spatial.Model.LevelChoice? Choice()
    {
        if (PicksExisting)
        {
            var existing = Existing?.Level;
            // An existing level is returned with its own id and values; a new one gets a null id.
            return existing is null ? null : new(existing.DbId, existing.Name, existing.Elevation, existing.Height);
        }
        var name = Name.Trim();
        // A new level needs a name that is not blank after trimming and a positive height;
        // elevation may be zero or negative.
        return name.Length > 0 && Height > 0
            ? new(null, name, Elevation, Height)
            : null;
    }
}
