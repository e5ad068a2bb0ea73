/*
 * Extends IScsWireTraceSegment with a single GroomingUpdated event of the plain EventHandler type,
 * so handlers receive only the sender and EventArgs. IVerticalSegmentChoiceDialog takes this type
 * as the object whose segments it chooses from.
 */
namespace Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment {
    using System;
    using Prisarix.Acad;
    using Prisarix.SCS;
    using Prisarix.ObjectLib.WireCommon.Db;
    using Prisarix.ObjectLib.WireCommon.Traces.Trace;
    using System.Windows.Forms;
    using Prisarix.Platform;
    using Prisarix.Kit.Localization;
    using Prisarix.Kit.Reflection;
    using Prisarix.CAE;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;
    using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;

    public interface IScsVerticalWireTraceSegment : IScsWireTraceSegment {
        event EventHandler GroomingUpdated;
    }
}
