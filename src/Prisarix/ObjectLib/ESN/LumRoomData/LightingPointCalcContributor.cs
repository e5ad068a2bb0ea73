/*
 * Supplies the selection toolbar with a single point-method calculation button, and only in the
 * Electrica application type. The button appears when the selection holds at least one lighting
 * area contour or room contour with an ElRoomExtension and no other kind of contour. It is enabled
 * only when every such contour lies on the current paper.
 */
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    /// <summary>
    ///     Контрибьютор кнопки «Расчет точечным методом» на панели выделения.
    ///     Отображается только в Toolware (ApplicationTypeEnum.Toolware).
    /// </summary>
    [Component]
    internal sealed class LightingPointCalcContributor : ISelectionToolbarContributor
    {
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly ICaeApplication _caeApplication;

        public LightingPointCalcContributor(IAcadDBSetter acadDBSetter, ICaeApplication caeApplication)
        {
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));

            _acadDBSetter = acadDBSetter;
            _caeApplication = caeApplication;
        }

        public IReadOnlyList<PropertyGridButtonCommandItem> GetButtons(IReadOnlyList<object> selection)
        {
            if (ApplicationInformation.ApplicationType != ApplicationTypeEnum.Electrica)
            {
                return System.Array.Empty<PropertyGridButtonCommandItem>();
            }

            var contours = new List<IAcadContour>();
            // Starts true and is ANDed per contour, so one contour on another paper disables the
            // button without hiding it.
            var isEnabled = true;

            foreach (object item in selection)
            {
                // Qualifying contours are collected; any other IAcadContour returns no buttons at
                // once, while non-contour items are skipped. A lighting contour plus a text note
                // gives a button, but a lighting contour plus a plain room gives none.
                if (AsCalcableLightingContour(item) is { } contour)
                {
                    contours.Add(contour);
                    isEnabled &= contour.AcId.paperId == _acadDBSetter.GetCurrentPaperId();
                }
                else if (item is IAcadContour)
                {
                    return System.Array.Empty<PropertyGridButtonCommandItem>();
                }
            }

            // A selection with no qualifying contour, such as one holding only non-contour
            // objects, gets no button.
            if (contours.Count == 0)
            {
                return System.Array.Empty<PropertyGridButtonCommandItem>();
            }

            return new[] { LightingAreaContour.BuildPmCalcButton(contours, isEnabled, _caeApplication) };
        }

        /// <summary>
        ///     Определяет, что объект является контуром освещения или контуром
        ///     помещения с расширением ElRoomExtension.
        /// </summary>
        private static IAcadContour AsCalcableLightingContour(object candidate) => candidate switch
        {
            LightingAreaContour lightingContour => lightingContour,
            RoomContour roomContour when roomContour.GetExtension<ElRoomExtension>() != null => roomContour,
            _ => null
        };
    }
}
