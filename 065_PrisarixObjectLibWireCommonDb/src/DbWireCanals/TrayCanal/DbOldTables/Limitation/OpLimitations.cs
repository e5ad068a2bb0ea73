using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Reflection.Limitation;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.TreeView;
using System.Windows.Controls;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.Limitation
{
}
