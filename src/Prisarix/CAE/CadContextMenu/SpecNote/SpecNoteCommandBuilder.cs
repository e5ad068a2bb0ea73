/*
 * Builds context-menu entries for templated notes on a CAD selection. Support and
 * GetContextMenuCommands both look up pattern items for the first object's runtime type and the
 * note service's config path. The menu is offered only when that lookup yields items. Each item
 * becomes one MenuCommand bound to the shared SpecNote command and grouped under a localized
 * parent caption.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Studio.NoteCore;
using Prisarix.Utils;

namespace Prisarix.CAE.CadContextMenu.SpecNote
{
    /// <summary>
    /// Представляет построитель меню для вставки выноски по шаблону.
    /// </summary>
    [CommandBuilder]
    public sealed class SpecNoteCommandBuilder : ICommandBuilder
    {
        private readonly ISpecNoteCadCommand _cadCommand;
        private readonly INoteService _noteService;
        private readonly INoteSettingsManager _noteSettingsManager;
        
        public SpecNoteCommandBuilder(INoteService noteService, INoteSettingsManager noteSettingsManager, ISpecNoteCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
            Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));
            Guard.ThrowIf.Argument.IsNull(noteSettingsManager, nameof(noteSettingsManager));
            _noteService = noteService;
            _noteSettingsManager = noteSettingsManager;
            _cadCommand = cadCommand;
        }

        public string Name => nameof(SpecNoteCommandBuilder);

        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // An empty selection gives no commands. With several objects, only the first one's
            // type is used here, whereas Support requires exactly one object.
            if (objects.IsEmpty())
            {
                return Enumerable.Empty<MenuCommand>();
            }
            
            Type objectType = objects.First().GetType();
            List<INotePatternItem> allPatternItems = _noteSettingsManager.GetAllPatternItems(objectType, _noteService.ConfigPath);

            if (allPatternItems.IsEmpty())
            {
                return Enumerable.Empty<MenuCommand>();
            }

            string parent = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Спец_Выноска);

            // The last MenuCommand argument is the item's one-based position as a string, so the
            // first item gets "1", the same numbering SpecNoteCadCommand prints. The Select is
            // lazy, so the MenuCommands are created each time the result is enumerated.
            return allPatternItems
                .Select((notePatternItem, index) => new MenuCommand(_cadCommand, notePatternItem.Text, parent, $"{index + 1}"));
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // The menu is hidden for anything other than a single object, and also for a type that
            // has no pattern items.
            if (objects.Count != 1)
            {
                return false;
            }
            
            Type objectType = objects.First().GetType();
            var allPatternItems = _noteSettingsManager.GetAllPatternItems(objectType, _noteService.ConfigPath);

            return allPatternItems.Any();
        }
    }
}
