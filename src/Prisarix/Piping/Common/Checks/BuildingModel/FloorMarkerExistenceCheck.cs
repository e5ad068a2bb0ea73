/*
 * Reports each floor contour in the net that no floor marker points to. Check first splits the
 * net's nodes into contours and markers, then removes from the contour list each contour that some
 * marker resolves to. It then raises one error for every contour still left, carrying that
 * contour's building index and floor number.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.Checks.BuildingModel
{
    /// <summary>
    /// Проверка того, что все контуры этажей имеют привязку к маркерам совмещения этажей
    /// </summary>
    internal sealed class FloorMarkerExistenceCheck : CaeBaseCheck
    {
        /// <inheritdoc />
        public FloorMarkerExistenceCheck(IAcadNet net) :
            base(net)
        {
            Text = PipingCommonLocalizationDictionary.НаличиеМаркеровСовмещения.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary.Проверка_ЧтоУЭтажейЗаданыМаркерыСовмещения.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            var floors = new List<TbFloorContour>();
            var markers = new List<TbFloorMarker>();
            CollectAllFloorsAndMarkers(floors, markers);

            foreach (TbFloorMarker marker in markers)
            {
                // A marker counts as a success only when it resolves to a contour; a marker
                // without a contour is neither a success nor an error. Several markers on one
                // contour each add a success, and RemoveAll by AcId drops every contour entry with
                // that id.
                var markerContour = marker.GetContour<TbFloorContour>();

                if (markerContour != null)
                {
                    ++CountSuccObject;
                    floors.RemoveAll(floor => floor.AcId == markerContour.AcId);
                }
            }

            foreach (var notMarkedFloors in floors)
            {
                var checkErrorObject = new CaeCheckErrorObj(string.Format(PipingCommonLocalizationDictionary.НеЗаданМаркерСовмещения_Здание__0__Этаж__1_.GetLocalizedString(),
                    notMarkedFloors.BuildingIndex, notMarkedFloors.RoomFloor));
                checkErrorObject.AddErrorObj(notMarkedFloors);
                ErrorList.Add(checkErrorObject);
                ++CountErrorObject;
            }
        }

        /// <summary>
        /// Fills the two collections supplied by the caller in one pass over the net's nodes,
        /// keeping node order.
        /// </summary>
        private void CollectAllFloorsAndMarkers(ICollection<TbFloorContour> floors,
            ICollection<TbFloorMarker> markers)
        {
            foreach (var acadNetNode in AcadNet.Nodes)
            {
                if (acadNetNode is TbFloorContour)
                    floors.Add(acadNetNode as TbFloorContour);

                if (acadNetNode is TbFloorMarker)
                    markers.Add(acadNetNode as TbFloorMarker);
            }
        }
    }
}
