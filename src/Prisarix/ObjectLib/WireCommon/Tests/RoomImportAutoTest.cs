/*
 * Auto test that runs a room converter over sample projects and passes when a project gains rooms.
 * For each project, TestProject counts the RoomContour nodes first. It then shows each paper in
 * turn, runs the converter, saves the drawing under the paper's name and hides the paper, and
 * finally counts again. RoomImportTest forwards every collected message to the test log and
 * asserts that the overall result is Equal.
 */
using System;
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.AutoTest;
using Prisarix.CAE.AutoTest;
using Prisarix.CAE.Module.BuildingModel.RoomServices.RoomImport;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.AutoTest;
using Prisarix.Studio.AutoTest;

namespace Prisarix.ObjectLib.WireCommon.Tests;

[CwTestClass(Text = "Проверка импорта помещений", Category = "Auto Tests")]
public sealed class RoomImportAutoTest
{
    private readonly IEngProjectService _engProjectService;
    private readonly ICwCadDocService _cwCadDocService;
    private readonly ICwCadDrawManager _cwCadDrawManager;
    private readonly ISpdsRoomImporter _spdsRoomImporter;
    private readonly IAcadNetFactory _netFactory;

    private readonly TestSamples _test;

    public RoomImportAutoTest(
        IEngProjectService engProjectService,
        ICwCadDocService cwCadDocService,
        ICwCadDrawManager cwCadDrawManager,
        ISpdsRoomImporter spdsRoomImporter,
        IAcadNetFactory netFactory,
        TestSamples test)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
        Guard.ThrowIf.Argument.IsNull(cwCadDocService, nameof(cwCadDocService));
        Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));
        Guard.ThrowIf.Argument.IsNull(spdsRoomImporter, nameof(spdsRoomImporter));
        Guard.ThrowIf.Argument.IsNull(test, nameof(test));

        _engProjectService = engProjectService;
        _cwCadDocService = cwCadDocService;
        _cwCadDrawManager = cwCadDrawManager;
        _spdsRoomImporter = spdsRoomImporter;
        _netFactory = netFactory;
        _test = test;
    }


    private void RoomImportTest(Action roomConverter, string projectsPath, string logDir)
    {
        TestResult? result = _test.Test(projectsPath, logDir, (project, testResult) => TestProject(roomConverter, testResult));
        foreach (var message in result.Messages)
        {
            Assert.Message(message);
        }

        // Messages are written before the assertion, so they remain visible when it fails.
        Assert.True(result.Result == ProjectTestResults.Equal);
    }

    /// <summary>
    /// Тестирует проект.
    /// </summary>
    private ProjectTestResults TestProject(Action roomConverter, TestResult testResult)
    {
        // Counted once, before any paper is processed, so the comparison covers the whole project.
        int countBeforeCount = GetCurrentRoomCount();

        _engProjectService.GetPaperList(out string[] paperList, out _);

        foreach (string paper in paperList)
        {
            CadWindowHelper.ShowPaper(_engProjectService, paper);
            roomConverter();
            // Saving happens before HidePaper, while the paper just shown is still open.
            _cwCadDocService.SaveCurrentDwgAs(paper);
            _engProjectService.HidePaper(paper);
        }

        int countAfter = GetCurrentRoomCount();
        testResult.Log(new TestMessage($"Created rooms count: {countAfter - countBeforeCount}", TestMessageType.Info));
        // Example: 10 rooms before and 13 after logs 3 and returns Equal; 10 or fewer after
        // returns Different.
        if (countAfter <= countBeforeCount)
        {
            return ProjectTestResults.Different;
        }

        return ProjectTestResults.Equal;
    }

    private int GetCurrentRoomCount()
    {
        // A new net is built and loaded on each call rather than reused between the two counts.
        var acadNet = _netFactory.NewNet();
        acadNet.Load();
        return acadNet.Nodes.OfType<RoomContour>().Count();
    }
}
