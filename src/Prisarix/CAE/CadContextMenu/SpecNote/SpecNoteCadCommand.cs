/*
 * Runs the interactive command that adds a templated note to one CAD object. It takes the selected
 * object, or asks the user to pick one, and asks the note service whether another note may be
 * made. It then prints the pattern items available for that object's runtime type and config path.
 * The user types a one-based number, and the matching item goes to the note service. If the first
 * note is made, the same item is applied to the following objects.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.NoteCore;
using Prisarix.Utils;

namespace Prisarix.CAE.CadContextMenu.SpecNote
{
    /// <summary>
    /// Представляет команду для вставки выноски по шаблону.
    /// </summary>
    [CadCommand]
    public sealed class SpecNoteCadCommand : ISpecNoteCadCommand
    {
        private readonly INoteService _noteService;
        private readonly ICadOpenService _openService;
        private readonly IAcadHighlightManager _acadHighlightManager;
        private readonly INoteSettingsManager _noteSettingsManager;
        
        public SpecNoteCadCommand(
            INoteService noteService, 
            ICadOpenService openService, 
            IAcadHighlightManager acadHighlightManager,
            INoteSettingsManager noteSettingsManager)
        {
            Guard.ThrowIf.Argument.IsNull(noteSettingsManager, nameof(noteSettingsManager));
            Guard.ThrowIf.Argument.IsNull(acadHighlightManager, nameof(acadHighlightManager));
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
            Guard.ThrowIf.Argument.IsNull(noteService, nameof(noteService));

            _noteService = noteService;
            _openService = openService;
            _acadHighlightManager = acadHighlightManager;
            _noteSettingsManager = noteSettingsManager;
        }

        /// <summary>
        /// Group and Name identify this command, and Type gives its WithAcadMdiFrame kind.
        /// </summary>
        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "SPEC_NOTE";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.WithAcadMdiFrame;

        public void Invoke()
        {
            var addingObject = _openService.GetSelectedOrSelectObject<IAcadObject>();
            // If no object is selected or picked, a message is printed and the command stops.
            if (addingObject == null)
            {
                _acadHighlightManager.AcadConsolePrint("\n" + LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НеУказанОбъект));
                return;
            }

            // A false result ends the command, and no message is printed here.
            if (!_noteService.CheckNoteCountIfNotLcm())
            {
                return;
            }
        
            List<INotePatternItem> allPatternItems = _noteSettingsManager.GetAllPatternItems(addingObject.GetType(), _noteService.ConfigPath);

            if (allPatternItems.Count == 0)
            {
                _acadHighlightManager.AcadConsolePrint("\n" + LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ДляУказанногоОбъектаНетДоступныхВыносок));
                return;
            }

            // Items are numbered from 1 in list order, so three items print as "1. …", "2. …" and
            // "3. …". The same numbering is used when the answer is read back.
            var patternItems = allPatternItems
                .Select((pattern, index) => $"{index + 1}. {pattern.Text}")
                .ToList();
            
            var allTypes = "\n" + string.Join("\n", patternItems);
            _acadHighlightManager.AcadConsolePrint(allTypes);

            string answer;
            _acadHighlightManager.AcadGetUserInput($"\n{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ВведитеТипВыноски)} (1-{allPatternItems.Count}) ", out answer);
            // Input that is not an integer or lies outside 1..Count prints an error and ends the
            // command. With 3 items, "0", "4" and "a" are rejected, while "2" selects index 1.
            if (!int.TryParse(answer, out int returnedNumber) || returnedNumber < 1 || returnedNumber > allPatternItems.Count)
            {
                _acadHighlightManager.AcadConsolePrint("\n" + LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НекорректныйНомерВыноски));
                return;
            }
            
            INotePatternItem? patternItem = allPatternItems[returnedNumber - 1];
        
            if (patternItem == null)
            {
                //выход из команды
                return;
            }
        
            // MakeNotesForNextObjects is called only when MakeNote returns a non-null result for
            // the chosen object.
            if (_noteService.MakeNote(addingObject, patternItem) != null)
            {
                _noteService.MakeNotesForNextObjects(addingObject, patternItem);
            }
        }
    }
}
