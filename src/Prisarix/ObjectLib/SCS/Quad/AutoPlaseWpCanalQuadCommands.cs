/*
 * Quad-menu commands that start automatic workplace placement in the selected room contours. The
 * shared base accepts a selection only when every object is a room contour. On invoke, the base
 * passes those contours and the subclass's Evenly flag to the placement service. The even command
 * adds no further check. The rectangular command also requires each room to have exactly one
 * rectangle in its contour rectangle array.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.SCS.Quad
{
    [CommonPrisarixCommandsQuadGroup]
    sealed class AutoPlaseWpEvenlyQuadCommand : BaseAutoPlaseWpCanalQuadCommand
    {
        public AutoPlaseWpEvenlyQuadCommand(IAutoPlaceWpService autoPlaceWpService)
            :base(autoPlaceWpService)
        {
        }
        public override bool Evenly => true;
        public override string Name => "CW_CREATE_WORKPLACES_EVENLY";
        public override string Label => WireCommonLocalizationDictionary.ЗапуститьРасстановкуРабмест.GetLocalizedString();
    }

    [CommonPrisarixCommandsQuadGroup]
    sealed class AutoPlaseWpRectQuadCommand : BaseAutoPlaseWpCanalQuadCommand
    {
        public AutoPlaseWpRectQuadCommand(IAutoPlaceWpService autoPlaceWpService)
            : base(autoPlaceWpService)
        {
        }

        /// <summary>
        /// The base check runs first, so any non-room object rejects the selection before
        /// rectangles are counted. A room whose contour holds two rectangles disables this command.
        /// </summary>
        public override bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            if (base.Support(objects))
            {
                return objects
                    .OfType<RoomContour>()
                    .All(r=> r.CountourRectArray.Count == 1);
            }
            return false;
        }
        public override bool Evenly => false;
        public override string Name => "CW_CREATE_WORKPLACES_RECT";
        public override string Label => WireCommonLocalizationDictionary.ЗапуститьРасстановкуРабместПравильный.GetLocalizedString();
    }

    abstract class BaseAutoPlaseWpCanalQuadCommand : IQuadMenuCommand, INameable
    {
        private readonly IAutoPlaceWpService _autoPlaceWpService;

        protected BaseAutoPlaseWpCanalQuadCommand(IAutoPlaceWpService autoPlaceWpService)
        {
            _autoPlaceWpService = autoPlaceWpService;
        }

        public virtual bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
           // All returns true for an empty selection, so an empty selection counts as supported
           // here.
           return objects.All(o=>o is RoomContour); 
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // Evenly is true for the even command and false for the rectangular one. The contours
            // reach the service as a deferred sequence filtered by type.
            _autoPlaceWpService.AutoPlaceWpsInRoom(objects.OfType<RoomContour>(),Evenly);
        }

        public abstract bool Evenly { get; }
        public bool SupportMultipleObjects => true;
        public abstract string Name { get; }
        public abstract string Label { get; }
    }
}
