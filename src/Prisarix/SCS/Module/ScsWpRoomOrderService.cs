/*
 * Lets the user set the order of workplaces by picking them one after another. SelectWpOrderByUser
 * clears highlighting and asks the scaled selection service for a set of objects with a localized
 * prompt. It then numbers the workplaces among the picks 1, 2, 3 in the order the ids come back,
 * saves each one, and gathers their distinct room contours into a list.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;
using Prisarix.Utils;

namespace Prisarix.SCS.Module
{
    /// <summary>
    /// Класс для задания пользователем порядка рабочих мест в помещениях (сервис)
    /// </summary>
    [Component]
    public sealed class ScsWpRoomOrderService : IScsWpRoomOrderService
    {
        private readonly IAcadHighlightManager _acadHighlightManager;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IAcadNetFactory _netFactory;

        #region Constructor

        public ScsWpRoomOrderService(IAcadHighlightManager acadHighlightManager, IScaledSelectionService acadServicesScaledSelection,  IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(acadHighlightManager, nameof(acadHighlightManager));
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));

            _acadHighlightManager             = acadHighlightManager;
            _acadServicesScaledSelection     = acadServicesScaledSelection;
            _netFactory                    = netFactory;
        }

        #endregion

        public void SelectWpOrderByUser()
        {
            _acadHighlightManager.UnhighlightObjects();
            GlobalId[] allSelectWp = _acadServicesScaledSelection.SelectWoSet("\n" + ScsCoreLocalizationDictionary.УкажитеПоследовательностьРМ.GetLocalizedString());
            // A null result returns before any workplace is changed. An empty array reaches the
            // loop and likewise changes nothing.
            if (allSelectWp == null)
                return;

            IAcadNet                   acadNet      = _netFactory.NewNet();
            List<RoomContour> roomContourList     = new List<RoomContour>();
            // The counter starts at 1 and advances only for workplaces. Picking workplace A, then
            // a non-workplace object, then workplace B gives A index 1 and B index 2.
            int                        roomUserIndex = 1;

            foreach (GlobalId id in allSelectWp)
            {
                if (acadNet.OpenObject(id) is ScsWorkPlace wp)
                {
                    wp.RoomUserIndex  = roomUserIndex;
                    // Each workplace is saved as soon as its index is set, so an exception later
                    // in the loop leaves the earlier ones already renumbered.
                    wp.SaveMe();

                    RoomContour contour = wp.GetContour<RoomContour>();
                    // Contours are added once each, as judged by Contains: three workplaces in one
                    // room add that room's contour once, and a workplace with no contour adds
                    // nothing.
                    if (contour != null && !roomContourList.Contains(contour))
                        roomContourList.Add(contour);

                    roomUserIndex++;
                }
            }
        }
    }
}
