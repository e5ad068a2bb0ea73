using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using System.Windows.Controls;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.Limitation
{
}
