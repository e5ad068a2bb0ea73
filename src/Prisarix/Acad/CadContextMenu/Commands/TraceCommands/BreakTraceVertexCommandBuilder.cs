/*
 * Offers a single break-vertex entry whenever the shared trace-vertex checker accepts the
 * selection. The entry runs the injected CAD command with a localized label and no parameters.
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
    public sealed class BreakTraceVertexCommandBuilder :
        ICommandBuilder
    {
        private readonly IBreakTraceVertexCadCommand _cadCommand;

        public BreakTraceVertexCommandBuilder(IBreakTraceVertexCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
            _cadCommand = cadCommand;
        }

        /// <summary>
        /// The builder sorter stores and matches this name in its order file; changing it makes the
        /// stored position stop applying to this builder.
        /// </summary>
        public string Name => "BreakTraceVertexCommandBuilder";

        public IEnumerable<MenuCommand> GetContextMenuCommands(
            ReadOnlyCollection<IAcadObject> objects)
        {
            var label = PlatformLocalizationDictionary.Удалить.GetLocalizedString();
            // Without a parent the entry goes into the root menu; the empty parameter array means
            // nothing is sent after the command name.
            var command = new MenuCommand(_cadCommand, label, parameters: Array.Empty<string>());

            var cadContextMenuCommands = new List<MenuCommand>
            {
                command
            };

            return cadContextMenuCommands;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // Uses the same checker as the add-vertex builder, so both entries are offered under
            // the same condition.
            return new TraceVertexCommandsSupportChecker().Support(objects);
        }
    }
}
