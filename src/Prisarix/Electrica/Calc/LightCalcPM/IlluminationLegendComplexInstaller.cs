/*
 * Places an illumination legend in the drawing. It is made of a grid built from the illumination
 * items, an attribute note beside the grid, and a complex element that groups the two.
 * InstallLegend creates the grid at the given point and creates a note from the grid type's note
 * pattern. It fills the note with the grid's levels in reverse order, then fits the grid height
 * and the note position to the note. If the note is not an AcadAttributeNote, or the complex
 * element cannot be created, the objects made so far are deleted and nothing is installed. On
 * success the three objects go on the IlluminationLegend layer when that layer is configured, and
 * then they are saved.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc.LightCalcPM;

[Component]
public sealed class IlluminationLegendComplexInstaller : IIlluminationLegendComplexInstaller
{
    private readonly IWoObjectFactory _woObjectFactory;
    private readonly IWoFactory _woFactory;
    private readonly IAcadNetFactory _netFactory;
    private readonly INoteService _noteService;
    private readonly ILayerSettings _layerSettings;
    private readonly IAcadLayerService _layerService;

    /// <summary>
    /// Смещение текста от линии линейки
    /// </summary>
    private const double NoteTextShiftMm = 0.5;

    public IlluminationLegendComplexInstaller(
        IWoObjectFactory woObjectFactory,
        IWoFactory woFactory,
        IAcadNetFactory netFactory,
        INoteService noteService,
        ILayerSettings layerSettings,
        IAcadLayerService layerService)
    {
        Guard.ThrowIf.Argument.IsNull(woObjectFactory);
        Guard.ThrowIf.Argument.IsNull(woFactory);
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(noteService);
        Guard.ThrowIf.Argument.IsNull(layerSettings);
        Guard.ThrowIf.Argument.IsNull(layerService);

        _woObjectFactory = woObjectFactory;
        _woFactory = woFactory;
        _netFactory = netFactory;
        _noteService = noteService;
        _layerSettings = layerSettings;
        _layerService = layerService;
    }

    public void InstallLegend(Point3d pos, IReadOnlyList<IlluminationItem> items, string schemeName)
    {
        Guard.ThrowIf.Argument.IsNull(items);

        var legendGrid = CreateGrid(pos, items, schemeName);

        var acPosNote = CreateNote(pos, legendGrid);

        // A missing pattern gives a null note, and any other note type cannot be used here; in
        // both cases the grid is removed, along with the note if there is one.
        if (acPosNote is not AcadAttributeNote note)
        {
            legendGrid.Delete();
            acPosNote?.Delete();
            return;
        }

        // The note lists the grid's levels in reverse order.
        note.Content = legendGrid.ReversedLevels.ToList();
        // The grid height is taken from the filled note, so the content must be set before this
        // call.
        legendGrid.SetHeightFromNote(note);
        legendGrid.PositionNote(note);


        // The complex element is created on the grid's net at the same position.
        var legend = _woObjectFactory.CreateComplexElement<IlluminationLegend>(legendGrid.Net, pos);
        if (legend is null)
        {
            legendGrid.Delete();
            note.Delete();
            return;
        }
        
        legend.TitleName = WireCommonLocalizationDictionary.INTERPOLANT.GetLocalizedString();
        // Members are added by ids resolved from their drawing handles, and then the complex
        // content and its colour grid are refreshed.
        legend.AddObjectToComplex(_woFactory.GetIdByHandle(legendGrid.AcId.handle));
        legend.AddObjectToComplex(_woFactory.GetIdByHandle(note.AcId.handle));
        legend.RefreshComplexContent();
        
        legend.UpdateColorGrid();

        ApplyLegendLayer(legend, legendGrid, note);

        // Saving happens only after the layers are applied: first the grid, then the note, then
        // the complex.
        legendGrid.SaveMe();
        note.SaveMe();
        legend.SaveMe();
    }

    private void ApplyLegendLayer(IAcadNode complex, IAcadNode grid, IAcadNode note)
    {
        var layer = _layerSettings.GetLayer("IlluminationLegend");

        // When no layer is configured, all three objects keep their current layer.
        if (layer is null)
        {
            return;
        }

        _layerService.SetObjectLayer(complex, layer);
        _layerService.SetObjectLayer(grid, layer);
        _layerService.SetObjectLayer(note, layer);
    }

    private IAcadObject? CreateNote(Point3d pos, IAcadObject grid)
    {
        // The note pattern is looked up by the grid type.
        var pattern = _noteService.GetPattern(typeof(IlluminationLegendGrid));

        if (pattern is null)
        {
            return null;
        }

        var note = _noteService.MakeNote(grid, pattern, pos);
        if (note is AcadAttributeNote attrNote)
        {
            attrNote.TitleName = WireCommonLocalizationDictionary.INTERPOLANT.GetLocalizedString();
            // The note text is raised by NoteTextShiftMm, which is 0.5 mm, above the line.
            attrNote.ShiftAboveText = NoteTextShiftMm;
        }

        return note;
    }

    private IlluminationLegendGrid CreateGrid(Point3d pos, IReadOnlyList<IlluminationItem> items, string schemeName)
    {
        // The cast yields null if the factory returns another type, and the guard then throws.
        var grid = _woObjectFactory.CreateDotField(_netFactory.NewNet(), typeof(IlluminationLegendGrid)) as IlluminationLegendGrid;
        Guard.ThrowIf.Variable.IsNull(grid);

        grid.Position = pos;
        // The grid stores a snapshot of the items together with the scheme name.
        grid.SetSnapshot(items, schemeName);

        return grid;
    }
}
