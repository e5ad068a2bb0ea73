/*
 * Draw command that lets the user create rectangular room contours one after another. It makes the
 * same space check as the other draw commands. Each pass creates a RoomContour, has the user
 * define its rectangle, and places its circle at the centre of the returned points. If the setting
 * asks for it, the pass also shows the contour's property grid. Passes repeat until the creator
 * returns null.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.CadCommand.Commands;

[CadCommand]
public sealed class AddRectRoomContour : ICadCommand
{
    private readonly IPropertyGridService _propertyGridService;
    private readonly IAcadArxService _acadArxService;
    private readonly ICommonSystemSettings _systemSettingsService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly IRoomContourCreator _roomContourCreator;

    public AddRectRoomContour(IPropertyGridService propertyGridService,
        IAcadArxService acadArxService,
        ICommonSystemSettings systemSettingsService,
        ICaeErrorMessages caeErrorMessages,
        IRoomContourCreator roomContourCreator)
    {
        _propertyGridService = propertyGridService;
        _acadArxService = acadArxService;
        _systemSettingsService = systemSettingsService;
        _caeErrorMessages = caeErrorMessages;
        _roomContourCreator = roomContourCreator;
    }

    public string Group => "CWP_CAE_TOOLBAR_CMDS";
    public string Name => "CW_ADD_RECT_ROOM_CONTOUR";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.DRAW;

    public void Invoke()
    {
        if (!_acadArxService.isModalSpaceOfCurrentDoc())
        {
            _caeErrorMessages.NotModalSpaceError();
            return;
        }

        // A null contour ends the loop. A contour with a null database id skips the rest of the
        // pass, but because it is non-null and continue in a do-while jumps to the condition,
        // another pass starts.
        IRoomContour roomContour;
        do
        {
            roomContour = _roomContourCreator.CreateContour<RoomContour>();
            if (roomContour == null || roomContour.AcId.IsNull)
                continue;
            // A null point list leaves CirclePos unchanged.
            List<Point3d>? points = roomContour.DefineRectangle();
            
            if (points != null)
            {
                roomContour.CirclePos = AcadContour.CalcCenterPoint(points);
            }

            if (_systemSettingsService.SystemSettings.IsShowPropPageOnCreateRoomContour)
            {
                _propertyGridService.ShowPropertyGrid(roomContour);
            }
            
        } while (roomContour != null);
    }
}
