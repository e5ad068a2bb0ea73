/*
 * Fills the converter's value list with water system names. It resolves IWaterSystemService on
 * every call and returns its list, ignoring the passed object.
 */
using System.Collections.Generic;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Design
{
    public class SystemValuesProvider : ValueListConverter<object, string>
    {
        protected override List<string> GetValues(object objects)
        {
            var systemService = CwPlatform.ResolveNotNull<IWaterSystemService>();
            return systemService.GetWaterSystemNames();
        }
    }
}
