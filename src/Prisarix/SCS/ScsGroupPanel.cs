/*
 * Defines a composite panel that bundles a main UTP panel with optional phone-cross, commutation
 * and second-view sub-panels. Each sub-panel has its own order setting, and all of them are
 * exposed as UGO properties in the advanced category. The constructor creates every sub-panel up
 * front with the same net and container, so each exists even while its Has* flag is off.
 * DynamicPropertyFilter attributes decide, per instance, whether a sub-panel and its order appear
 * in the property grid. The group's port type is always read from Panel. A "generate panels"
 * command, offered on the object's own menu and through an Et menu provider, hands the group panel
 * to an IPanelGenerator.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using Prisarix.Et;
using Prisarix.IfcTools.TypesConfiguration;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Acad;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.Reflection;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Panels.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.SCS
{
	[UgoType(2087,
		Text = "ScsGroupPanel",
		Version = 23)]
	[IfcType(typeof(ScsSwitchUtpPanel))]
	public sealed class ScsGroupPanel : ScsSwitchUtpPanel, INotRequiredDbSpecificationObject, IScsGroupPanel
	{
		/// <summary>
		/// Hides the base Version and is kept equal to Version = 23 in the UgoType attribute.
		/// </summary>
		public new const int Version = 23;

		#region PanelOrder

		[PropertyOrder(301)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.PANEL_PORTS_ORDER,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		public ScsGroupPanelOrder PanelOrder { get; set; } = ScsGroupPanelOrder.MIDDLE;

		#endregion

		#region Constructor

		public ScsGroupPanel(IAcadNet net, IContainer container)
			: base(net, container)
		{
			// All four sub-panels are built here regardless of the Has* flags, so editors and
			// PortType find them already present after construction.
			SecondViewPanel = new ScsSwitchUtpPanel(net, container);
			CommutationPanel = new ScsCommutatorPanel(net, container);
			PhonePanel = new ScsSwitchUtpPanel(net, container);
			Panel = new ScsSwitchUtpPanel(net, container);
			// Runs after the base constructor, so it overrides whatever the base set: the group
			// panel itself is not markable.
			_isMarkablePanel = false;
		}

		public ScsGroupPanel(IAcadNet net)
			: this(net, CwPlatform.ResolveNotNull<IContainer>())
		{
		}

		#endregion

		#region Panel

		[PropertyOrder(300)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.SIMPLE_PANEL,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		[Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
		public ScsSwitchUtpPanel Panel { get; set; }

		#endregion

		#region HasPhoneCross

		[PropertyOrder(302)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.HAS_PHONE_CROSS,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		public bool HasPhoneCross { get; set; }

		#endregion

		#region PhonePanel

		[PropertyOrder(303)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.PHONE_PANEL,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		[Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
		[DynamicPropertyFilter(typeof(PropertyVisible.IsHasPhoneCross))]
		public ScsSwitchUtpPanel PhonePanel { get; set; }

		#endregion

		#region PhoneOrder

		[PropertyOrder(304)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.PHONE_PANEL_ORDER,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		[DynamicPropertyFilter(typeof(PropertyVisible.IsHasPhoneCross))]
		public ScsGroupPanelOrder PhoneOrder { get; set; }

		#endregion

		#region HasCommutation

		[PropertyOrder(305)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.HAS_COMMUTATION,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		[DynamicPropertyFilter(typeof(PropertyVisible.IsNotHasSecondView))]
		public bool HasCommutation { get; set; }

		#endregion

		#region СommutationPanel

		[PropertyOrder(306)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.COMMUTATION_PANEL,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		[Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
		[DynamicPropertyFilter(typeof(PropertyVisible.IsHasCommutationAndIsNotHasSecondView))]
		public ScsCommutatorPanel CommutationPanel { get; set; }

		#endregion

		#region СommutationOrder

		[PropertyOrder(307)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.COMMUTATION_PANEL_ORDER,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		[DynamicPropertyFilter(typeof(PropertyVisible.IsHasCommutationAndIsNotHasSecondView))]
		public ScsGroupPanelOrder СommutationOrder { get; set; }

		#endregion

		#region HasSecondView

		[PropertyOrder(308)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.HAS_SECOND_VIEW,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		[DynamicPropertyFilter(typeof(PropertyVisible.IsNotHasCommutation))]
		public bool HasSecondView { get; set; }

		#endregion

		#region SecondViewPanel

		[PropertyOrder(309)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.SECOND_VIEW_PANEL,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		[Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
		[DynamicPropertyFilter(typeof(PropertyVisible.IsHasSecondViewAndIsNotHasCommutation))]
		public ScsSwitchUtpPanel SecondViewPanel { get; set; }

		#endregion

		#region SecondViewOrder

		[PropertyOrder(310)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.SECOND_VIEW_PANEL_ORDER,
			Category = ObjectLibScsLocalizationDictionary.CATEGORY_ADVANCED)]
		[DynamicPropertyFilter(typeof(PropertyVisible.IsHasSecondViewAndIsNotHasCommutation))]
		public ScsGroupPanelOrder SecondViewOrder { get; set; }

		#endregion

		#region DistributeByLevel

		[PropertyOrder(202)]
		[UgoProperty]
		[Property(Text = ObjectLibScsLocalizationDictionary.DistributeByLevel, Category = WireCommonLocalizationDictionary.CATEGORY_CORDONS)]
		public bool DistributeByLevel { get; set; }

		#endregion

		public override ScsPortType PortType
		{
			// Reads Panel.PortType on every call. Assignments to this property are discarded, so
			// the group's port type changes only through the main Panel.
			get { return Panel.PortType; }
			set { } // ignore
		}

		#region GetMenuItem

		public override List<ContextMenuCommandItem> GetMenuItems()
		{
			// Starts from the inherited items so the base commands stay, and the generate command
			// is appended last.
			var items = base.GetMenuItems();
			ContextMenuCommandItem menu = new ContextMenuCommandItem("_generatePanels",
				ObjectLibScsLocalizationDictionary.GENERATE_PANEL.GetLocalizedString(), GeneratePanels)
			{
				Image = CAE.Images.RibbonGenericCombine,
				DisplayStyle = ItemDisplayStyle.ImageAndText
			};
			items.Add(menu);
			return items;
		}

		protected override bool IsUtilities
		{
			get
			{
				return false;
			}
		}

		private void GeneratePanels(MenuItemClickEventArgs eventArgs)
		{
			// The generator is resolved on each click instead of being held in a field, so the
			// panel needs no generator when it is constructed.
			var panelGenerator = CwPlatform.ResolveNotNull<IPanelGenerator>();
			panelGenerator.GeneratePanels(this);
		}

		#endregion
	}

	#region ScsGroupPanelEtMenuProvider

	/// <summary>
	/// Supplies the same generate command for ScsGroupPanel in the Et model tree. Unlike the
	/// object's own menu, it starts from an empty list, sets no image and uses the injected
	/// generator.
	/// </summary>
	[EtModelContextMenuProvider(typeof (ScsGroupPanel))]
	public sealed class ScsGroupPanelEtMenuProvider : IContextMenuItemsProvider
	{
		private readonly ScsGroupPanel _panel;
		private readonly IPanelGenerator _panelGenerator;

		public ScsGroupPanelEtMenuProvider(ScsGroupPanel panel, IPanelGenerator panelGenerator)
		{
			_panel = panel;
			_panelGenerator = panelGenerator;
		}

		public System.Collections.Generic.List<ContextMenuCommandItem> GetMenuItems()
		{
			List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();
			ContextMenuCommandItem menu = new ContextMenuCommandItem(
				"_generatePanels",
				ObjectLibScsLocalizationDictionary.GENERATE_PANEL.GetLocalizedString(),
				GeneratePanels)
			{
				DisplayStyle = ItemDisplayStyle.ImageAndText
			};
			items.Add(menu);
			return items;
		}

		private void GeneratePanels(MenuItemClickEventArgs eventArgs)
		{
			// Passes the panel captured at construction, so the command acts on the panel this
			// menu was built for.
			_panelGenerator.GeneratePanels(_panel);
		}
	}

	#endregion
}
