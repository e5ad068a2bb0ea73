/*
 * Reads note pattern settings from a file through the item serializer and answers questions about
 * the active pattern. Each call reloads the file, and no call keeps the loaded settings.
 * ShowSettings and GetSettingsItemSettingsItem fall back to fresh settings for the given schema
 * when the file does not load; the other lookups treat that as having no active pattern.
 * UserSelectNotePattern gathers the pattern items for a type and its extension types. When there
 * is more than one, it lets the user pick, preselecting the last pick made through any instance.
 */
using System;
using System.Collections.Generic;
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.NoteCore
{
    [Component]
    public sealed class NoteSettingsManager: INoteSettingsManager
    {
        public void ShowSettings(string schemaName, string fileName)
        {
            // Whatever happens in the form, the settings are saved back to the same file
            // afterwards, so a missing or unreadable file is replaced by new settings.
            var settings = ItemSerializer.Serializer.Load(fileName) as NotePatternsSettingsItem;
            if (settings == null)
            {
                settings = new NotePatternsSettingsItem();
                settings.SchemaName = schemaName;
            }
            settings.FileName = fileName;
            CwPlatform.ResolveNotNull<IDocCoreUIService>().ShowDocSettingsForm(settings);
            ItemSerializer.Serializer.Save(fileName, settings);
        }

        public NotePatternsSettingsItem GetSettingsItemSettingsItem(string schemaName, string fileName)
        {
            var settings = ItemSerializer.Serializer.Load(fileName) as NotePatternsSettingsItem;
            if (settings == null)
            {
                settings = new NotePatternsSettingsItem();
                settings.SchemaName = schemaName;
            }
            settings.FileName = fileName;
            return settings;
        }
        
        public string GetActivePatternPath(string fileName)
        {
            NotePatternsSettingsItem item = LoadSettingItem(fileName);
            // An unreadable file gives an empty string rather than null. A loaded item's
            // ActivePattern is returned as stored.
            if (item == null)
            {
                return string.Empty;
            }
            return item.ActivePattern;
        }
        
        public NotePattern GetActivePattern(string fileName)
        {
            NotePatternsSettingsItem item = LoadSettingItem(fileName);
            // No settings and an empty active path both mean no pattern; otherwise the stored path
            // is loaded directly.
            if (string.IsNullOrEmpty(item?.ActivePattern))
            {
                return null;
            }
            return NotePattern.Load(item.ActivePattern);
        }

        public List<INotePatternItem> GetAllPatternItems(Type type, string fileName)
        {
            NotePattern activePattern = GetActivePattern(fileName);
            var list = new List<INotePatternItem>();
            if (activePattern == null)
            {
                return list;
            }
            // A null type takes every item of the pattern; any other type takes only that type's
            // items.
            if (type == null)
            {
                list = activePattern.PatternItems;
            }
            else
            {
                list.AddRange(activePattern.GetPatternItems(type));
            }
            // Throws when the pattern's item list turns out to be null.
            Guard.ThrowIf.Variable.IsNull(list, "patternItems");
            // Items for the type's extension types are appended after its own, so callers see the
            // type's items first.
            foreach (Type item in TypeExtensionUtils.ExtensionTypesService.GetExtensionTypes(type))
            {
                list.AddRange(activePattern.GetPatternItems(item));
            }
            return list;
        }
        
        public INotePatternItem UserSelectNotePattern(Type type, string fileName)
        {
            List<INotePatternItem> list = GetAllPatternItems(type, fileName);
            if (list.Count == 0)
            {
                return null;
            }
            // A single candidate is returned without showing the form.
            if (list.Count == 1)
            {
                return list[0];
            }
            using (INoteSelectForm noteSelectForm = CwPlatform.ResolveNotNull<INoteSelectFormFactory>().CreateForm())
            {
                noteSelectForm.AddNotes(list);
                if (!string.IsNullOrEmpty(_lastSelectedPatternName))
                {
                    foreach (INotePatternItem pattern in list)
                    {
                        // The double negation is plain name equality, so the first item named like
                        // the last pick is preselected.
                        if (!(pattern.Name != _lastSelectedPatternName))
                        {
                            noteSelectForm.SelectedPatternItem = pattern;
                            break;
                        }
                    }
                }
                // Cancelling returns null. Confirming records the picked name, if any, for the
                // next call and returns the selection, which may itself be null.
                if (noteSelectForm.ShowForm())
                {
                    if (noteSelectForm.SelectedPatternItem != null)
                    {
                        _lastSelectedPatternName = noteSelectForm.SelectedPatternItem.Name;
                    }
                    return noteSelectForm.SelectedPatternItem;
                }
            }
            return null;
        }

        private NotePatternsSettingsItem LoadSettingItem(string fileName)
        {
            var settings = ItemSerializer.Serializer.Load(fileName) as NotePatternsSettingsItem;
            if (settings == null)
            {
                return null;
            }
            settings.FileName = fileName;
            return settings;
        }
        
        /// <summary>
        /// Static, so the last picked name is shared by all instances for the life of the process.
        /// </summary>
        private static string _lastSelectedPatternName = string.Empty;
    }
}
