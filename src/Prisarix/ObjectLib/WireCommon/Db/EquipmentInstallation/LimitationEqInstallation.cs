using Prisarix.Data;
using Prisarix.Reflection;
using System.Windows.Controls;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;

namespace Prisarix.ObjectLib.WireCommon.Db.EquipmentInstallation
{
}
