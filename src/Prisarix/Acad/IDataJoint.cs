using Prisarix.Acad.NetBuilder;
using Prisarix.Common.Nets;

namespace Prisarix.Acad;

/// <summary>
/// Placeholder for ICadVosUpdater. (data object or line end).
/// </summary>
public interface IDataJoint : IVerticalStructObject, IAcadData, IJointObject, IDijkstraJoint
{
    /// <summary>
    /// When NotUseInVosLinking is true, this joint is left out of vertical structure linking.
    /// </summary>
    IVerticalStructLinkup Linkup { get; set; }
    bool NotUseInVosLinking { get; set; }
    AcadJointType JointTraceType { get; set; }
}
