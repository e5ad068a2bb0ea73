/*
 * Creates a lighting area contour as a modal CAD command, sets its work surface height to zero,
 * saves it and may show it in the property grid. Invoke first calls isModalSpaceOfCurrentDoc and,
 * when that is false, reports NotModalSpaceError and stops. The factory makes the contour, and a
 * null result or a null AcId ends the command with nothing saved. The property grid opens only
 * when the system settings flag IsShowPropPageOnCreateRoomContour is on.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE;
using Prisarix.ObjectLib.ESN.LumRoomData;
using System;

namespace Prisarix.Electrica.AddIn.CadCommand {
    /// <summary>
    /// Команда добавления контура зоны освещения.
    /// </summary>
    [CadCommand]
    public sealed class AddLightingAreaContour : ICadCommand {
        private readonly IAcadArxService _acadArxService;
        private readonly ICaeErrorMessages _caeErrorMessages;
        private readonly ILightingAreaContourFactory _lightingAreaContourFactory;
        private readonly ICommonSystemSettings _commonSystemSettings;
        private readonly IPropertyGridService _propertyGridService;

        #region ICadCommand

        public AddLightingAreaContour(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, ILightingAreaContourFactory lightingAreaContourFactory, ICommonSystemSettings commonSystemSettings, IPropertyGridService propertyGridService) {
            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _lightingAreaContourFactory = lightingAreaContourFactory;
            _commonSystemSettings = commonSystemSettings;
            _propertyGridService = propertyGridService;
        }

        public string Group => "CWP_CAE_TOOLBAR_CMDS";

        public string Name => "SCS_ADD_LIGHTING_AREA_CONTOUR";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke() {
            if (!_acadArxService.isModalSpaceOfCurrentDoc()) {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }

            ILightingAreaContour lightingAreaContour = _lightingAreaContourFactory.Create();
            // Either failed case returns before the height is set or Save is called, so no partial
            // object is written through this command.
            if (lightingAreaContour == null || lightingAreaContour.AcId.IsNull) {
                return;
            }
            // The height is assigned before Save so that the saved object holds the zero value.
            lightingAreaContour.WorkSurfaceHeightMm = 0;

            lightingAreaContour.Save();

            // The flag read here is the room contour setting, and it also decides whether the grid
            // opens for this lighting contour.
            if (_commonSystemSettings.SystemSettings.IsShowPropPageOnCreateRoomContour) {
                _propertyGridService.ShowPropertyGrid(lightingAreaContour);
            }
        }

        #endregion ICadCommand
    }
}
