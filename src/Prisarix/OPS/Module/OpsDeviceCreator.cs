/*
 * For each created drawing object that is an IAcadObject, assigns a multi-letter code, builds
 * child slot sockets from the object's database train kit, runs every registered device creator
 * over it, then saves it. Initialize must run before any creation events arrive, because it both
 * subscribes the handlers and fills the creator list. It also sets shared static images and
 * registers this instance with OpsTrainStructureDictionary. Slot sockets are numbered per kind:
 * input links and each power polarity keep their own counter, starting at 1. CreateFpsComplex
 * separately joins a linear sensor sender and receiver into one complex element.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Objects.Opening;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.Core;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.OPS.Creators;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Module.Creators;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using Images = Prisarix.OPS.OpsImages.OpsImages;

namespace Prisarix.OPS.Module;

[Component]
public sealed class OpsDeviceCreator(IOpsMultiLetterProvider opsMultiLetterProvider,
        IObjectCreatorNotifier objectCreatorNotifier,
        IOpsAppSettingService opsAppSettingService,
        IWoFactory acadServicesWoFactory,
        IWoBankCollection bankCollectionService,
        IAcadNetFactory netFactory)
	: CwComponent, IOpsDeviceCreator
{
	private readonly IOpsMultiLetterProvider _opsMultiLetterProvider = Guard.ThrowIf.Argument.IsNull(opsMultiLetterProvider);
	private readonly IObjectCreatorNotifier _objectCreatorNotifier =
		Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier);
	private readonly IOpsAppSettingService _opsAppSettingService =
		Guard.ThrowIf.Argument.IsNull(opsAppSettingService);
	private readonly IWoFactory _acadServicesWoFactory =
		Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory);
	private readonly IWoBankCollection _bankCollectionService =
		Guard.ThrowIf.Argument.IsNull(bankCollectionService);
	private readonly IAcadNetFactory _netFactory =
		Guard.ThrowIf.Argument.IsNull(netFactory);
	/// <summary>
	/// Creators applied, in the order added, to every created object; filled only by Initialize.
	/// </summary>
	private readonly List<IDeviceCreator> _creatorList = [];

	public override void Initialize()
	{
		// Batch and single-object notifications both end in the per-object handler, so either
		// event path gets the same processing.
		_objectCreatorNotifier.ObjectsCreated += OnCreateDevice;
		_objectCreatorNotifier.DoObjectCreated += OnCreateDevice;
		_creatorList.Add(new OpsFirePointSensorCreator(_bankCollectionService));
		_creatorList.Add(new OpsAnnunciatorCreator());
		_creatorList.Add(new OpsExecutiveDeviceCreator());
		_creatorList.Add(new OpsBusEndDeviceCreator());
		_creatorList.Add(new OpsBoxCreator());
		_creatorList.Add(new OpsNotifierCreator(_opsAppSettingService));
		_creatorList.Add(new OpsControlAndOperationDeviceCreator());
		_creatorList.Add(new OpsDeviceDataCreator());
		_creatorList.Add(new RoomCreator(_bankCollectionService));
		_creatorList.Add(new OpsShortCircuitProtectionDeviceCreator());
		_creatorList.Add(new OpsSystemControlAccessDeviceCreator());
		_creatorList.Add(new OpsStarBoxSlotSocketHubCreator());
		CaeFiderImage.AppInImage = Images.AppInImage;
		CaeFiderImage.AppOutImage = Images.AppOutImage;
		ElSwitchSection.AppImage = Images.AppSwitchSectionImage;
		// Static assignment, so the dictionary holds whichever instance was initialized last.
		OpsTrainStructureDictionary.DeviceCreator = this;
	}

	private void OnCreateDevice(object sender, MultipleObjectsArgs args)
	{
		args.ArgObjects.ForEach(x => OnCreateDevice(x));
	}

	private void OnCreateDevice(object sender, ObjectArg createArg)
	{
		// A null argument, or an object that is not an IAcadObject, is ignored.
		if (createArg?.ArgObject is not IAcadObject createObject)
			return;
		OnCreateDevice(createObject);
	}

	private void OnCreateDevice(IAcadObject createObject)
	{
		// The code is written back onto the object before the creators run, so they already see
		// it.
		if (createObject is IMultiLetterCodeProvider multiLetterCodeProvider)
		{
			var multiLetterCode = _opsMultiLetterProvider.GetMultiLetterCode(multiLetterCodeProvider);
			multiLetterCodeProvider.MultiLetterCode = multiLetterCode;
		}

		// Sockets are created before the creators run, so the creators can find them as children.
		CreateSlotSockets(createObject);

		foreach (var deviceCreator in _creatorList)
		{
			deviceCreator.Create(createObject);
		}
		// Saved once, after the sockets and all creators have changed the object.
		createObject.Save();
	}

	private void CreateSlotSockets(IAcadObject createObject)
	{
		// Synchronized devices are bound to the database and flagged as converted instead; no
		// sockets are built here for them.
		if (createObject is ISynchronizedDevice synchronizedDevice)
		{
			synchronizedDevice.BindToDb(true);
			synchronizedDevice.IsSlotSocketsConverted = true;
			return;
		}
		DbContactTrainProvider dbDevice = null;

		if (createObject is IOpsDevice opsDevice)
		{
			dbDevice = opsDevice.Db;
		}
		// An object that is both a device and a panel uses the panel's provider, since it is
		// checked second.
		if (createObject is IScsPanel scsPanel)
		{
			dbDevice = scsPanel.ContactTrainProvider;
		}

		if (dbDevice != null)
			CreateOpsDeviceSlots(createObject, dbDevice.GetChildren<DbOpsTrainKitItem>());
	}

	/// <summary>
	/// Kit items are handled in list order. Example: Input, FpsContact, Input, Positive, Positive,
	/// Negative gives TrainName "1", the contact's DbName (labelled with number 2), "2", then "1",
	/// "2" for positive and "1" for negative.
	/// </summary>
	public List<IAcadObject> CreateOpsDeviceSlots(IAcadObject opsDevice, List<DbOpsTrainKitItem> slotSockets)
	{
		var socketList = new List<IAcadObject>();
		int train = 1;
		int powerTrainPlus = 1;
		int powerTrainMinus = 1;
		int powerTrainStart = 1;
		foreach (var trainIter in slotSockets)
		{
			// Items without a slot socket are skipped and use up no number.
			if (trainIter.DbSlotSocket == null)
				continue;

			switch (trainIter.DbSlotSocket.LinkType)
			{
				case OpsLinkTypeEnum.Input:
				case OpsLinkTypeEnum.FpsSensorCluster:
				case OpsLinkTypeEnum.FpsContact:
				case OpsLinkTypeEnum.ReservePowerSupplyOutput:
				{
					var opsSlotSocket = OpsModelFactory.CreateDo<IOpsSlotSocket>(opsDevice.Net, opsDevice.AcId.paperId);

					// If the factory returns nothing, the item is skipped and the counter is not
					// advanced.
					if (opsSlotSocket == null)
						continue;

					CreateLink(opsDevice, trainIter, opsSlotSocket, train);
					opsSlotSocket.SetSlotSocketParameters(trainIter.DbSlotSocket);
					socketList.Add(opsSlotSocket);

					// Only Input advances the counter; the other three kinds reuse its current
					// value for their label.
					if (trainIter.DbSlotSocket.LinkType == OpsLinkTypeEnum.Input)
						train++;

					break;
				}

				case OpsLinkTypeEnum.Electrical:
				{

					IOpsSlotSocket powerSocket = null;

					// Each polarity has its own counter; other ElLinkType values produce no
					// socket.
					switch (trainIter.DbSlotSocket.ElLinkType)
					{
						case ElLinkTypeEnum.Negative:
							powerSocket = CreatePowerSocket(opsDevice, trainIter, ref powerTrainMinus);
							break;
						case ElLinkTypeEnum.Positive:
							powerSocket = CreatePowerSocket(opsDevice, trainIter, ref powerTrainPlus);
							break;
						case ElLinkTypeEnum.DoubleTerminal:
							powerSocket = CreatePowerSocket(opsDevice, trainIter, ref powerTrainStart);
							break;
					}

					if (powerSocket != null)
					{
						powerSocket.SetSlotSocketParameters(trainIter.DbSlotSocket);
						socketList.Add(powerSocket);
					}


					break;
				}

				default:
					// Any other link type throws, which stops the remaining items and, through
					// OnCreateDevice, the creators and the save for that object.
					throw new ArgumentOutOfRangeException();
			}


		}
		return socketList;
	}

	/// <summary>
	/// Adds an input socket with no database link, named with the localized input-link name and
	/// saved before it is attached to the device.
	/// </summary>
	internal static void AddInputLink(IOpsDevice dev, bool isPermanent = false)
	{
		var opsSlotSocket = OpsModelFactory.CreateDo<IOpsSlotSocket>(dev.Net, dev.AcId.paperId);
		if (opsSlotSocket == null)
			return;
		opsSlotSocket.IsInput = true;
		opsSlotSocket.IsPermanent = isPermanent;
		opsSlotSocket.Name = WireCommonLocalizationDictionary.InputLinkName.GetLocalizedString();
		opsSlotSocket.SaveMe();
		dev.AddChild(opsSlotSocket);
	}

	/// <summary>
	/// The counter is advanced only when a socket was created, so numbers have no gaps.
	/// </summary>
	private static IOpsSlotSocket CreatePowerSocket(IAcadObject opsDevice, DbOpsTrainKitItem trainIter, ref int number)
	{
		if (trainIter.DbSlotSocket is not { LinkType: OpsLinkTypeEnum.Electrical })
			return null;

		var socket = OpsModelFactory.CreateDo<IOpsSlotSocket>(opsDevice.Net, opsDevice.AcId.paperId);
		if (socket != null)
		{
			CreateLink(opsDevice, trainIter, socket, number);
			number++;
		}

		return socket;
	}

	private static void CreateLink(IAcadObject opsDevice, DbOpsTrainKitItem trainIter, IOpsSlotSocket slotSocket, int i)
	{
		if (trainIter.DbSlotSocket == null)
			return;

		// Links the socket to its database record.
		slotSocket.DbId = trainIter.DbSlotSocket.DbId;

		// Numbered kinds use the counter as their train name; the other kinds take the database
		// name.
		if (trainIter.DbSlotSocket.LinkType == OpsLinkTypeEnum.Input ||
			trainIter.DbSlotSocket.LinkType == OpsLinkTypeEnum.Electrical)
		{
			slotSocket.TrainName = i.ToString();
		}
		else
		{
			slotSocket.TrainName = trainIter.DbSlotSocket.DbName;
		}

		// The label also comes from the kit item and the same number.
		slotSocket.Name = trainIter.GetDefaultSocketLabel(i);
		opsDevice.AddChild(slotSocket);
	}

	[ItemCanBeNull]
	public IOpsLinearFpsComplex CreateFpsComplex(GlobalId d1, GlobalId d2)
	{
		var net = _netFactory.NewNet();
		// d1 is tried first, then d2.
		var fps1 = net.OpenObject(d1) as IOpsLinearSensorSender ?? net.OpenObject(d2) as IOpsLinearSensorSender;
		if (fps1 == null)
			return null;
		IOpsLinearSensorReceiver fps2 = net.OpenObject(d1) as IOpsLinearSensorReceiver ?? net.OpenObject(d2) as IOpsLinearSensorReceiver;
		if (fps2 == null)
			return null;

		var ids = new List<ObjectId>();
		// Ids are added in the order d1, d2, whichever of them is the sender.
		var opsId = _acadServicesWoFactory.GetIdByHandle(d1.handle);
		if (opsId.IsNull)
			return null;
		ids.Add(opsId);
		opsId = _acadServicesWoFactory.GetIdByHandle(d2.handle);
		if (opsId.IsNull)
			return null;
		ids.Add(opsId);
		var complex = OpsModelFactory.CreateComplexElement<IOpsLinearFpsComplex>(net, ids, fps1.AreaPosition);

		if (complex != null)
		{
			complex.IsSingleGripMode = false;
		}

		return complex;
	}
}
