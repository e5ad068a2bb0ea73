using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Common.Guard;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.DbOpsBoxes;
using Prisarix.Utils;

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
}
