/*
 * A WinForms editor for an object's vertical structure, built around a structure compose control
 * whose toolbar gets extra buttons for fixtures and, in the Water application, for fire cocks,
 * drainage hoppers and towel dryers. SetData supplies the object: it fills the control, stores the
 * object for device insertion and, in Water mode, enables the button subset that suits the
 * object's water system. Adding a device starts at the selected tree item and climbs to its joint
 * or trace, derives a height from the selection, and creates the device from a database object the
 * user picks. It then attaches the device and rebuilds and saves the trace. The three device types
 * are static settings assigned from outside; while one is null, its button does nothing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI.Properties;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.WS;
using Prisarix.WS.Equipment;
using Prisarix.Piping.Common.Properties;
using Prisarix.Studio.Tree;

namespace Prisarix.Piping.Common.Forms;

public sealed partial class VerticalStructureForm : Form
{
    /// <summary>
    /// These three buttons are created only in the Water application and stay null otherwise, so
    /// any code touching them checks the application type first.
    /// </summary>
    readonly ToolStripButton            _addFireCock;
    readonly ToolStripButton            _addDrainageHopper;
    readonly ToolStripButton            _addTowelDryer;
    IAcadObject                         _obj;
    readonly IFixtureUgoSettingsService _fixtureUgoSettingsService;
    readonly IVosPartsFactory           _vosPartsFactory;

    /// <summary>
    /// Static, so every instance of the form shares these types.
    /// </summary>
    public static Type FireCockType { get; set; }
    public static Type DrainageHopperType { get; set; }
    public static Type TowelDryerType { get; set; }

    public VerticalStructureForm(Predicate<IItem> treeFilter = null)
    {
        InitializeComponent();

        Icon = PlatformResources.AppIcon;

        var addFixture = new ToolStripButton(PipingDBLocalizationDictionary.Арматура.GetLocalizedString(), Resources.VValve) { DisplayStyle = ToolStripItemDisplayStyle.Image };
        // Inserting at indexes 1 to 4 places the new buttons after the strip's first item, in this
        // fixed order.
        structureComposeControl.Strip.Items.Insert(1, addFixture);
        addFixture.Click += addFixture_Click;

        if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Water)
        {
            _addFireCock = new ToolStripButton(PipingDBLocalizationDictionary.ПожарныйКран.GetLocalizedString(), Resources.FireCock1) { DisplayStyle = ToolStripItemDisplayStyle.Image };
            structureComposeControl.Strip.Items.Insert(2, _addFireCock);
            _addFireCock.Click += addFireCock_Click;

            _addDrainageHopper = new ToolStripButton(PipingDBLocalizationDictionary.Воронка.GetLocalizedString(), Resources.Funnel) { DisplayStyle = ToolStripItemDisplayStyle.Image };
            structureComposeControl.Strip.Items.Insert(3, _addDrainageHopper);
            _addDrainageHopper.Click += addDrainageHopper_Click;

            _addTowelDryer = new ToolStripButton(PipingDBLocalizationDictionary.Полотенцесушитель.GetLocalizedString(), Resources.TowelDryer) { DisplayStyle = ToolStripItemDisplayStyle.Image };
            structureComposeControl.Strip.Items.Insert(4, _addTowelDryer);
            _addTowelDryer.Click += addTowelDryer_Click;
        }
        
        structureComposeControl.TreeControl.SelectedItemChanged += TreeControl_SelectedItemChanged;
        // Property edits refresh which device buttons are enabled.
        structureComposeControl.PropertyPageControl.PropertyValueChanged += SelObjectChanged;
        structureComposeControl.TreeControl.Filter                       =  treeFilter;
        // When a vertical object is removed, the structure of its owner is rebuilt.
        structureComposeControl.OnVertStructObjectRemoved                += RemVerticalObjectStructure;

        CancelButton = _closeButton;

        _fixtureUgoSettingsService = CwPlatform.ResolveNotNull<IFixtureUgoSettingsService>();

        _vosPartsFactory = CwPlatform.ResolveNotNull<IVosPartsFactory>();
    }

    #region private methods

    private void TreeControl_SelectedItemChanged(object sender, EventArgs e)
    {

    }

    private void SelObjectChanged(object sender, EventArgs e)
    {
        if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Water)
        {
            UpdateSewerSystemButtonEnabled();
        }
    }

    /// <summary>
    /// All three buttons are enabled first, so any early return leaves them all enabled. Sewer
    /// systems, domestic or storm, keep only the drainage hopper; every other system keeps the fire
    /// cock and towel dryer.
    /// </summary>
    private void UpdateSewerSystemButtonEnabled()
    {
        _addFireCock.Enabled = _addTowelDryer.Enabled = _addDrainageHopper.Enabled = true;

        if (_obj is not ITubeSystem tubeSystem)
        {
            return;
        }

        // Looks up the water system by the tube system's SystemId; a null result leaves every
        // button enabled.
        var system = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(tubeSystem.SystemId);

        if (system is null)
        {
            return;
        }

        if (system.WaterSystemType is TbNetType.SewerDomestic or TbNetType.SewerStorm)
        {
            _addFireCock.Enabled = _addTowelDryer.Enabled = false;
        }
        else
        {
            _addDrainageHopper.Enabled = false;
        }
    }

    /// <summary>
    /// The sender is taken as the removed object; its owner's structure is updated only when that
    /// owner is an IDynamicStructure.
    /// </summary>
    private void RemVerticalObjectStructure(object sender, EventArgs e)
    {
        ((sender as IAcadObject)?.MainAcadNodeOwner as IDynamicStructure)?.UpdateStructure();
    }

    private void addFixture_Click(object sender, EventArgs e)
    {
        AddDevice(typeof(TbVerticalPipeFixture));
    }

    private void addDrainageHopper_Click(object sender, EventArgs e)
    {
        if (DrainageHopperType is not null)
        {
            AddDevice(DrainageHopperType);
        }
    }

    private void addFireCock_Click(object sender, EventArgs e)
    {
        if (FireCockType is not null)
        {
            AddDevice(FireCockType);
        }
    }

    private void addTowelDryer_Click(object sender, EventArgs e)
    {
        if (TowelDryerType is not null)
        {
            AddDevice(TowelDryerType);
        }
    }

    /// <summary>
    /// Used as a fallback when the form's object is not a trace. It returns the nearest joint or
    /// trace above the selected tree item, but only when that item is a TbStandPipe; otherwise it
    /// returns null.
    /// </summary>
    AcadVerticalTrace GetSelectedStandForTwinStandPipe()
    {
        if (structureComposeControl.TreeControl.SelectedItem is not null)
        {
            return GetParentItem(structureComposeControl.TreeControl.SelectedItem) as TbStandPipe;
        }

        return null;
    }


    /// <summary>
    /// Validates the selection, derives a height, creates the device, attaches it to the parent
    /// joint or trace, then rebuilds and saves the trace. Any failed check shows the info message
    /// and adds nothing.
    /// </summary>
    void AddDevice(Type type)
    {
        if (_obj is not AcadVerticalTrace trace)
        {
            trace = GetSelectedStandForTwinStandPipe();

            if (trace is null)
            {
                ShowInfoMessage();

                return;
            }
        }

        var selectedItem = structureComposeControl.TreeControl.SelectedItem;
        var parentItem   = GetParentItem(selectedItem);

        // A missing parent returns silently, without the info message.
        if (parentItem == null)
        {
            return;
        }

        // Для стояка
        if (trace is TbVerticalTraceObject && parentItem is not TbVerticalPipeJoint)
        {
            // A single standpipe accepts devices only under a pipe joint; the next check makes a
            // paired standpipe accept them only directly under itself.
            ShowInfoMessage();

            return;
        }

        // Для спаренного стояка
        if (trace is TbStandPipe && parentItem is not TbStandPipe)
        {
            ShowInfoMessage();

            return;
        }

        double                  addHeight = 0;
        TbVerticalPipePart      il        = null;

        // The height depends on the selection. A part gives its midpoint: HeightUp 3000 and
        // HeightDown 1000 give 2000, and the part is split there. A linkup gives its own height. A
        // pipe gives 200 above its upper end, so 2800 gives 3000. Anything else falls back to the
        // last content item of the parent.
        if (selectedItem is TbVerticalPipePart part)
        {
            addHeight = 0.5 * (part.HeightUp + part.HeightDown);
            il        = part;
        }
        else if (selectedItem is TbVerticalPipeLinkup linkup)
        {
            addHeight = linkup.Height;
        }
        else if (selectedItem is TbVerticalPipe pipe)
        {
            addHeight = pipe.UpEndHeightMm + 200;
        }
        else
        {   // Пробуем зацепиться за последний в списке элемент
            if (parentItem.ContentList.Count > 0)
            {
                var lastItem = parentItem.ContentList[^1];

                if (lastItem is IVerticalStructDevice device)
                {
                    addHeight = device.Height;
                }
                else if (lastItem is TbVerticalPipePart tpp)
                {
                    addHeight = tpp.HeightUp;
                }
                else
                {
                    ShowInfoMessage();

                    return;
                }
            }
            else
            {
                ShowInfoMessage();

                return;
            }
        }

        // The new object is created on the same paper as the parent's main owner node.
        int paperId = parentItem.MainAcadNodeOwner.AcId.paperId;

        // Fixtures go through CreateFixture and other types through CreateDevice. A null result,
        // from a cancelled selection or a result that is not a VerticalStructDevice, stops here.
        var res = type == typeof(TbVerticalPipeFixture)
            ? CreateFixture(parentItem.Net, paperId)
            : CreateDevice(parentItem.Net, type, paperId) as VerticalStructDevice;

        if (res is null)
        {
            return;
        }

        if (res is TbVerticalPipeFixtureBase pipeFixtureBase)
        {
            // The symbol name comes from settings for the fixture type; when settings return null,
            // the fixture chooses its own.
            pipeFixtureBase.SchemeUgoName = _fixtureUgoSettingsService.GetUgoNameByRealFixtureType(pipeFixtureBase.FixtureType) ?? pipeFixtureBase.SelectSchemeUgoName();
        }

        // Splits the selected part at the midpoint: a copy initialised from it is inserted right
        // after it, and both get HeightDown set to addHeight.
        if (il is not null)
        {
            var tpp = _vosPartsFactory.GetVerticalObject<TbVerticalPipePart>(trace.Net, trace.AcId.paperId, typeof(TbVerticalPipePart));
            tpp.InitializeWith(il);
            il.HeightDown  = addHeight;
            tpp.HeightDown = addHeight;
            var itemIndex = parentItem.ContentList.IndexOf(il);
            parentItem.ContentList.Insert(itemIndex + 1, tpp);
        }

        res.Height = addHeight;
        (res as IUpdateTitleName)?.UpdateTitleName();
        parentItem.AddChild(res);
        // The trace is rebuilt before saving, so the saved state includes the new device.
        trace.UpdateStructure();
        trace.Save();

    }

    void ShowInfoMessage()
    {
        CwPlatform.ResolveNotNull<IMessageBox>().Show(PipingCommonLocalizationDictionary.НеобходимоУказатьВДеревеУчастокТрубопровода_.GetLocalizedString(),
                                                      PipingCommonLocalizationDictionary.ДобавлениеЭлемента.GetLocalizedString(),
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Information);
    }

    /// <summary>
    /// Creates a throwaway instance only to read which database type the device needs. It lets the
    /// user select a data object of that type, then creates the real object on the given paper with
    /// the chosen Id. It returns null if the type has no data type provider or the selection is
    /// cancelled.
    /// </summary>
    object CreateDevice(IAcadNet net, Type type, int paperId)
    {
        if (net.ObjectFactory.CreateObjectInstance(type) is not IDbIdTypeProvider provider)
        {
            return null;
        }

        var dataType = provider.DbIdType;
        var dataObj  = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().SelectDataObject(dataType);

        if (dataObj is null)
        {
            return null;
        }

        var res = net.ObjectFactory.CreateDo(type, paperId) as IDbIdProvider;

        res.DbId = dataObj.Id;

        return res;
    }

    TbVerticalPipeFixtureBase CreateFixture(IAcadNet net, int paperId)
    {
        // Candidate data types come from the vertical fixture enums; enums with no mapped type are
        // dropped.
        var types        = TbFixtures.VerticalTypesEnums.Select(TbFixtures.GetTypeByEnum).Where(type => type != null).ToList();
        var dataObj      = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().SelectDataObject(types);

        if (dataObj is null)
        {
            return null;
        }

        // The selected data type's name decides the class: pump, water gauge or cleanout, and the
        // general fixture class for any other kind.
        var fixtureType = TbFixtures.GetEnumByTypeName(dataObj.DataType.Text);
        var type        = typeof(TbVerticalPipeFixture);

        if (fixtureType == TbFixtureType.Pump)
        {
            type = typeof(TbVerticalPump);
        }

        if (fixtureType == TbFixtureType.WaterGauge)
        {
            type = typeof(TbVerticalWaterGauge);
        }

        if (fixtureType == TbFixtureType.Cleanout)
        {
            type = typeof(VerticalCleanout);
        }

        if (net.ObjectFactory.CreateDo(type, paperId) is not TbVerticalPipeFixtureBase res)
        {
            return null;
        }

        res.FixtureType = fixtureType;
        res.DbId        = dataObj.Id;

        return res;
    }

    /// <summary>
    /// Walks up ParentObject until it reaches a joint or a trace and returns that. An item that
    /// already is one is returned as is; null comes back when the chain ends first.
    /// </summary>
    public IAcadObject GetParentItem(IAcadObject item)
    {
        while (true)
        {
            if (item is null)
            {
                return null;
            }

            if (item is TbVerticalPipeJoint or AcadVerticalTrace)
            {
                return item;
            }

            item = item.ParentObject;
        }

    }

    #endregion
    public void SetData(IAcadObject obj)
    {
        // The window title is formatted with the object's title name.
        Text = string.Format(PipingCommonLocalizationDictionary.СвойстваКонструктива__0__.GetLocalizedString(), obj.TitleName);

        structureComposeControl.SetData(obj);

        // The object is kept for AddDevice and for the Water-mode button refresh that follows.
        _obj = obj;

        if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Water)
        {
            UpdateSewerSystemButtonEnabled();
        }
    }

    private void structureComposeControl_Load(object sender, EventArgs e)
    {

    }

    private void CloseButtonClick(object sender, EventArgs e)
    {
        Close();
    }
}
