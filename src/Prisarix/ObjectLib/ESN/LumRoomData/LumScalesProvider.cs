/*
 * Supplies the value list with the doubles parsed from the EnvLumScale.LumScaleString setting.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    public class LumScalesProvider : ValueListConverterNonExclusive<object, double>
    {
        #region ValueListConverterNonExclusive

        /// <summary>
        /// The argument is ignored, and the string is parsed again on each call.
        /// </summary>
        protected override List<double> GetValues(object objects) => StringToDoubleParser.ConvertStringToDoubleList(EnvLumScale.LumScaleString);

        #endregion
    }
}
