using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Common.Guard;
using Prisarix.OPS.Db;
using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.OPS.Module;

/// <summary>
/// Holds only the bank collection and net factory.
/// </summary>
[Component]
public sealed class OpsOldBoxRemoverService(IWoBankCollection bankCollectionService,
		IAcadNetFactory netFactory)
: IOpsOldBoxRemoverService
{
	private readonly IWoBankCollection _bankCollectionService =
		Guard.ThrowIf.Argument.IsNull(bankCollectionService);
	private readonly IAcadNetFactory _netFactory =
		Guard.ThrowIf.Argument.IsNull(netFactory);

	/// <summary>
	/// UGO types of the parts a box is built of: contact groups, links, train serve items and their
	/// containers, and contacts. They live only as children of a box.
	/// </summary>
	private static readonly int[] BoxPartTypes =
	{
		(int)OpsDevices.BoxContactGroup,
		(int)OpsDevices.TrainServeContainer,
		(int)OpsDevices.BoxTrainServeItem,
		(int)OpsDevices.BoxLink,
		(int)OpsDevices.BoxContact,
	};

	/// <summary>
	/// Deletes the box parts left over in the drawing without the box they belonged to (the box was
	/// erased or replaced); parts that still hang under a box are kept.
	/// </summary>
	public void RemoveOldBoxes()
	{
		_bankCollectionService.LoadBank();
		var net = _netFactory.NewNet();
		foreach (var partType in BoxPartTypes)
		{
			if (_bankCollectionService.GetBankColl(out var ids, partType) != ErrCode.Success || ids == null)
				continue;

			foreach (var id in ids)
			{
				var part = net.OpenObject(id);
				if (part != null && part.ParentObject == null)
					part.Delete();
			}
		}
	}
}
