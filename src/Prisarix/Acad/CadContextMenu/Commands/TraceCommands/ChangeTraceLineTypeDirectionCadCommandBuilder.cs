/*
 * Offers one entry that changes the direction of a trace's line type. It appears only when its
 * dedicated checker finds a non-empty selection made entirely of traces.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad.CadContextMenu.CadCommands.TraceCommands;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
    [CommandBuilder]
    public sealed class ChangeTraceLineTypeDirectionCadCommandBuilder :
        ICommandBuilder
    {
        private readonly IChangeTraceLineTypeDirectionCadCommand _cadCommand;

        public ChangeTraceLineTypeDirectionCadCommandBuilder(
            IChangeTraceLineTypeDirectionCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
            _cadCommand = cadCommand;
        }

        /// <summary>
        /// The builder sorter matches this name against its order file; a name missing from the
        /// file puts the builder after all listed ones and triggers a rewrite.
        /// </summary>
        public string Name => "ChangeTraceLineTypeDirectionCadCommandBuilder";

        public IEnumerable<MenuCommand> GetContextMenuCommands(
            ReadOnlyCollection<IAcadObject> objects)
        {
            var label =
                PlatformLocalizationDictionary.Поменять_направление.GetLocalizedString();
            // The entry has no parent, so it is added to the root menu, and no parameters follow
            // the command name when it runs.
            var command = new MenuCommand(_cadCommand, label, parameters: Array.Empty<string>());

            var cadContextMenuCommands = new List<MenuCommand>
            {
                command
            };

            return cadContextMenuCommands;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // Unlike the vertex builders, this one requires that every selected object is a trace
            // rather than using the trace-vertex checker.
            return new ChangeTraceLineTypeDirectionCadSupportChecker().Support(objects);
        }
    }
}
