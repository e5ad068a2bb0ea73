/*
 * Quad menu entry in the trace group that changes trace orientation. Each Support and Invoke call
 * creates a new checker or action and hands it the selected objects, so the command keeps no state
 * between calls. It also accepts several selected objects at once.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.TraceCommands;
using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Quad_commands.Commands.TraceCommands
{
    [TraceCommandsQuadGroup]
    internal sealed class ChangeTraceOrientationQuadCommand : IQuadMenuCommand
    {
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var support = new ChangeTraceOrientationCommandSupportChecker();

            return support.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            var action = new ChangeTraceOrientationCommandAction();
            action.Invoke(objects);
        }

        public string Name => "CW_CHANGE_TRACE_ORIENT";

        public string Label => PlatformLocalizationDictionary.ИзменитьОриентациюТрасс_НаКомандаБыстрогоМеню.GetLocalizedString();

        public bool SupportMultipleObjects => true;
    }
}
