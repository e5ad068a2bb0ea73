/*
 * Applies the layer rule stored on a note by dispatching to the updater registered for that rule.
 * It can also reset a note to the default rule taken from the cross-product settings. A note is
 * either an AcadAttributeNote or an AcadTextElement, and both types are read and written through
 * their NoteLayerRule property.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.Settings;
using Prisarix.CAE.NoteSettings;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

/// <summary>
/// Сервис слоя текста на плане.
/// </summary>
[Component]
public sealed class NoteLayerService : INoteLayerService
{
    private readonly ICrossProductSettingsService _crossProductSettingsService;
    private readonly Dictionary<NoteLayerRule, INoteLayerUpdater> _noteLayerUpdaters;

    /// <summary>
    /// Инициализирует класс <see cref="NoteLayerService"/>.
    /// </summary>
    /// <param name="noteLayerUpdaters">Список обработчиков стилей надписи.</param>
    /// <param name="crossProductSettingsService">Сервис настроек.</param>
    public NoteLayerService(
        IReadOnlyList<INoteLayerUpdater> noteLayerUpdaters,
        ICrossProductSettingsService crossProductSettingsService)
    {
        Guard.ThrowIf.Argument.IsNull(noteLayerUpdaters, nameof(noteLayerUpdaters));
        Guard.ThrowIf.Argument.IsNull(crossProductSettingsService, nameof(crossProductSettingsService));

        // ToDictionary throws if two updaters report the same rule, so each rule may have at most
        // one updater.
        _noteLayerUpdaters = noteLayerUpdaters.ToDictionary(u => u.NoteLayerRule, u => u);
        _crossProductSettingsService = crossProductSettingsService;
    }

    /// <inheritdoc/>
    public void SetNoteLayer(IAcadNet net, GlobalId noteId)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));

        // An id that opens as neither note type is left untouched.
        if (!TryGetNoteLayerRule(net, noteId, out var noteLayerRule))
        {
            return;
        }

        // A rule with no registered updater is ignored without error.
        if (_noteLayerUpdaters.TryGetValue(noteLayerRule, out var noteLayerUpdater) && noteLayerUpdater != null)
        {
            noteLayerUpdater.UpdateLayer(net, noteId);
        }
    }

    /// <inheritdoc/>
    public void SetDefaultLayerRule(IAcadNet net, GlobalId noteId)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));

        // The two checks run independently of each other. This method changes only the stored
        // rule; the layer itself changes only when SetNoteLayer is called afterwards.
        if (net.TryOpenObjectAs<AcadAttributeNote>(noteId, out var attributeNote))
        {
            attributeNote.NoteLayerRule = DefaultNoteLayerRule;
        }

        if (net.TryOpenObjectAs<AcadTextElement>(noteId, out var textElement))
        {
            textElement.NoteLayerRule = DefaultNoteLayerRule;
        }
    }

    /// <inheritdoc/>
    public NoteLayerRule DefaultNoteLayerRule => _crossProductSettingsService.DefaultNoteLayerRule;

    private static bool TryGetNoteLayerRule(IAcadNet net, GlobalId noteId, out NoteLayerRule noteLayerRule)
    {
        // This default value is meaningful only when the method returns false.
        noteLayerRule = default;

        // The attribute note is tried first, and the text element lookup runs only when the id
        // does not open as an attribute note.
        if (net.TryOpenObjectAs<AcadAttributeNote>(noteId, out var attributeNote))
        {
            noteLayerRule = attributeNote.NoteLayerRule;
            return true;
        }

        if (net.TryOpenObjectAs<AcadTextElement>(noteId, out var textElement))
        {
            noteLayerRule = textElement.NoteLayerRule;
            return true;
        }

        return false;
    }
}
