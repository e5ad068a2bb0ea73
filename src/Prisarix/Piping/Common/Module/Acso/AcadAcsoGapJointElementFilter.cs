/*
 * Filters nodes for a net. A plain AcadNode is rejected if its main graph node is null, or if it
 * joins exactly two horizontal tubes and either one is a gap segment. Every other object passes.
 */
namespace Prisarix.Piping.Common.Module.Acso
{
    using Acad;
    using Acad.Net;
    using Prisarix.Piping.Common.BuildingModel;
    using Utils;

    [Component]
    public sealed class AcadAcsoGapJointElementFilter : IAcadAcsoNetFilter
    {
        public bool IsValid(IAcadObject cadObject)
        {
            if (!(cadObject is AcadNode jointNode))
                return true;

            // Only objects whose exact type is AcadNode get the joint check. Subclasses of
            // AcadNode pass without it.
            return cadObject.GetType() != typeof(AcadNode) || IsValidJointElement(jointNode);
        }

        private bool IsValidJointElement(AcadObject jointNode)
        {
            var jointGlobalId = new GlobalId();

            ((AcadNetNode)jointNode).Net.WoHlGraphIterator.GetMainObjectNode(ref jointGlobalId, jointNode.AcId);

            if (jointGlobalId.IsNull)
                return false;

            ((AcadNetNode)jointNode).Net.WoHlGraphIterator.GetNodeObjects(out var connIds, out _, jointGlobalId);

            Guard.ThrowIf.Variable.IsNull(connIds, "connIds");

            // Only two-connection joints are inspected. Joints with other connection counts, or
            // whose connections are not both horizontal tubes, pass.
            if (connIds.Length == 2)
            {
                if (((AcadNetNode)jointNode).Net.OpenObject(connIds[0]) is HorizontalTubeModelDwgView firstBranchView
                    && ((AcadNetNode)jointNode).Net.OpenObject(connIds[1]) is HorizontalTubeModelDwgView secondBranchView)
                {
                    if (firstBranchView.IsGapSegment || secondBranchView.IsGapSegment)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
