using System.Windows.Media;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Data.Database_kits;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Drawing;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;

namespace Prisarix.ObjectLib.WireCommon.Db.EquipmentInstallation
{
}
