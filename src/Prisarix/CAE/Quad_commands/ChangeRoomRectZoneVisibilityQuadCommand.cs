/*
 * Quad-menu command with no dependencies that forwards the whole selection, unfiltered, to
 * ChangeRoomRectZoneVisibilityCommandAction. Support and Invoke each build a new checker or action
 * per call, so no state is kept between calls. SupportMultipleObjects is true.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE.CadContextMenu.ChangeRoomRectZoneVisibility;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    internal sealed class ChangeRoomRectZoneVisibilityQuadCommand : IQuadMenuCommand
    {
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new ChangeRoomRectZoneVisibilityCommandSupportChecker();
            return checker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            var action = new ChangeRoomRectZoneVisibilityCommandAction();
            // The full collection is passed on, so the action sees every selected object rather
            // than just the first.
            action.Invoke(objects);
        }
        
        public string Name => "CW_CHANGE_RECT_VISIBILITY_ROOM";

        public string Label => CaeProjectLocalizationDictionary.Отображать_СкрытьПрямоугольныеЗоны.GetLocalizedString();

        public bool SupportMultipleObjects => true;
    }
}
