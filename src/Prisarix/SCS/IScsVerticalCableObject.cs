/*
 * Combines a cable supply object with a vertical wire trace segment, adding group segments for the
 * specification, rotation about an axis point, UGO rotation and a view refresh that runs
 * non-private unless told otherwise.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS;

public interface IScsVerticalCableObject: ICableSupplyObject, IScsVerticalWireTraceSegment
{
    [SpecField(Text = WireCommonLocalizationDictionary.GroupSegments)]
    List<ElGroupSegment> GroupSegments { get; }

    void Rotate(double angle, Point3d rotAxe);

    void SetUgoRotation(Point3d rotation);

    void UpdateView(bool privateUpdate = false);
}
