/*
 * Shows a control cable in the group tree as text built from its control port's full cable length,
 * its marking and its wire.
 */
using System;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Extensions;
using Prisarix.Studio;
using Prisarix.Et;
using Math = System.Math;

namespace Prisarix.CAE
{
    public sealed class ElGroupControlCable: EtConnNetItem
    {
        public override string Text
        {
            get
            {
                if (ItemObject is not ElControlPort port)
                {
                    return string.Empty;
                }

                var wire = port.Wire;
                // Text is empty when the item is not a control port, and a blank marking selects
                // the format that has no marking argument.
                return string.IsNullOrEmpty(port.Marking)
                           ? string.Format(CwWireCommon.WCLong.GetLocalizedString(), port.FullCableLengthPrp, wire)
                           : string.Format(CwWireCommon.WCWithMarkLong.GetLocalizedString(), port.FullCableLengthPrp, port.Marking,wire);
            }
        }
    }
}
