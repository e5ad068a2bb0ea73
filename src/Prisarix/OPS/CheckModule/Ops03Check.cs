/*
 * Checks that a cable is chosen wherever bus wiring leaves a master bus device or a bus box.
 * Master slot sockets of connection type KS that have slaves, and box contact groups that have
 * slaves, must have a non-empty UsingCord. Each miss adds a localized error and counts as an error
 * object, and each hit counts as a success.
 */
using System.Linq;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.SCS;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Static;
using Prisarix.Platform.Localization;
using Localization = Prisarix.OPS.Localization;

namespace Prisarix.OPS.CheckModule;

internal sealed class Ops03Check: CaeBaseCheck
{
	#region Конструктор

	public Ops03Check(IAcadNet net)
		:
		base(net)
	{
		Text = WireCommonLocalizationDictionary.Ops03Check.GetLocalizedString();
		NameOfCheck = WireCommonLocalizationDictionary.Ops03CheckName.GetLocalizedString();
	}

	#endregion

	#region BaseCheck override

	/// <summary>
	/// Sockets and groups with no slaves, and device sockets of any type other than KS, are skipped
	/// and counted neither as errors nor as successes.
	/// </summary>
	protected override void Check()
	{
		foreach (var bd in AcadNet.Nodes.OfType<IBusDevice>().Where(x => x.IsMasterDevice))
		{
			foreach (var ss in bd.GetMasterSlotSockets())
			{
				if (ss.SlaveList.Count == 0 || ss.ConnectionType != Db.Enums.OpsSlotSocketConnectionType.KS)
					continue;

				// An empty cord reference means no cable is set. The error text names the socket
				// and its device, and the device, not the socket, is attached as the error object.
				if (ss.UsingCord.IsEmptyDbRef())
				{
					var err = new CaeCheckErrorObj(
						string.Format(Localization.OpsCoreLocalizationDictionary.УШлейфа__0__Устройства__1__НеУстановленКабель_.GetLocalizedString(), ss.TitleName, bd.TitleName)
						);
					err.AddErrorObj(bd);
					ErrorList.Add(err);

					++CountErrorObject;
				}
				else
					++CountSuccObject;
			}
		}

		foreach (var bb in AcadNet.GetNodes<IOpsBusBox>())
		{
			// Unlike device sockets, box contact groups are not filtered by connection type; only
			// the slave count decides whether a group is checked.
			foreach (var gc in OpsDeviceMethods.GetBoxContactGroup(bb))
			{
				if (gc.SlaveList.Count == 0)
					continue;

				if (gc.UsingCord.IsEmptyDbRef())
				{
					var err = new CaeCheckErrorObj(
						string.Format(Localization.OpsCoreLocalizationDictionary.УГруппыКонтактов__0__РаспределительнойКоробки__1__НеУстановленКабель_.GetLocalizedString(), gc.TitleName, bb.TitleName)
						);
					err.AddErrorObj(bb);
					ErrorList.Add(err);

					++CountErrorObject;
				}
				else
					++CountSuccObject;
			}
		}
	}
	#endregion
}
