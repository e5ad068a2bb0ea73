/*
 * Adds a lighting calculation button to the property-grid toolbar for selected room data. The
 * button is offered only in the Electrica application. Every selected object must also be a
 * ScsLumRoomData whose contour is both an IBuildingModelContour and an IAcadContour, all of one
 * concrete type. Whether every contour belongs to the current paper is passed to the button
 * builder as isValid.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Utils;

namespace Prisarix.ObjectLib.ESN.LumRoomData;

public sealed class ScsLumRoomDataMenu : IPropertyGridMenuProvider
{
    private readonly IRoomNumeratorService _roomNumeratorService;
    private readonly ICaeApplication _caeApplication;

    public ScsLumRoomDataMenu(IRoomNumeratorService roomNumeratorService, ICaeApplication caeApplication)
    {
        Guard.ThrowIf.Argument.IsNull(roomNumeratorService, nameof(roomNumeratorService));
        Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));

        _roomNumeratorService = roomNumeratorService;
        _caeApplication = caeApplication;
    }

    public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
    {
        // Other application types get no buttons at all.
        if (ApplicationInformation.ApplicationType != ApplicationTypeEnum.Electrica)
            return new List<PropertyGridButtonCommandItem>();

        var buttonCommands = new List<PropertyGridButtonCommandItem>();
        if (objs.Count == 0)
            return buttonCommands;

        var contours = new List<IAcadContour>();
        var isValid = true;
        Type contourType = null;
        foreach (var obj in objs)
        {
            // Any object that does not match returns the empty list, so a mixed selection shows no
            // button instead of one for part of the selection.
            if (!(obj is ScsLumRoomData roomData) || roomData.LpmData?.Contour is not IBuildingModelContour contour)
                return buttonCommands;

            var acadContour = contour as IAcadContour;
            if (acadContour == null)
                return buttonCommands;

            // The first contour fixes the required type, and a contour of any other type later
            // cancels the button.
            if (contourType == null)
                contourType = contour.GetType();
            else if (contourType != contour.GetType())
                return buttonCommands;

            contours.Add(acadContour);
            // isValid stays true only if every contour is on the current paper. A single failure
            // turns it false but still keeps the button.
            isValid &= _roomNumeratorService.IsContourBelongsToCurPaper(contour);
        }

        buttonCommands.Add(LightingAreaContour.BuildPmCalcButton(contours, isValid, _caeApplication));
        return buttonCommands;
    }
}
