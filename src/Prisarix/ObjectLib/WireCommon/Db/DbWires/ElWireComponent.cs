using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.AutoValueSetter;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Drawing;


namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
}
