/*
 * Registers a modal CAD command that creates a floor contour through the factory and can then open
 * the property grid on the new object. The current document must pass isModalSpaceOfCurrentDoc
 * first. If it does not, the shared error message is shown and nothing is created.
 */
using Prisarix.CAE;
namespace Prisarix.ObjectLib.Core.CadCommand;

using CAE;
using Acad;
using Acad.CadCommand;
using Acad.Ifaces;
using ObjectLib.Core.Module;

[CadCommand]
public sealed class AddFloorContour : ICadCommand
{
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly IScsFloorContourFactory _scsFloorContourFactory;
    private readonly ICommonSystemSettings _commonSystemSettings;
    private readonly IPropertyGridService _propertyGridService;

    public AddFloorContour(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages,
        IScsFloorContourFactory scsFloorContourFactory, ICommonSystemSettings commonSystemSettings,
        IPropertyGridService propertyGridService)
    {
        _acadArxService = acadArxService;
        _caeErrorMessages = caeErrorMessages;
        _scsFloorContourFactory = scsFloorContourFactory;
        _commonSystemSettings = commonSystemSettings;
        _propertyGridService = propertyGridService;
    }

    public string Group => "CWP_CAE_TOOLBAR_CMDS";
    public string Name => "CW_ADD_FLOOR_CONTOUR";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        if (!_acadArxService.isModalSpaceOfCurrentDoc())
        {
            _caeErrorMessages.NotModalSpaceError();
            return;
        }

        var floor = _scsFloorContourFactory.Create();
        var systemSettings = _commonSystemSettings.SystemSettings;

        // The grid opens only for a non-null floor whose AcId is not null, and only while
        // IsShowPropPageOnCreateRoomContour is set. If the factory returns null or an object
        // without a drawing id, the command ends silently with no error message.
        if (floor == null || floor.AcId.IsNull || !systemSettings.IsShowPropPageOnCreateRoomContour)
        {
            return;
        }

        _propertyGridService.ShowPropertyGrid(floor);
    }
}
