/*
 * Creates a territory area contour in the current document on user request. It checks the space,
 * asks the contour creator for a new BimTerritoryAreaContour, has the contour define its
 * rectangle, and optionally opens the property grid for it. The command keeps no state between
 * calls beyond its injected services.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.Contours;

namespace Prisarix.CAE.CadCommand.Commands
{
  [CadCommand]
  public sealed class AddTerritoryContourCommand : ICadCommand
  {
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly Prisarix.CAE.Contours.IBimAreaContourCreator _bimAreaContourCreator;
    private readonly ICommonSystemSettings _commonSystemSettings;
    private readonly IPropertyGridService _propertyGridService;

    public AddTerritoryContourCommand(IAcadArxService acadArxService,
      ICaeErrorMessages caeErrorMessages,
      Prisarix.CAE.Contours.IBimAreaContourCreator bimAreaContourCreator,
      ICommonSystemSettings commonSystemSettings,
      IPropertyGridService propertyGridService) {
      Guard.ThrowIf.Argument.IsNull(caeErrorMessages, nameof(caeErrorMessages));
      Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
      Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
      Guard.ThrowIf.Argument.IsNull(commonSystemSettings, nameof(commonSystemSettings));
      Guard.ThrowIf.Argument.IsNull(bimAreaContourCreator, nameof(bimAreaContourCreator));

      _acadArxService = acadArxService;
      _caeErrorMessages = caeErrorMessages;
      _bimAreaContourCreator = bimAreaContourCreator;
      _commonSystemSettings = commonSystemSettings;
      _propertyGridService = propertyGridService;
    }

    #region ACAD: команды AutoCAD 

    public string Group => "CWP_CAE_TOOLBAR_CMDS";

    public string Name => "CW_ADD_TERRITORY_CONTOUR";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadProject;

    public void Invoke() {
      if(!_acadArxService.isModalSpaceOfCurrentDoc()) {
        _caeErrorMessages.NotModalSpaceError();

        return;
      }

      var areaContour =
        _bimAreaContourCreator.CreateTerritoryAreaContour<BimTerritoryAreaContour>();

      // A null contour, or one without a drawing id, means creation produced no object, so
      // rectangle definition and the property grid are both skipped.
      if(areaContour is null || areaContour.AcId.IsNull) {
        return;
      }

      areaContour.DefineRectangle();

      // The grid opens only when the room-contour property-page setting is on; that same flag
      // governs territory contours here.
      if(_commonSystemSettings.SystemSettings.IsShowPropPageOnCreateRoomContour) {
        _propertyGridService.ShowPropertyGrid(areaContour);
      }
    }

    #endregion
  }
}
