/*
 * Applies a replacement database record to a placed device. When the record is a contact train
 * provider, the device structure is reloaded from it, the device takes the record's DbId, and its
 * slot sockets are renumbered before saving. The base class's structure dictionary carries state
 * between these steps, so they must run in this order.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Data;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.OpsModule;

public sealed class OpsReplaceChanger : OpsReplaceChangerBase
{
	public OpsReplaceChanger(IAcadObject obj)
		: base(obj)
	{
	}

	public override void Change(object dbObj)
	{
		// Records of any other type leave the device unchanged.
		DbContactTrainProvider? dbContactTrainProvider = dbObj as DbContactTrainProvider;
		if (dbContactTrainProvider == null) return;

		UpdateControlDeviceStructure(dbContactTrainProvider);
	}

	private void UpdateControlDeviceStructure(DbContactTrainProvider dbCd)
	{
		_structureDictionary.DbInstance = dbCd;
		_structureDictionary.InitDbObject();

		IDbIdProvider? instance = _structureDictionary.Instance as IDbIdProvider;

		if (instance != null) instance.DbId = dbCd.DbId;

		_structureDictionary.UpdateDevice();

		// Renumbering follows the structure update so it names the sockets the update leaves.
		RenumberSocket(_structureDictionary.Instance);

		_structureDictionary.Instance.Save();
	}

	private void RenumberSocket(IAcadObject device)
	{
		// Each counter numbers one kind of socket separately from 1; for example, two main trains
		// and one power socket become №1, №2 and №1.
		int jumperCount = 1;
		int linkCount = 1;
		int transformerSubstationCount = 1;
		int internalTrainCount = 1;
		int plugCount = 1;

		foreach (IOpsSlotSocket socket in device.GetChildren<IOpsSlotSocket>())
		{
			switch (socket.LinkType)
			{
				case OpsLinkTypeEnum.MainTrain:
					NumberCurrenSocket(socket,
						WireCommonLocalizationDictionary.Train.GetLocalizedString(),
						ref internalTrainCount);
					break;

				case OpsLinkTypeEnum.Link:
				case OpsLinkTypeEnum.PairedMainDevice:
				{
					// Link and paired sockets are named from DbName only and use no counter.
					socket.Name = string.Format(ObjectLibOpsLocalizationDictionary.LinkNumberNameSocket.GetLocalizedString(),
						socket.DbName);
					break;
				}

				case OpsLinkTypeEnum.Power:
					NumberCurrenSocket(socket,
						WireCommonLocalizationDictionary.PowerTrain.GetLocalizedString(),
						ref plugCount);
					break;

				case OpsLinkTypeEnum.ElLink:
				{
					switch (socket.ElLinkType)
					{
						case ElLinkTypeEnum.Jumper:
							NumberCurrenSocket(socket,
								WireCommonLocalizationDictionary.JumperTrain.GetLocalizedString(),
								ref jumperCount);
							break;

						case ElLinkTypeEnum.TransformerSubstation:
							NumberCurrenSocket(socket, ObjectLibOpsLocalizationDictionary.TsTrainName.GetLocalizedString(),
								ref transformerSubstationCount);
							break;

						case ElLinkTypeEnum.Link:
							NumberCurrenSocket(socket,
								WireCommonLocalizationDictionary.TrainNumber,
								ref linkCount);
							break;
					}

					// ElLink types other than these three leave the socket unchanged.
					break;
				}
				// Any other link type throws, leaving sockets before it renamed and the device
				// unsaved.
				default: throw new ArgumentOutOfRangeException();
			}
		}
	}

	private void NumberCurrenSocket(IOpsSlotSocket socket, object prefix, ref int number)
	{
		// Permanent sockets keep their name and number and do not use up a number.
		if (socket.IsPermanent) return;

		socket.TrainName = number.ToString();
		// The name joins the localized prefix, the number and DbName.
		socket.Name = $"{LocalizationManager.Localize(prefix)} №{number}: {socket.DbName}";
		number++;
	}
}
