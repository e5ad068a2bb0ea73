/*
 * Draw command that creates a building area contour. Invoke first requires
 * isModalSpaceOfCurrentDoc to pass, and otherwise reports an error and stops. It then asks the
 * contour creator for a BimBuildingAreaContour. When that contour exists with a database id, a
 * system setting decides whether the property grid opens on it.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.Contours;

namespace Prisarix.CAE.CadCommand.Commands;

[CadCommand]
public sealed class AddBuildingContourCommand : ICadCommand
{
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly IBimAreaContourCreator _bimAreaContourCreator;
    private readonly ICommonSystemSettings _commonSystemSettings;
    private readonly IPropertyGridService _propertyGridService;

    public AddBuildingContourCommand(IAcadArxService acadArxService,
        ICaeErrorMessages caeErrorMessages, 
        IBimAreaContourCreator bimAreaContourCreator, 
        ICommonSystemSettings commonSystemSettings,
        IPropertyGridService propertyGridService)
    {
        // Every dependency is checked here, so Invoke can use the fields without null tests.
        Guard.ThrowIf.Argument.IsNull(propertyGridService);
        Guard.ThrowIf.Argument.IsNull(commonSystemSettings);
        Guard.ThrowIf.Argument.IsNull(caeErrorMessages);
        Guard.ThrowIf.Argument.IsNull(acadArxService);
        Guard.ThrowIf.Argument.IsNull(bimAreaContourCreator);
        
        _acadArxService = acadArxService;
        _caeErrorMessages = caeErrorMessages;
        _bimAreaContourCreator = bimAreaContourCreator;
        _commonSystemSettings = commonSystemSettings;
        _propertyGridService = propertyGridService;
    }

    public string Group => "CWP_CAE_TOOLBAR_CMDS";
    public string Name => "CW_ADD_BUILDING_CONTOUR";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.DRAW;

    public void Invoke()
    {
        if (!_acadArxService.isModalSpaceOfCurrentDoc())
        {
            _caeErrorMessages.NotModalSpaceError();
            return;
        }

        var building = _bimAreaContourCreator.CreateBuildingAreaContour<BimBuildingAreaContour>();
        // A null contour or a null database id means nothing was created, so no property grid is
        // shown.
        if (building == null || building.AcId.IsNull)
            return;
        
        // Building contours are governed by the same room-contour setting.
        if (_commonSystemSettings.SystemSettings.IsShowPropPageOnCreateRoomContour)
            _propertyGridService.ShowPropertyGrid(building);
    }
}
