/*
 * Quad-menu command that runs CreateRoomRectZoneCommandAction on the selection. The constructor
 * checks each of its four services with Argument.IsNull and stores them. Support asks a new
 * CreateRoomRectZoneCommandSupportChecker. Invoke builds a new action from the stored services and
 * passes it the whole collection, leaving any filtering to the action. SupportMultipleObjects is
 * false.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE.CadContextMenu.CreateRoomRectZone;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.CAE.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    internal sealed class CreateRoomRectZoneQuadCommand : IQuadMenuCommand
    {
        private readonly IWoFactory _woFactory;
        private readonly IRoomZoneNameService _roomZoneNameService;
        private readonly IDialogStack _dialogStack;
        private readonly ICadDocumentScale _documentScale;

        public CreateRoomRectZoneQuadCommand(
            IWoFactory woFactory,
            IRoomZoneNameService roomZoneNameService,
            IDialogStack dialogStack,
            ICadDocumentScale documentScale)
        {
            // The checks run in a different order from the parameters, but all of them complete
            // before any field is set.
            Argument.IsNull(documentScale, nameof(documentScale));
            Argument.IsNull(dialogStack, nameof(dialogStack));
            Argument.IsNull(woFactory, nameof(woFactory));
            Argument.IsNull(roomZoneNameService, nameof(roomZoneNameService));
            _woFactory = woFactory;
            _roomZoneNameService = roomZoneNameService;
            _dialogStack = dialogStack;
            _documentScale = documentScale;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new CreateRoomRectZoneCommandSupportChecker();
            return checker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The action is rebuilt on every call, so it carries no state from earlier
            // invocations. Only the four services are shared.
            var action = new CreateRoomRectZoneCommandAction(_woFactory, _roomZoneNameService, _dialogStack, _documentScale);
            action.Invoke(objects);
        }
        
        public string Name => "CW_CONTOUR_CREATE_ZONE";

        public string Label => CaeProjectLocalizationDictionary.РазбитьПомещение.GetLocalizedString();

        public bool SupportMultipleObjects => false;
    }
}
