/*
 * Regenerates the video observation report as a document tree. The root report lists every camera
 * loaded from the net, and child documents saved in the root file's directory list cameras per
 * building, per floor inside each building document, and for cameras that have no floor contour.
 * Each run closes and removes the old children first, then loads only camera nodes, sorts cameras,
 * floors and building indices, and builds each report from the same pattern. File-not-found and
 * argument errors are shown in a message box; other exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Module.VideoObservation;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.AddIn.Reports.VideoObservation;

public sealed class OpsVideoObservationUpdateCmd : DocReportCommand<OpsVideoObservationReport>
{
    private readonly IUgoTypes _ugoTypes;
    private readonly IAcadNetFactory _netFactory;

    public OpsVideoObservationUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IUgoTypes ugoTypes,
        IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory) : base(caeApplication, messageBoxOutput,
        docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        _ugoTypes = ugoTypes;
        _netFactory = netFactory;
    }

    protected override bool OnlyForRootDocument => true;

    /// <summary>
    /// Returns at once when the document's parent is itself a document, so the tree is rebuilt only
    /// from a document without a document parent.
    /// </summary>
    public override void DoImpl()
    {
        if (!(DocumentObject.Document.Parent is not IDocument))
        {
            return;
        }

        try
        {
            FillChildren();
        }
        catch (FileNotFoundException e)
        {
            MessageBoxOutput.Show(e.Message, PlatformLocalizationDictionary.Error, MessageBoxButton.OK,
                MessageBoxImage.Error);
        }
        catch (ArgumentException e)
        {
            MessageBoxOutput.Show(e.Message, PlatformLocalizationDictionary.Error, MessageBoxButton.OK,
                MessageBoxImage.Error);
        }
    }

    private void FillChildren()
    {
        // Old children are closed before the collection is cleared, and both happen before new
        // children are created and saved.
        CloseAllDocument(DocumentObject.Document);
        DocumentObject.Document.Children.Clear();
        CreateReport();
    }

    /// <summary>
    /// Example: cameras on building 1 floor 2, building 2 floor 1 and one with no floor give the
    /// root report, a building 1 document holding a floor child, a building 2 document holding a
    /// floor child, and one no-floor child under the root.
    /// </summary>
    private void CreateReport()
    {
        var cameras = GetCameras().ToList();
        cameras.Sort();
        var builder = new DocBuilder();
        var currDir = Path.GetDirectoryName(Document.Path)!;
        // Cameras without a floor contour are dropped here; the null-forgiving operator only
        // silences the nullable warning before the Where filter.
        var floors = cameras.Select(t => t.GetContour<IBuildingModelFloorContour>()!)
            .Where(f => f != null!)
            .Distinct().ToList();
        floors.Sort(new ContourComparer());
        var buildings = floors.Select(t => t.BuildingIndex).Distinct().ToList();
        buildings.Sort();
        CreateRootReport(cameras, builder);
        foreach (var building in buildings)
        {
            var buildingDoc = CreateBuildingReport(building, cameras, builder, currDir);
            foreach (var floor in floors.Where(f => f.BuildingIndex == building))
            {
                // CreateReport always returns the created document, so buildingDoc is non-null
                // here.
                CreateFloorReport(floor, cameras, building, builder, buildingDoc!, currDir);
            }
        }

        CreateWithoutContourReport(cameras, builder, currDir);
        DocumentObject.OnChange();
    }

    private void CreateWithoutContourReport(IList<IOpsSecurityCamera> cameras, IDocBuilder builder, string currDir)
    {
        var currCameras = cameras.Where(c => c.GetContour<IBuildingModelFloorContour>() == null).ToList();
        if (currCameras.Any())
        {
            var name = LocalizationManagerExtension.GetLocalizedString(OpsAddinLocalizationDictionary.БезЭтажа_xml);
            CreateReport(currCameras, builder, DocumentObject.Document, name, currDir);
        }
    }

    private void CreateFloorReport(IBuildingModelFloorContour floor, IList<IOpsSecurityCamera> cameras, int building,
        IDocBuilder builder, IDocument doc, string currDir)
    {
        var currCameras = cameras.Where(c => c.GetContour<IBuildingModelFloorContour>() == floor).ToList();
        var tmp = LocalizationManagerExtension.GetLocalizedString(OpsAddinLocalizationDictionary.Здание_0__Этаж_1_xml);
        // The formatted building index and floor also serve as the saved file name.
        var name = string.Format(tmp, building, floor.RoomFloor);
        CreateReport(currCameras, builder, doc, name, currDir);
    }

    private IDocument? CreateBuildingReport(int building, List<IOpsSecurityCamera> cameras, IDocBuilder builder,
        string currDir)
    {
        var currCameras = cameras.Where(c => IsSuitableBuilding(building, c)).ToList();
        var tmp = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Здание_Номер);
        var name = string.Format(tmp, building);
        return CreateReport(currCameras, builder, DocumentObject.Document, name, currDir);
    }

    /// <summary>
    /// A camera with no floor contour yields null, which never equals a building index, so it is
    /// excluded.
    /// </summary>
    private static bool IsSuitableBuilding(int building, IAreaObject camera)
    {
        return camera.GetContour<IBuildingModelFloorContour>()?.BuildingIndex == building;
    }

    /// <summary>
    /// The root report covers all cameras, including those without a floor, and is not saved to a
    /// file here.
    /// </summary>
    private void CreateRootReport(List<IOpsSecurityCamera> cameras, IDocBuilder builder)
    {
        var records = GetRecords(cameras);
        DocumentObject.Document.Children.Clear();
        DocumentObject.Report = builder.BuildDocument(records, GetPattern(), DocumentTypeName);
    }

    /// <summary>
    /// Creates a child of the report document type under currRoot with the root's config item. Its
    /// Report is set only when the created object is an OpsVideoObservationReport, but the file is
    /// saved under currDir in every case.
    /// </summary>
    private IDocument? CreateReport(IList<IOpsSecurityCamera> cameras, IDocBuilder builder, IDocument currRoot,
        string fileName, string currDir)
    {
        var result = CreateChild(CaeApplication.Studio.DocTypes[typeof(OpsVideoObservationReport)], currRoot,
            DocumentObject.ConfigItem);
        var records = GetRecords(cameras);
        if (result.Object is OpsVideoObservationReport report)
        {
            report.Report = builder.BuildDocument(records, GetPattern(), DocumentTypeName);
        }

        var fullFileName = PathCombiner.Combine(currDir, fileName);
        result.SaveAs(fullFileName);
        return result;
    }

    private IReadOnlyList<IOpsSecurityCamera> GetCameras()
    {
        var net = _netFactory.NewNet();
        // Limits loading to node types assignable to IOpsSecurityCamera; an unknown type id whose
        // lookup returns null gives false from IsAssignableFrom and is skipped.
        Predicate<int> filterFunc = typeId =>
        {
            var type = _ugoTypes.GetTypeById(typeId);
            return typeof(IOpsSecurityCamera).IsAssignableFrom(type);
        };
        net.Load(filterFunc);
        return net.GetNodes<IOpsSecurityCamera>();
    }

    /// <summary>
    /// Creates one record per camera, keeping the camera order of the caller.
    /// </summary>
    private List<OpsVideoObservationRecord> GetRecords(IEnumerable<IOpsSecurityCamera> cameras)
    {
        return cameras.Select(c => new OpsVideoObservationRecord(c))
            .ToList();
    }
}
