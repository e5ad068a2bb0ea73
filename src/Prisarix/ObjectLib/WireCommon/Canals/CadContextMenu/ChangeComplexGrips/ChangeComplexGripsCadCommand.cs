/*
 * Adds a context-menu entry that switches complex CAD objects between simple and advanced grip
 * modes. The builder offers the entry only when the selection is non-empty and made up entirely of
 * trace cuts or trace cut notes. The command then reads the current selection again from the open
 * service and toggles every object in it that implements IAcadComplex, saving each one.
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
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.CadContextMenu.ChangeComplexGrips
{
    [CadCommand]
    [UsedImplicitly]
    public sealed class ChangeComplexGripsCadCommand : IChangeComplexGripsCadCommand
    {
        private readonly ICadOpenService _openService;
        

        public ChangeComplexGripsCadCommand(ICadOpenService openService)
        {
            ThrowIf.Argument.IsNull(openService, nameof(openService));
            _openService = openService;
        }

        /// <summary>
        /// Group and Name together identify the command to the CAD command registration.
        /// </summary>
        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "CHANGE_COMPLEX_GRIPS";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.AcAz;

        /// <summary>
        /// Objects in the selection that are not IAcadComplex are skipped without error.
        /// </summary>
        public void Invoke()
        {
            var objects = _openService.GetSelectedAcadObjects();
            ThrowIf.Variable.IsNull(objects, nameof(objects));

            foreach (var acadObject in objects.OfType<IAcadComplex>())
            {
                // Any mode other than SimpleGrip, not only AdvancedGrip, turns into SimpleGrip.
                acadObject.GripMode = acadObject.GripMode == AcadComplex.ComplexGripMode.SimpleGrip
                    ? AcadComplex.ComplexGripMode.AdvancedGrip
                    : AcadComplex.ComplexGripMode.SimpleGrip;

                // Saves each object right after its toggle, one by one.
                acadObject.SaveMe();
            }
        }
    }

    [CommandBuilder]
    [UsedImplicitly]
    public sealed class ChangeComplexGripsCommandBuilder : ICommandBuilder
    {
        private readonly IChangeComplexGripsCadCommand _cadCommand;

        public ChangeComplexGripsCommandBuilder(IChangeComplexGripsCadCommand cadCommand)
        {
            ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

            _cadCommand = cadCommand;
        }

        public string Name => nameof(ChangeComplexGripsCommandBuilder);

        /// <summary>
        /// Always returns the single localized entry, whatever the objects are.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            var text = WireCommonLocalizationDictionary.TraceCutAndCanalChangeGripsType.GetLocalizedString();
            var command = new MenuCommand(_cadCommand, text);

            return new List<MenuCommand> { command };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            ThrowIf.Argument.IsNull(objects, nameof(objects));

            // An empty selection returns false, and a single object of any other type disables the
            // entry for the whole selection.
            return !objects.IsEmpty() && objects.All(o => o is IScsTraceCut || o is IScsTraceCutNote);
        }
    }
}
