/*
 * Creates a floor contour from the command line. In model space it asks the factory for a contour,
 * sets its height to the default floor height and saves it. It then opens the property grid for
 * the new contour, but only if the save gave it a drawing id and the system settings ask for the
 * grid on creation. Every dependency is injected and checked for null in the constructor, so
 * Invoke uses the fields without further checks.
 */
using System;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Module;

namespace Prisarix.Piping.Common.CadCommand {
    /// <summary>
    /// Создаёт контур перекрытия помещений
    /// </summary>
    [CadCommand]
    public sealed class AddFloorContour : ICadCommand {
        public AddFloorContour(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, ITbFloorContourFactory tbFloorContourFactory, IDefaultFloorHeightProvider floorHeightProvider, ICommonSystemSettings commonSystemSettings, IPropertyGridService propertyGridService) {
            // Each guard throws on a null argument, so a half-built command never reaches Invoke.
            ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            ThrowIf.Argument.IsNull(caeErrorMessages, nameof(caeErrorMessages));
            ThrowIf.Argument.IsNull(tbFloorContourFactory, nameof(tbFloorContourFactory));
            ThrowIf.Argument.IsNull(floorHeightProvider, nameof(floorHeightProvider));
            ThrowIf.Argument.IsNull(commonSystemSettings, nameof(commonSystemSettings));
            ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
            _acadArxService = acadArxService;
            _caeErrorMessages = caeErrorMessages;
            _tbFloorContourFactory = tbFloorContourFactory;
            _floorHeightProvider = floorHeightProvider;
            _commonSystemSettings = commonSystemSettings;
            _propertyGridService = propertyGridService;
        }

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Group"/>
        /// </summary>
        public string Group => "CWP_TOOLBAR_CMDS";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Name"/>
        /// </summary>
        public string Name => "CW_ADD_FLOOR_CONTOUR";

        /// <summary>
        /// Implementation of interface <see cref="ICadCommand.Type"/>
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.Acad;

        public void Invoke() {
            // When isModalSpaceOfCurrentDoc reports false, the standard error message is shown and
            // nothing is created.
            if (!_acadArxService.isModalSpaceOfCurrentDoc()) {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }
            // A null from the factory ends the command with nothing saved and no grid shown.
            ITbFloorContour? floorContour = _tbFloorContourFactory.Create();
            if (floorContour == null)
                return;
            // The height is assigned before Save, so the saved object already carries the default
            // floor height.
            double floorHeight = _floorHeightProvider.DefaultFloorHeight;
            floorContour.FloorHeight = floorHeight;
            floorContour.Save();
            ISystemSettings systemSettings = _commonSystemSettings.SystemSettings;
            // Both conditions must hold. A contour whose AcId is still null after Save is never
            // shown, even when IsShowPropPageOnCreateRoomContour is on.
            if (!floorContour.AcId.IsNull && systemSettings.IsShowPropPageOnCreateRoomContour)
                _propertyGridService.ShowPropertyGrid(floorContour);
        }

        private readonly IAcadArxService _acadArxService;

        private readonly ICaeErrorMessages _caeErrorMessages;

        private readonly ITbFloorContourFactory _tbFloorContourFactory;

        private readonly IDefaultFloorHeightProvider _floorHeightProvider;

        private readonly ICommonSystemSettings _commonSystemSettings;

        private readonly IPropertyGridService _propertyGridService;
    }
}
