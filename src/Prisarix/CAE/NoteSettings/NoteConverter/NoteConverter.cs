/*
 * Picks the first configured note pattern that accepts a given object for a numeric note type.
 * Callers first register note types with AddNoteConvertItem. Each Convert call then reloads the
 * settings file named after the active pattern file. It refills the registered items from the
 * matching note types in that file and scans the matching item's patterns in order. A missing
 * path, an unloadable file, an unregistered type or no accepting pattern all give null.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using static Prisarix.OS;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.NoteSettings.NoteConverter;

public sealed class NoteConverter
{
    public NoteConverter(INoteService noteService)
    {
        Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
        _noteService = noteService;
    }

    /// <summary>
    /// Settings are reloaded on every call, so the result always reflects the file as it is at that
    /// moment.
    /// </summary>
    public INotePatternItem? Convert(object obj, int noteTypeId)
    {
        if (!LoadSettings(SettingsFileName))
        {
            return null;
        }

        var noteConvertItem = GetNoteConvertItemsByNoteType(noteTypeId);
        if (noteConvertItem == null)
        {
            return null;
        }
        // Order decides the result: the first pattern whose IsValidForObject returns true wins, so
        // earlier children take priority.
        foreach (var notePatternItem in noteConvertItem.NotePatternItems)
        {
            if (notePatternItem != null && notePatternItem.IsValidForObject(obj))
            {
                return notePatternItem;
            }
        }

        return null;
    }

    private NoteConvertItem? GetNoteConvertItemsByNoteType(int noteTypeId)
    {
        foreach (var noteConvertItem in _noteConvertItems)
        {
            // Matching uses the enum's integer value. If a type is registered more than once, the
            // first registration added is used.
            if ((int)noteConvertItem.NoteType == noteTypeId)
            {
                return noteConvertItem;
            }
        }

        return null;
    }

    private bool LoadSettings(string? fileName)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return false;
        }

        var grp = ItemSerializer.Serializer.Load(fileName) as ItemComposite;
        if (grp == null)
        {
            return false;
        }

        // Only registered types are filled; note types that appear only in the file are ignored.
        // Each item is cleared first so repeated loads do not pile up children. If the file holds
        // several items of one type, their children are merged in file order.
        foreach (var noteConvertItem in _noteConvertItems)
        {
            noteConvertItem.Children.Clear();
            foreach (var item in grp.Children)
            {
                var child = item as NoteConvertItem;

                if (child?.NoteType == noteConvertItem.NoteType)
                {
                    foreach (var child1 in child.Children)
                    {
                        noteConvertItem.Children.Add(child1);
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// For an active pattern "dir\notes.pat" this gives "dir\notes_convert.xml". The result is null
    /// when the service reports no active path.
    /// </summary>
    private string? SettingsFileName
    {
        get
        {
            var activePatternPath = _noteService.GetActivePatternPath();
            if (string.IsNullOrEmpty(activePatternPath))
            {
                return null;
            }

            var dir = System.IO.Path.GetDirectoryName(activePatternPath);
            var fileName = System.IO.Path.GetFileNameWithoutExtension(activePatternPath);
            fileName += "_convert.xml";
            return PathCombiner.Combine(dir, fileName);
        }
    }
    public void AddNoteConvertItem(string text, NoteTypeEnum noteType)
    {
        _noteConvertItems.Add(new NoteConvertItem(text, noteType));
    }

    private readonly INoteService _noteService;
    private readonly List<NoteConvertItem> _noteConvertItems = new();
}
