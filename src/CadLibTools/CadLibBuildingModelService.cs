/*
 * Exports the building model of the current drawing into a CadLib database. Generate connects to
 * the database, builds building models and a virtual model from the loaded net, and asks
 * SetupGenerator for insert settings, which can clear earlier data and configure the shared object
 * generator. It then hands every exportable object to that generator under a cancellable progress
 * bar. The database is freed in a finally block once it has been obtained, whatever path Generate
 * takes after that.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project.CadLib;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace CadLibTools;

[ComponentAttribute(Singletone = false)]
public sealed class CadLibBuildingModelService : ICadLibGenerateCommand
{
    private readonly ICadLibObjectGenerator _objectGenerator;
    private readonly ICadLibSettingService _settingService;
    private readonly IBuildingModelService _buildingModelService;
    private readonly IMessageBox _messageBox;
    private readonly IAcadNetFactory _netFactory;
    private readonly ICadLibDatabaseSettings _cadLibDatabaseSettings;
    private readonly IProgressShowerFactory _progressShowerFactory;

    /// <summary>
    /// Every dependency is checked for null before any field is set, so a half-built instance is
    /// never left behind.
    /// </summary>
    public CadLibBuildingModelService(ICadLibObjectGenerator objectGenerator, ICadLibSettingService settingService, IBuildingModelService buildingModelService, IMessageBox messageBox, IAcadNetFactory netFactory, ICadLibDatabaseSettings cadLibDatabaseSettings, IProgressShowerFactory progressShowerFactory)
    {
        Guard.ThrowIf.Argument.IsNull(cadLibDatabaseSettings, nameof(cadLibDatabaseSettings));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(objectGenerator, nameof(objectGenerator));
        Guard.ThrowIf.Argument.IsNull(settingService, nameof(settingService));
        Guard.ThrowIf.Argument.IsNull(buildingModelService, nameof(buildingModelService));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(progressShowerFactory, nameof(progressShowerFactory));
        _objectGenerator = objectGenerator;
        _settingService = settingService;
        _buildingModelService = buildingModelService;
        _messageBox = messageBox;
        _netFactory = netFactory;
        _cadLibDatabaseSettings = cadLibDatabaseSettings;
        _progressShowerFactory = progressShowerFactory;
    }

    public void Generate(ICwCadLibService cadLibService)
    {
        Guard.ThrowIf.Argument.IsNull(cadLibService, nameof(cadLibService));

        // GetCadLibDatabase throws for an unknown platform before the try block is entered, so no
        // FreeDatabase call is made in that case.
        ICwCadLibDatabase? cadLibDatabase = GetCadLibDatabase(cadLibService);

        if (cadLibDatabase == null)
        {
            _messageBox.Show(CaeProjectLocalizationDictionary.NoCadlibBuildingDatabaseConnection.GetLocalizedString(), CaeProjectLocalizationDictionary.ErrorHeaderDefaultText, MessageBoxButton.Ok, MessageBoxImage.Warning);
            return;
        }
        // Every return below, and every exception, still reaches FreeDatabase in the finally
        // block.
        try
        {
            // A new net is created and loaded for each call; building creation, the virtual model
            // and each object's generation all read the same instance.
            IAcadNet net = _netFactory.NewNet();
            net.Load();

            List<Prisarix.CAE.Module.BuildingModel.BuildingModel> buildings = _buildingModelService.CreateBuildings(net);

            // With no buildings found, the user is told and nothing is written to the database.
            if (buildings.Count == 0)
            {
                _messageBox.Show(CaeProjectLocalizationDictionary.TransverseOfConstructionNotFound.GetLocalizedString(), CadToolwareLocalizationDictionary.TransverseHeaderDefaultText.GetLocalizedString(), MessageBoxButton.Ok, MessageBoxImage.Error);
                return;
            }

            var virtualBuildingBuilder = new VirtualBuildingModelBuilder();
            var virtualModelBuilding = virtualBuildingBuilder.GenerateModelForNet(net, buildings, BuildingModelContext.Default);

            if (virtualModelBuilding == null!)
                return;
            var bimModel = new BimModel.CadLibBimModel(virtualModelBuilding,cadLibDatabase.BimManager);

            // SetupGenerator must run before the objects are generated, because the generator
            // keeps the transformation, category, catalog and BIM model it sets.
            if (!SetupGenerator(cadLibDatabase, bimModel))
                return;

            // Room elements are skipped, as is any object that implements IExcludedFromModelExport
            // with ExcludeFromModelExport set; the rest are fixed into an immutable array before
            // the progress loop.
            var cadLibObjects = virtualModelBuilding.AllObjects
                .Where(o => o is not RoomElementModel)
                .Where(o => o is not IExcludedFromModelExport exc || !exc.ExcludeFromModelExport)
                .ToImmutableArray();

            // Each object goes through GenerateCadLibObject with the same net and database; the
            // result of Start is not checked here.
            _progressShowerFactory.CreateSynchronousInstance(new ProgressBarOptions()
                {
                    HeaderText = CaeProjectLocalizationDictionary.BuildingGenerating.GetLocalizedString(),
                    CanCancel = true
                })
                .Start(state => state.ForEach(cadLibObjects, o => _objectGenerator.GenerateCadLibObject(o, net, cadLibDatabase)));
        }
        finally
        {
            cadLibService.FreeDatabase(cadLibDatabase);
        }
    }

    /// <summary>
    /// The switch is chosen by the configured platform: Sql uses the default GetDatabase,
    /// PostgreSql passes the driver name and the configured port id, and any other value throws.
    /// </summary>
    private ICwCadLibDatabase? GetCadLibDatabase(ICwCadLibService cadLibService)
    {
        return _cadLibDatabaseSettings.Platform switch
        {
            CadLibDatabasePlatform.Sql => cadLibService.GetDatabase(),
            CadLibDatabasePlatform.PostgreSql => cadLibService.GetDatabase(2,  "PostgreSQL Unicode(x64)" ,_cadLibDatabaseSettings.PostgresPortId),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// Grid info is refreshed first so that the settings dialog sees current grids. A null settings
    /// result, or a failed clear, stops the export before the generator is changed.
    /// </summary>
    private bool SetupGenerator(ICwCadLibDatabase cadLibDatabase, CadLibTools.BimModel.CadLibBimModel bimModel)
    {
        cadLibDatabase.GripManager.UpdateGridInfo();

        var settings = _settingService.GetInsertSettings(cadLibDatabase.GripManager, cadLibDatabase.BimManager, bimModel);
        if (settings == null) 
            return false;
        // Old objects are cleared by the category name chosen in the settings, the same name later
        // used for the new objects.
        if (settings.ClearPrevData)
            if (!ClearObjects(cadLibDatabase, settings.CategoryName)) return false;

        var origin = settings.Origin;
        var axiesX = settings.AxiesX;
        var axiesY = settings.AxiesY;
        var axiesZ = settings.AxiesZ;

        _objectGenerator.SetModelTransformationMatrix(origin, axiesX, axiesY, axiesZ, settings.GridId);
        _objectGenerator.SetObjectCategoryName(settings.CategoryName);
        _objectGenerator.SetObjectCatalogName(settings.CatalogName);
        _objectGenerator.SetBimModel(bimModel);
        return true;
    }

    /// <summary>
    /// Returns true at once when the category holds no objects. Otherwise the ids are deleted in
    /// batches of 100 under a cancellable progress bar, and the result of Start decides whether
    /// setup goes on.
    /// </summary>
    private bool ClearObjects(ICwCadLibDatabase cadLibDatabase, string categoryName)
    {
        List<int> oldObjectsIds = new List<int>();
        cadLibDatabase.GetCategoryObjects(categoryName, ref oldObjectsIds);
        if (oldObjectsIds.Count == 0) return true;
        var lists = GetFragmentedLists(oldObjectsIds, 100);
        var fragments = lists.ToImmutableArray();
        return _progressShowerFactory.CreateSynchronousInstance(new ProgressBarOptions()
            {
                HeaderText = CaeProjectLocalizationDictionary.ClearPreviousDataHeader.GetLocalizedString(),
                CanCancel = true
            })
            .Start(state =>
            {
                // After each batch the count is advanced and cancellation is checked, so a cancel
                // takes effect between batches, not inside one.
                foreach (var list in fragments)
                {
                    cadLibDatabase.DeleteObjects(list);
                    state.IncrementCount();
                    state.CheckisCanceled();
                }
            });
    }

    /// <summary>
    /// Splits the list into consecutive slices of at most capacity items; 250 ids with capacity 100
    /// give slices of 100, 100 and 50, and an empty list gives no slices.
    /// </summary>
    private List<List<int>> GetFragmentedLists(List<int> list, int capacity)
    {
        List<List<int>> lists = new List<List<int>>();

        for (int i = 0; i < list.Count; i += capacity)
        {
            var range = list.GetRange(i, list.Count - i >= capacity ? capacity : list.Count - i);
            lists.Add(range);
        }

        return lists;
    }
}
