using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection.Reference;
using Prisarix.Studio.TreeView;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
}
