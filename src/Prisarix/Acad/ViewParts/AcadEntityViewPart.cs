/*
 * Places an existing CAD entity, identified by its ObjectId, at a center point with a given
 * height, and forwards these values to the wrapper's AddEntityView.
 */
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.ViewParts
{
    public class AcadEntityViewPart : ViewPart, ICenterProvider
    {
        public Point3d Center { get; private set; }

        private readonly double _height;
        private readonly ObjectId _entityId;
        
        public AcadEntityViewPart(Point3d center, double height, ObjectId entityId, bool rotate3DByUgo = true, 
                                  double xRot = 0, double yRot = 0, double zRot= 0) : base(rotate3DByUgo, xRot, yRot, zRot)
        {
            Center = center;
            _height = height;
            _entityId = entityId;
        }

        /// <summary>
        /// The part is empty when the entity id is null.
        /// </summary>
        public override bool IsEmpty => _entityId.IsNull;
                
        public override void SetViewPart(IWoCadView3DParts woWrap)
        {
            woWrap.AddEntityView(Center, _height, _entityId, ObjectHandle, LayerName);
        }

        public override void Move(double moveX, double moveY, double moveZ)
        {
            // Only the center moves; the height and the entity id are fixed at construction.
            Center += new Point3d(moveX, moveY, moveZ);    
        }        
    }
}
