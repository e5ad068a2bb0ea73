/*
 * Expands a group panel inside a distribution shell into concrete panels once the user confirms a
 * preview. GeneratePanels fills the shared _model with the group's titles and sorted ports, counts
 * the panels each port list needs, builds prototypes from the group's panel profiles, orders and
 * labels them, and shows them in ScsShowPanelModelForm. Only after OK are ports reconnected
 * through the static connector, the group panel replaced by factory-created panels in consecutive
 * slots, and ports and shell saved. Every step reads or writes _model, so they must run in this
 * order within one call.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.MarkService;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.Panels.PanelManager;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PanelCollection = Prisarix.ObjectLib.SCS.Panels.PanelManager.PanelCollection;

namespace Prisarix.SCS
{
	[Component]
	public sealed class ScsShellPanelManager : IPanelGenerator
	{
		private readonly ICaeMarkableService _caeMarkableService;
		private readonly IDialogStack _dialogStack;
		/// <summary>
		/// Working state for one GeneratePanels call, created at its start and reset to null after
		/// a confirmed run.
		/// </summary>
		private ScsGroupPanelModel _model;
		/// <summary>
		/// Static, so the connector set through SetGroupConnenctor is shared by every instance and
		/// used when ports are reconnected.
		/// </summary>
		private static IShellGroupConnector _shellGroupConnector;

		public ScsShellPanelManager(IDialogStack dialogStack, ICaeMarkableService caeMarkableService)
		{
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
			_dialogStack = dialogStack;
			_caeMarkableService = caeMarkableService;
		}

		public static void SetGroupConnenctor(IShellGroupConnector shellGroupConnector)
		{
			_shellGroupConnector = shellGroupConnector;
		}

		public void GeneratePanels(ScsGroupPanel groupPanel)
		{
			// Group panels whose parent is not a distribution shell are left unchanged.
			var shell = groupPanel.ParentObject as ScsShellDistr;
			if (shell is null)
			{
				return;
			}

			_model = new(groupPanel.Net)
			{
				PanelTitle = groupPanel.Panel.DescriptionNamePrp,
				PhoneTitle = groupPanel.PhonePanel.DescriptionNamePrp,
				CommutationTitle = groupPanel.CommutationPanel.DescriptionNamePrp,
				SecondViewTitle = groupPanel.SecondViewPanel.DescriptionNamePrp,
			};

			InitPorts(groupPanel);
			CalculatePanels();
			BuildPrototypesPanels(groupPanel.Net);
			var panelList = GetPanelModel();
			// Cancelling the preview returns before anything is reconnected, inserted or saved.
			if (!ShowResult(panelList))
			{
				return;
			}

			_model.ReconnectPorts(_shellGroupConnector);
			AddPanelsToShell(panelList);
			_model.SaveAllPorts();

			shell.Save();

			_model = null;
		}

		private void AddPanelsToShell(List<IScsPanel> panels)
		{
			var groupPanel = _model.GroupPanel;
			var shell = groupPanel.ParentObject as ScsShellDistr;
			if (shell is null)
			{
				return;
			}

			// New panels take consecutive slots from the group panel's slot; e.g. start 5 with
			// sizes 1 and 2 gives slots 5 and 6.
			var slot = groupPanel.SlotNumber;
			var realPanels = GetRealPanels(shell.Net, panels, out var panelSize, groupPanel.AcId.paperId);
			// panelSize is the summed slot size of the created panels; one less is passed to
			// ReleaseSlots, and nothing when no panel was created.
			if (panelSize > 0)
			{
				groupPanel.ReleaseSlots(panelSize - 1);
			}

			groupPanel.Delete();

			foreach (var panel in realPanels)
			{
				panel.SetSlotDirect(slot);
				shell.InsertScsPanel(panel);
				if (panel.IsMarkablePanel)
				{
					_caeMarkableService.MarkObject(panel);
				}

				slot += panel.SlotSize;
			}

			shell.OnObjectStructChanged();
			shell.SaveMe();
		}

		/// <summary>
		/// Recreates each preview panel through the net's object factory on the given paper, loads
		/// it from the same DbId and copies index, name and, for switch panels with slaves, sort
		/// settings and slaves; results that are not IScsPanel are dropped and add nothing to
		/// newPanelSize.
		/// </summary>
		private List<IScsPanel> GetRealPanels(IAcadNet net, List<IScsPanel> panels, out int newPanelSize, int paperId)
		{
			newPanelSize = 0;
			var result = new List<IScsPanel>();
			foreach (var panel in panels)
			{
				if (net.ObjectFactory.CreateDo(panel.GetType(), paperId) is IScsPanel newPanel)
				{
					newPanel.DbId = panel.DbId;
					newPanel.Load();
					result.Add(newPanel);
					newPanel.PanelIndex = panel.PanelIndex;
					newPanel.DescriptionName = panel.DescriptionName;
					if (panel is ScsSwitchUtpPanel original && newPanel is ScsSwitchUtpPanel copy)
					{
						copy.CrossPanelType = original.CrossPanelType;
						if (original.SlaveList.Count != 0)
						{
							copy.AutoSortValue = original.AutoSortValue;
							copy.AttachMethod = original.AttachMethod;
							// A blank group name becomes the localized patch-panel name with a UTP
							// suffix for UTP cable ports and an OPT suffix otherwise.
							if (string.IsNullOrWhiteSpace(original.AutoSortGroupName))
							{
								copy.AutoSortGroupName = LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.PATCH_PANEL);
								if (copy.Db.PortTypeSafe.EnvType == CordTypeEnum.UTP_CABLE)
								{
									copy.AutoSortGroupName += LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.UTP);
								}
								else
								{
									copy.AutoSortGroupName += LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.OPT);
								}
							}
							else
							{
								copy.AutoSortGroupName = original.AutoSortGroupName;
							}

							foreach (var slave in original.SlaveList)
							{
								// The as-cast gives null for slave objects that are not
								// IAcadMasterSlaveObject.
								copy.AddSlave(slave.RefObject as IAcadMasterSlaveObject);
							}
						}
					}

					newPanelSize += newPanel.SlotSize;
				}
			}

			return result;
		}

		/// <summary>
		/// Lists the panels under one rack root in the modal preview and returns true only when the
		/// dialog ends with OK; the form is disposed either way.
		/// </summary>
		private bool ShowResult(List<IScsPanel> panels)
		{
			var root = new ItemCompositeSingleImage(Images.DeviceRack)
			{
				Text = LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.MODEL_PANLE)
			};
			foreach (var panel in panels)
			{
				var item = new PanelWrapper(panel);
				root.Children.Add(item);
			}

			using var owner = new ScsShowPanelModelForm();
			owner.SelectRoot(root);
			if (owner.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Phone, commutation and second-view counts come from the port lists filled by InitPorts,
		/// so that must run first.
		/// </summary>
		private void CalculatePanels()
		{
			CalculateScsPanelCount(_model);
			CalculatePhonePanelCount(_model);
			CalculateCommutationPanelCount(_model);
			CalculateSecondViewPanelViewCount(_model);
		}

		private static void CalculateSecondViewPanelViewCount(ScsGroupPanelModel model)
		{
			// Sized from the LAN port count and the profile's SlotsCount; zero when SlotsCount is
			// not positive or the group has no second view.
			double inletCount = model.GroupPanel.SecondViewPanel.Db.SlotsCount;
			if (inletCount > 0)
			{
				model.SecondViewCount = GetPanelCount(model.LanPorts.Count, inletCount);
			}
			else
			{
				model.SecondViewCount = 0;
			}

			if (!model.GroupPanel.HasSecondView)
			{
				model.SecondViewCount = 0;
			}
		}

		private static void CalculateCommutationPanelCount(ScsGroupPanelModel model)
		{
			// Uses the commutation profile's InletCountIn as ports per panel, also against the LAN
			// port count.
			double inletCount = model.GroupPanel.CommutationPanel.Db.InletCountIn;
			if (inletCount > 0)
			{
				model.ComutationCount = GetPanelCount(model.LanPorts.Count, inletCount);
			}
			else
			{
				model.ComutationCount = 0;
			}

			if (!model.GroupPanel.HasCommutation)
			{
				model.ComutationCount = 0;
			}
		}

		private static void CalculateScsPanelCount(ScsGroupPanelModel model)
		{
			model.CalculatePanelCount();
		}

		private static void CalculatePhonePanelCount(ScsGroupPanelModel model)
		{
			// Phone panels cover the phone port list, using the phone profile's SlotsCount as
			// ports per panel.
			double inletCount = model.GroupPanel.PhonePanel.Db.SlotsCount;
			if (inletCount > 0)
			{
				model.PhoneCount = GetPanelCount(model.PhonePorts.Count, inletCount);
			}
			else
			{
				model.PhoneCount = 0;
			}

			if (!model.GroupPanel.HasPhoneCross)
			{
				model.PhoneCount = 0;
			}
		}

		/// <summary>
		/// Rounds up so a partial panel still counts; e.g. 50 ports at 24 per panel gives 2.08, so
		/// 3. Callers only pass a positive inletCount.
		/// </summary>
		private static int GetPanelCount(int panelPortCount, double inletCount)
		{
			return (int)Math.Ceiling(panelPortCount / inletCount);
		}

		private void BuildPrototypesPanels(IAcadNet net)
		{
			// The model builds the main panels; the other kinds are created here, one per counted
			// panel, each loaded from its profile's DbId.
			_model.BuildPanels();
			for (var i = 0; i < _model.PhoneCount; i++)
			{
				var panel = new ScsSwitchUtpPanel(net)
				{
					DbId = _model.GroupPanel.PhonePanel.DbId
				};
				panel.Load();
				panel.TitleName = panel.Name;
				_model.PhonePanels.Add(panel);
			}

			for (var i = 0; i < _model.ComutationCount; i++)
			{
				var panel = new ScsCommutatorPanel(net)
				{
					DbId = _model.GroupPanel.CommutationPanel.DbId
				};
				panel.Load();
				panel.TitleName = panel.Name;
				_model.CommutationPanels.Add(panel);
			}

			for (var i = 0; i < _model.SecondViewCount; i++)
			{
				var panel = new ScsSwitchUtpPanel(net)
				{
					DbId = _model.GroupPanel.SecondViewPanel.DbId
				};
				panel.Load();
				panel.TitleName = panel.Name;
				_model.SecondViewPanels.Add(panel);
			}
		}

		/// <summary>
		/// Wraps the four panel kinds in collections tagged with the group panel's order value for
		/// each kind, labels them, sorts the collections and flattens them, keeping panel order
		/// within each kind.
		/// </summary>
		private List<IScsPanel> GetPanelModel()
		{
			var panelCollection = new List<PanelCollection>();

			var panels = _model.GetPanels();

			var item = new PanelCollection(_model.GroupPanel.PanelOrder, PanelTypeOrderEnum.Panel, panels);
			panelCollection.Add(item);

			MarkPanels(panels, ScsPanelTypeEnum.SCS_CROSS,
				_model.PanelTitle,
				_model.GroupPanel.Panel.AutoSortGroupName,
				_model.GroupPanel.Panel.AutoSortValue,
				_model.GroupPanel.Panel.AttachMethod
			);

			item = new PanelCollection(_model.GroupPanel.PhoneOrder, PanelTypeOrderEnum.Phone, _model.PhonePanels);
			panelCollection.Add(item);

			// Phone and second-view panels get an empty description and use their title as
			// auto-sort group name.
			MarkPanels(_model.PhonePanels,
				ScsPanelTypeEnum.PHONE_CROSS,
				string.Empty,
				_model.PhoneTitle,
				ScsPanelAutoSortEnum.AUTO_MULTY_PANEL_SORT,
				AttachToPanelType.ATTACH_ALL
			);

			item = new PanelCollection(_model.GroupPanel.СommutationOrder, PanelTypeOrderEnum.Comutation, _model.CommutationPanels);
			panelCollection.Add(item);

			MarkPanels(_model.CommutationPanels, _model.CommutationTitle);

			item = new PanelCollection(_model.GroupPanel.SecondViewOrder, PanelTypeOrderEnum.Second, _model.SecondViewPanels);
			panelCollection.Add(item);

			MarkPanels(_model.SecondViewPanels,
				ScsPanelTypeEnum.SECOND_VIEW,
				string.Empty,
				_model.SecondViewTitle,
				ScsPanelAutoSortEnum.AUTO_MULTY_PANEL_SORT,
				AttachToPanelType.ATTACH_ALL
			);

			CollectionUtills.InsertionSort(panelCollection, PanelCollection.OrderPanelTypeOrderComparer);

			var result = new List<IScsPanel>();
			foreach (var panel in panelCollection)
			{
				result.AddRange(panel.Panels);
			}

			return result;
		}

		/// <summary>
		/// Numbering starts at 1 on each call, so every kind is numbered separately.
		/// </summary>
		private void MarkPanels(IReadOnlyList<ScsSwitchUtpPanel> panels,
			ScsPanelTypeEnum type,
			string title,
			string autoSortGroupName,
			ScsPanelAutoSortEnum panelAutoSortValue = ScsPanelAutoSortEnum.AUTO_MULTY_PANEL_SORT,
			AttachToPanelType attachMethod = AttachToPanelType.ATTACH_ALL)
		{
			var index = 1;
			foreach (var panel in panels)
			{
				panel.AutoSortGroupName = autoSortGroupName;
				panel.AutoSortValue = panelAutoSortValue;
				panel.AttachMethod = attachMethod;
				panel.CrossPanelType = type;
				panel.PanelIndex = index;
				panel.DescriptionName = title;
				index++;
			}
		}

		private void MarkPanels(IReadOnlyList<IScsPanel> panels, string title)
		{
			var index = 1;
			foreach (var panel in panels)
			{
				panel.PanelIndex = index;
				panel.DescriptionName = title;
				index++;
			}
		}

		private void InitPorts(ScsGroupPanel groupPanel)
		{
			_model.GroupPanel = groupPanel;
			// Only ScsPort instances survive sorting, and levels are built from that list.
			_model.Ports = new ScsPortSorter().SortPorts(groupPanel.PortList).OfType<ScsPort>().ToList();
			_model.BuildLevels();

			// разложить порты по категориям
			_model.PhonePorts = new List<ScsPort>();
			_model.LanPorts = new List<ScsPort>();
			foreach (var port in _model.Ports)
			{
				// A LAN-purpose port counts as LAN only when also used as LAN, otherwise as phone;
				// any other purpose goes into neither list.
				switch (port.PortPourpose)
				{
					case ScsPortPourposeEnum.LAN:
						{
							if (port.PortUsing == ScsPortUsingEnum.LAN)
							{
								_model.LanPorts.Add(port);
							}
							else
							{
								_model.PhonePorts.Add(port);
							}

							break;
						}
					case ScsPortPourposeEnum.LAN_ONLY:
						{
							_model.LanPorts.Add(port);
							break;
						}
					case ScsPortPourposeEnum.PHONE_ONLY:
						{
							_model.PhonePorts.Add(port);
							break;
						}
				}
			}
		}

		/// <summary>
		/// Tree item keeping its panel so the preview form can show the selected one in its
		/// property grid.
		/// </summary>
		internal class PanelWrapper : ItemCompositeSingleImage
		{
			public PanelWrapper(IScsPanel panel) : base(panel.Image)
			{
				Panel = panel;
				Text = panel.Name;
				TextColor = PanelColorResolver.GetColor(panel);
			}

			public IScsPanel Panel { get; set; }
		}
	}
}
