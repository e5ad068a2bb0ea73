using System;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Utils;

namespace Prisarix.Acad.Settings;

/// <summary>
/// Настройки перекрестной разработки.
/// </summary>
[Component]
public sealed class CrossProductSettingsService : ICrossProductSettingsService
{
    private const double DefaultAutoRotateMaxWallDistanceMm = 1000.0;

    private double _autoRotateMaxWallDistanceMm = DefaultAutoRotateMaxWallDistanceMm;

    /// <summary>
    /// Типовой слой заметки при трассировке.
    /// </summary>
    public NoteLayerRule DefaultNoteLayerRule { get; set; } = NoteLayerRule.Kr;

    /// <summary>
    /// Путь, по которому расположен сервер Evos.Collaboration.
    /// </summary>
    public string EvosCollaborationServerUrl { get; set; } = string.Empty;
    
    /// <summary>
    /// Проект для взамодействия с сервером Evos.Collaboration.
    /// </summary>
    public string EvosCollaborationServerProject { get; set; } = string.Empty;

    /// <summary>
    /// Ветка для взамодействия с сервером Evos.Collaboration. По умолчанию main.
    /// </summary>
    public string EvosCollaborationServerBranch { get; set; } = "main";

    /// <summary>
    /// Максимальная длина контура проёма (в мм) для попадания в аббревиатурную маркировку.
    /// </summary>
    public double OpeningSizeLimitOfAbbreviatedMarking { get; set; } = 50.0d;

    /// <summary>
    /// Максимальное расстояние до несущей или ненесущей стены для автоматического поворота размещаемого объекта, мм.
    /// </summary>
    public double AutoRotateMaxWallDistanceMm
    {
        get => _autoRotateMaxWallDistanceMm;
        // Negative distances are clamped to zero.
        set => _autoRotateMaxWallDistanceMm = Math.Max(0.0, value);
    }

    /// <summary>
    /// Устанавливает значения по умолчанию.
    /// </summary>
    public void SetDefaults()
    {
        DefaultNoteLayerRule = NoteLayerRule.Kr;
        EvosCollaborationServerUrl = string.Empty;
        EvosCollaborationServerProject = string.Empty;
        EvosCollaborationServerBranch = "main";
        OpeningSizeLimitOfAbbreviatedMarking = 50.0d;
        AutoRotateMaxWallDistanceMm = DefaultAutoRotateMaxWallDistanceMm;
    }
}
