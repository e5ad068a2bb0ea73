/*
 * Builds the import model from an IFC file the user picks. Spaces are pulled out by an external
 * process that runs under a cancellable progress dialog. Each space becomes a spatial element,
 * grouped into levels by storey name and elevation. All levels go into one building with a fixed
 * number and name, and the model carries no graphics. Returns null when no file is chosen.
 */
namespace Prisarix.CAE.RoomsAndFloors.IfcRoomImport;

using System;
using System.Collections.Generic;
using System.Linq;
using Localization;
using Prisarix.Graphic.Interfaces;
using RoomImportCommon;
using RoomImportCommon.Data;
using RoomImportCommon.Interfaces;
using Guard;
using static Guard.ThrowIf;
using Interfaces;
using Platform.Localization;
using Platform.FormExtension;
using Extensions;
using IfcRoomImport;
using Prisarix.Utils;
using Model = RoomImportCommon.Data.Model;

[Component]
public sealed class IfcBuildingImporter : BuildingImporter, IIfcBuildingImporter
{
    /// <summary>
    /// Standard file dialog filter format: a display text and a pattern, separated by a pipe.
    /// </summary>
    private const string Filter = "IFC files (*.ifc)|*.ifc"; 
    private const string DefaultBuildingNumber = "1";

    /// <summary>
    /// Идентификатор здания, когда оно одно.
    /// </summary>
    private const string DefaultBuildingName = "Здание 1";
    
    private readonly IDialogStack _dialogStack;

    public IfcBuildingImporter(IDialogStack dialogStack)
    {
        Argument.IsNull(dialogStack);
        _dialogStack = dialogStack;
    }

    protected override Model GetModel()
    {
        var fileName = FileNameHelper.GetFileName(Filter);

        // A null or empty name means no file was chosen, so no model is built.
        if (string.IsNullOrEmpty(fileName))
            return null;

        var ifcProcess = new IfcSpaceExternalProcess(fileName);

        var operationTitle = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary
            .ОткрытиеIFC);
        
        var progressBar = new ProgressBarWithCancel(ifcProcess.GetIfcSpaces, operationTitle);
        progressBar.ShowDialogOnOwner(_dialogStack);

        // Spaces is read after the dialog closes and falls back to an empty list when extraction
        // produced no list, giving a building with no levels.
        var spaceViews = ifcProcess.Spaces;
        var levels = new List<Level>();
        foreach (var space in spaceViews)
        {
            var contour = space.Countour.Select(p => p.ToPoint3D()).ToList();
            var spatialElement = new SpatialElement(
                space.IfcUnicId,
                space.Name,
                space.FullName,
                contour,
                space.Height);
            
            // A space joins an existing level only when the storey name matches exactly and the
            // elevations differ by less than 1e-05. For example, storey 'L1' at 3000 and at
            // 3000.000001 share one level, while 'L1' at 3000 and at 3200 make two.
            var level = levels.Find(level => 
                level.Name.Equals(space.StoreyName) &&
                level.ElevationInMm.EqualsWithEpsilon(
                    space.ElevationStorey, 1e-05));
            
            if (level is null)
            {
                var spatial = new List<SpatialElement> { spatialElement };
                var graphicElement = new List<GraphicElement> ();
                // A new level gets a fresh GUID string as its id, an empty graphic element list
                // and the current space as its first spatial element.
                var newLevel = new Level(
                    Guid.NewGuid().ToString(), space.StoreyName, graphicElement, spatial, space.ElevationStorey);
                levels.Add(newLevel);
            }
            else
                level.SpatialElements.Add(spatialElement);
        }

        var building = new Building(DefaultBuildingNumber, DefaultBuildingName, levels);
        var graphics = new Dictionary<int, Graphic>();
        return new Model(building, graphics);
    }
}
