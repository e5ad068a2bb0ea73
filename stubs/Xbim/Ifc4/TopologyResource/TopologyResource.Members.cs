// Stand-in for Xbim, written from the callers: a face bound runs in the sense of its loop unless set otherwise.
namespace Xbim.Ifc4.TopologyResource
{
    public partial class IfcFaceBound
    {
        protected internal override void OnCreated()
        {
            SetValueRaw(nameof(Orientation), true);
        }
    }
}
