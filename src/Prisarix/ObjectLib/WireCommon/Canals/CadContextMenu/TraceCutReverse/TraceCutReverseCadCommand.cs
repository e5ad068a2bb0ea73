/*
 * Adds a context-menu entry that flips the direction flag on trace cut notes. The builder offers
 * it when the selection is non-empty and holds only IScsTraceCutNote objects. On invoke the
 * command reads the selection again, toggles ReverseDirectionPrp on each note in it and saves each
 * note.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.ObjectService;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.CadContextMenu.TraceCutReverse
{
    [CadCommand]
    [UsedImplicitly]
    public sealed class TraceCutReverseCadCommand : ITraceCutReverseCadCommand
    {
        private readonly ICadOpenService _openService;
        

        public TraceCutReverseCadCommand(ICadOpenService openService)
        {
            ThrowIf.Argument.IsNull(openService, nameof(openService));
            _openService = openService;
        }

        /// <summary>
        /// Group and Name together identify this command when CAD commands are registered.
        /// </summary>
        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "TRACE_CUT_REVERSE";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.AcAz;

        public void Invoke()
        {
            // The selection is read at invoke time, not taken from what the builder checked.
            var objects = _openService.GetSelectedAcadObjects();
            ThrowIf.Variable.IsNull(objects, nameof(objects));

            foreach (var acadObject in objects.OfType<IScsTraceCutNote>())
            {
                // Sets the flag to true when it is currently false and to false in every other
                // case.
                acadObject.ReverseDirectionPrp = acadObject.ReverseDirectionPrp is false;
                // Saves after each toggle, so every note is written separately.
                acadObject.SaveMe();
            }
        }
    }

    [CommandBuilder]
    [UsedImplicitly]
    public sealed class TraceCutReverseCommandBuilder : ICommandBuilder
    {
        private readonly ITraceCutReverseCadCommand _cadCommand;

        public TraceCutReverseCommandBuilder(ITraceCutReverseCadCommand cadCommand)
        {
            ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

            _cadCommand = cadCommand;
        }

        public string Name => nameof(TraceCutReverseCommandBuilder);

        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            var text = WireCommonLocalizationDictionary.ReverseDirectionPrp.GetLocalizedString();
            var command = new MenuCommand(_cadCommand, text);

            return new List<MenuCommand> { command };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            ThrowIf.Argument.IsNull(objects, nameof(objects));

            // Returns false for an empty selection or when any selected object is not a note.
            return !objects.IsEmpty() && objects.All(o => o is IScsTraceCutNote);
        }
    }
}
