/*
 * Supplies the single "exclude point from contour" context-menu entry, bound to the injected
 * remove-vertex command. The entry is shown only when VertexCommandsSupportChecker accepts the
 * selection, which means exactly one contour.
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
    [CommandBuilder]
    public sealed class RemoveVertexFromContourCommandBuilder : ICommandBuilder
    {
        private readonly IRemoveVertexFromContourCadCommand _cadCommand;

        public RemoveVertexFromContourCommandBuilder(IRemoveVertexFromContourCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

            _cadCommand = cadCommand;
        }
        
        public string Name => nameof(RemoveVertexFromContourCommandBuilder);

        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            // The objects argument is not read, so one MenuCommand with localized text is returned
            // for any selection.
            string text = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ИсключитьТочкуИзКонтура);
            var menuCommand = new MenuCommand(_cadCommand, text);

            return new List<MenuCommand>
            {
                menuCommand
            };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // This builder uses the same rule as the insert builder, so both entries appear for
            // the same selections.
            var checker = new VertexCommandsSupportChecker();
            return checker.Support(objects);
        }
    }
}
