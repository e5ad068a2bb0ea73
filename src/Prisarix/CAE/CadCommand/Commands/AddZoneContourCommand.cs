/*
 * Creates a zone area contour in the current document. After the space check it asks the contour
 * creator for a BimZoneAreaContour, has the new contour define its rectangle, and shows it in the
 * property grid when the settings call for it. The flow matches the territory contour command
 * except for the creator method and the contour type.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.Contours;

namespace Prisarix.CAE.CadCommand.Commands
{
  [CadCommand]
  public sealed class AddZoneContourCommand : ICadCommand
  {
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly IBimAreaContourCreator _bimAreaContourCreator;
    private readonly ICommonSystemSettings _commonSystemSettings;
    private readonly IPropertyGridService _propertyGridService;

    public AddZoneContourCommand(IAcadArxService acadArxService,
      ICaeErrorMessages caeErrorMessages,
      IBimAreaContourCreator bimAreaContourCreator,
      ICommonSystemSettings commonSystemSettings,
      IPropertyGridService propertyGridService) {
      Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
      Guard.ThrowIf.Argument.IsNull(commonSystemSettings, nameof(commonSystemSettings));
      Guard.ThrowIf.Argument.IsNull(caeErrorMessages, nameof(caeErrorMessages));
      Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
      Guard.ThrowIf.Argument.IsNull(bimAreaContourCreator, nameof(bimAreaContourCreator));

      _acadArxService = acadArxService;
      _caeErrorMessages = caeErrorMessages;
      _bimAreaContourCreator = bimAreaContourCreator;
      _commonSystemSettings = commonSystemSettings;
      _propertyGridService = propertyGridService;
    }

    #region ACAD: команды AutoCAD 

    public string Group => "CWP_CAE_TOOLBAR_CMDS";

    public string Name => "CW_ADD_ZONE_CONTOUR";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadProject;

    public void Invoke() {
      if(!_acadArxService.isModalSpaceOfCurrentDoc()) {
        _caeErrorMessages.NotModalSpaceError();

        return;
      }

      var areaContour =
        _bimAreaContourCreator.CreateZoneAreaContour<BimZoneAreaContour>();

      // Creation returning null, or an object whose AcId is null, ends the command, so
      // DefineRectangle and the property grid run only for a contour that has a drawing id.
      if(areaContour is null || areaContour.AcId.IsNull) {
        return;
      }

      areaContour.DefineRectangle();

      // This is the room-contour setting, which the zone command reads as well.
      if(_commonSystemSettings.SystemSettings.IsShowPropPageOnCreateRoomContour) {
        _propertyGridService.ShowPropertyGrid(areaContour);
      }
    }

    #endregion
  }
}
