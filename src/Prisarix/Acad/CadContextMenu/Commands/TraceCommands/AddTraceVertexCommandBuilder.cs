/*
 * Offers a single add-vertex entry whenever the shared trace-vertex checker accepts the selection.
 * The entry runs the injected CAD command with a localized label and no parameters.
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
    public sealed class AddTraceVertexCommandBuilder :
        ICommandBuilder
    {
        private readonly IAddTraceVertexCadCommand _cadCommand;

        public AddTraceVertexCommandBuilder(IAddTraceVertexCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
            _cadCommand = cadCommand;
        }

        /// <summary>
        /// The builder sorter stores and matches this name in its order file; a builder whose name
        /// is not listed there is appended after the listed ones.
        /// </summary>
        public string Name => "AddTraceVertexCommandBuilder";

        public IEnumerable<MenuCommand> GetContextMenuCommands(
            ReadOnlyCollection<IAcadObject> objects)
        {
            var label = PlatformLocalizationDictionary.Добавить.GetLocalizedString();
            // No parent is passed, so MenuHandler puts the item directly into the root menu rather
            // than a popup.
            var command = new MenuCommand(_cadCommand, label, parameters: Array.Empty<string>());

            var cadContextMenuCommands = new List<MenuCommand>
            {
                command
            };

            return cadContextMenuCommands;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            return new TraceVertexCommandsSupportChecker().Support(objects);
        }
    }
}
