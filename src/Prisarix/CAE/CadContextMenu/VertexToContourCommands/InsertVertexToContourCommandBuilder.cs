/*
 * Supplies the single "insert point into contour" context-menu entry. Support delegates to
 * VertexCommandsSupportChecker, so the entry is offered only when the selection is exactly one
 * contour. GetContextMenuCommands then wraps the injected command in one MenuCommand with
 * localized text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.CadContextMenu.VertexToContourCommands
{
    /// <summary>
    /// Создает команду для вставки вершины в контур.
    /// </summary>
    [CommandBuilder]
    public sealed class InsertVertexToContourCommandBuilder : ICommandBuilder
    {
        private readonly IInsertVertexToContourCadCommand _cadCommand;

        public InsertVertexToContourCommandBuilder(IInsertVertexToContourCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

            _cadCommand = cadCommand;
        }
        
        public string Name => nameof(InsertVertexToContourCommandBuilder);

        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            // The objects argument is not read, so the list always holds exactly one command,
            // whatever the selection.
            string text = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ВставитьТочкуВКонтур);
            var menuCommand = new MenuCommand(_cadCommand, text);

            return new List<MenuCommand>
            {
                menuCommand
            };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // A new checker is created on each call, and it keeps no state between calls.
            var checker = new VertexCommandsSupportChecker();
            return checker.Support(objects);
        }
    }
}
