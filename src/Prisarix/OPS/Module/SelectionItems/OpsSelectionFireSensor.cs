/*
 * Provides the selection-list entries that let the user pick a kind of OPS device in the drawing
 * and open the property grid for all objects of that kind. Each entry gathers the matching objects
 * and groups them by DbId into records sorted by that key. It then shows the records in a
 * selection dialog and, if one is chosen, passes every object id in that record to the property
 * grid service. Fire sensors are gathered from three bank collections and split into point and
 * linear groups. The other device kinds share a generic template that scans the nodes of a lightly
 * loaded net, and each sets only its own label.
 */
namespace Prisarix.OPS.Module.SelectionItems
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Acad;
	using Acad.Interop.NativeComponent;
	using Acad.Net;
	using CAE;
	using CAE.Module.SelectionPropPageService;
	using Prisarix.Common.Nets;
	using OPS;
	using OPS.Interfaces.OpsDeviceShells;
	using OPS.Interfaces.OpsDeviceShells.FireAlarm;
	using OPS.Interfaces.OpsDeviceShells.GuardAlarm;
	using OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
	using OPS.Localization;
	using Platform;
	using Platform.FormExtension;
	using Platform.Localization;
	using SCS.Selection;
	using Studio.Tree;
	using Utils;

	/// <summary>
	/// Fire-sensor entry that, unlike the template, reads object ids from the bank rather than from
	/// net nodes.
	/// </summary>
	[Component]
	public sealed class OpsFireSensorSelection : CaeSelectionItem
	{
        private readonly IPropertyGridService
            _propertyGridService;

		private readonly IWoBankCollection
			_bankCollectionService;

		private readonly IAcadNetFactory _netFactory;
		private readonly IDialogStack _dialogStack;


		public OpsFireSensorSelection(IPropertyGridService propertyGridService, IWoBankCollection bankCollectionService, IAcadNetFactory netFactory, IDialogStack dialogStack)
		{
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
			Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            
            _propertyGridService = propertyGridService;

			_bankCollectionService = bankCollectionService;
			_netFactory = netFactory;
			_dialogStack = dialogStack;

			Text =
				LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(
					ObjectLibOpsLocalizationDictionary.ДатчикиПожарнойСигнализации);
		}

		public override void Select()
		{
            // Root of the dialog tree, whose children are the per-type records built below.
            ItemComposite root = new ItemCompositeSingleImage(Prisarix.ObjectLib.WireCommon.Db.Images.Empty) { Text = Text };
			List<GlobalId> gidList = new List<GlobalId>();
			IAcadNet net = _netFactory.NewNet();
			// The bank is loaded before the three collections are read from it.
			_bankCollectionService.LoadBank();
			_bankCollectionService.GetBankColl(out GlobalId[] coll, 5002);
			gidList.AddRange(coll);
			_bankCollectionService.GetBankColl(out GlobalId[] coll1, 5009);
			gidList.AddRange(coll1);
			_bankCollectionService.GetBankColl(out GlobalId[] coll2, 5010);
			gidList.AddRange(coll2);
			// A SortedDictionary keeps the records ordered by DbId, and point and linear sensors
			// use separate maps so that each kind is listed as its own block.
			IDictionary<int, MyKeyValuePair> pointSensor = new SortedDictionary<int, MyKeyValuePair>();
			IDictionary<int, MyKeyValuePair> linearSensor = new SortedDictionary<int, MyKeyValuePair>();
			Enum image = null;
			Enum image2 = null;
			foreach (GlobalId gid in gidList)
			{
				// Ids that open to null, or to an object that is neither a point nor a linear fire
				// sensor, match no case and are skipped.
				switch (net.OpenObject(gid) as IOpsFireSensor)
				{
					case IOpsFirePointSensor po:
						int deviceType = po.DbId;
						image = po.Image;
						// The first sensor with a given DbId creates the record and supplies its
						// display name, and later sensors only add their id.
						if (!pointSensor.TryGetValue(deviceType, out MyKeyValuePair pair))
						{
							pair = new MyKeyValuePair
							{
								List = new List<GlobalId>(),
								Name = po.Db.DbName
							};
							pointSensor.Add(deviceType, pair);
						}

						pair.List.Add(po.AcId);
						break;
					case IOpsLinearSensor lo:
						int id = lo.DbId;
						image2 = lo.Image;
						if (!linearSensor.TryGetValue(id, out MyKeyValuePair pair2))
						{
							pair2 = new MyKeyValuePair()
							{
								List = new List<GlobalId>(),
								Name = lo.Db.DbName
							};
							linearSensor.Add(id, pair2);
						}

						pair2.List.Add(lo.AcId);
						break;
				}
			}

			// Point-sensor records are added to the tree before linear ones.
			foreach (MyKeyValuePair item in pointSensor.Values)
			{
				root.Children.Add(new RecordItem(item, image));
			}

			foreach (MyKeyValuePair item in linearSensor.Values)
			{
				root.Children.Add(new RecordItem(item, image2));
			}

			RecordItem selectedObject;
			// The form is disposed as soon as the dialog closes, and only the chosen record is
			// kept.
			using (ScsSelectionForm<RecordItem> scsSelectionForm = new ScsSelectionForm<RecordItem>())
			{
				scsSelectionForm.SetData(root);
				scsSelectionForm.ShowDialogOnOwner(_dialogStack);
				selectedObject = scsSelectionForm.SelectedObject;
			}

			// A null selection ends the command without opening the grid.
			if (selectedObject is null)
			{
				return;
			}

			// All ids of the chosen record are passed in a single call.
			_propertyGridService.ShowPropertyGrid(selectedObject.ObjList.ToArray());
		}
	}

	/// <summary>
	/// The device-kind entries below inherit all their behaviour from the template and differ only
	/// in the localized label assigned to Text.
	/// </summary>
	[Component]
	public sealed class OpsSelectionGuardAnnunciator : OpsSelectionTemplate<IOpsGuardAnnunciator>
	{
		public OpsSelectionGuardAnnunciator(IPropertyGridService propertyGridService, IAcadNetFactory netFactory, IDialogStack dialogStack) : base(propertyGridService, netFactory,dialogStack)
		{
			Text =
				LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(
					ObjectLibOpsLocalizationDictionary.OuIt);
		}
	}

	[Component]
	public sealed class OpsSelectionOpsNotifier : OpsSelectionTemplate<IOpsNotifier>
	{
		public OpsSelectionOpsNotifier(IPropertyGridService propertyGridService, IAcadNetFactory netFactory, IDialogStack dialogStack) : base(propertyGridService, netFactory, dialogStack)
		{
			Text =
				LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(
					ObjectLibOpsLocalizationDictionary.ОповещательСирена);
		}
	}


	[Component]
	public sealed class OpsSelectionOpsSecurityCamera : OpsSelectionTemplate<IOpsSecurityCamera>
	{
		public OpsSelectionOpsSecurityCamera(IPropertyGridService propertyGridService, IAcadNetFactory netFactory, IDialogStack dialogStack) : base(propertyGridService, netFactory, dialogStack)
		{
			Text =
				LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(
					ObjectLibOpsLocalizationDictionary.ВидеокамераСтационарная);
		}
	}

	[Component]
	public sealed class OpsSelectionOpsSystemControlAccessDevice : OpsSelectionTemplate<IOpsSystemControlAccessDevice>
	{
		public OpsSelectionOpsSystemControlAccessDevice(IPropertyGridService propertyGridService, IAcadNetFactory netFactory, IDialogStack dialogStack) : base(propertyGridService, netFactory, dialogStack)
		{
			Text =
				LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(
					ObjectLibOpsLocalizationDictionary.ЩитУправления);
		}
	}

	/// <summary>
	/// Generic entry for one device interface T, where each net node is matched by its runtime
	/// type.
	/// </summary>
	public class OpsSelectionTemplate<T>
		: CaeSelectionItem where T : class, IOpsDevice
	{
        private readonly IPropertyGridService
            _propertyGridService;

		private readonly IAcadNetFactory
			_netFactory;

		private readonly IDialogStack _dialogStack;

		protected OpsSelectionTemplate(IPropertyGridService propertyGridService, IAcadNetFactory netFactory, IDialogStack dialogStack)
		{
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
            
            _propertyGridService = propertyGridService;
			
			_netFactory = netFactory;
			_dialogStack = dialogStack;
		}

		/// <summary>
		/// Uses the same grouping as the fire-sensor entry, but with a single map and with objects
		/// found by scanning nodes instead of bank ids.
		/// </summary>
		public override void Select()
		{
			try
			{
				ItemComposite root = new ItemCompositeSingleImage(Prisarix.ObjectLib.WireCommon.Db.Images.Empty) { Text = Text };
				IAcadNet net = _netFactory.NewNet();
				// Nodes are read only after LightLoad has run on the new net.
				net.LightLoad();
				IDictionary<int, MyKeyValuePair> pointSensor = new SortedDictionary<int, MyKeyValuePair>();
				Enum image = null;
				// ToList takes a snapshot of the node sequence before the loop starts.
				foreach (INode node in net.Nodes.ToList())
				{
					if (node is T po)
					{
						int deviceType = po.DbId;
						image = po.Image;
						// The group key is DbId, and the first node of each type names the record.
						if (!pointSensor.TryGetValue(deviceType, out MyKeyValuePair pair))
						{
							pair = new MyKeyValuePair
							{
								List = new List<GlobalId>(),
								Name = po.Db.DbName
							};
							pointSensor.Add(deviceType, pair);
						}

						pair.List.Add(po.AcId);
					}
				}

				foreach (MyKeyValuePair item in pointSensor.Values)
				{
					root.Children.Add(new RecordItem(item, image));
				}
				RecordItem selectedObject;
				using (ScsSelectionForm<RecordItem> scsSelectionForm = new ScsSelectionForm<RecordItem>())
				{
					scsSelectionForm.SetData(root);
					scsSelectionForm.ShowDialogOnOwner(_dialogStack);
					selectedObject = scsSelectionForm.SelectedObject;
				}
				// A null selection returns without touching the property grid.
				if (selectedObject is null)
				{
					return;
				}
				_propertyGridService.ShowPropertyGrid(selectedObject.ObjList.ToArray());
			}
			catch { }
		}
	}
}
