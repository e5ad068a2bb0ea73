/*
 * Draws a set of shell entities at a center point with the part's rotation and layer. Without a
 * GraphicsNameId the entities go straight to the wrapper. With one, they are stored in a named
 * graphic block that is created on first use and found by name on later calls, and the view then
 * refers to that block.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.ViewParts
{
    public sealed class GraphicsViewPart : ViewPart, IEquatable<GraphicsViewPart>, ICenterProvider
    {        
        public IReadOnlyList<IShellEntity> GraphicsEntities = new List<IShellEntity>();

        public GraphicsViewPart(bool rotate3DByUgo, double alphaRot = 0, double betaRot = 0, double gammaRot = 0) : base(rotate3DByUgo, alphaRot, betaRot, gammaRot)
        {
        }
        
        public GraphicsViewPart(bool rotate3DByUgo, string layerName, double alphaRot = 0, double betaRot = 0, double gammaRot = 0) : base(rotate3DByUgo, layerName, alphaRot, betaRot, gammaRot)
        {
        }

        /// <summary>
        /// SetViewPart follows the same rule and adds nothing when the list is empty.
        /// </summary>
        public override bool IsEmpty => GraphicsEntities.IsEmpty();
               
        public override void SetViewPart(IWoCadView3DParts woWrap)
        {
            if (GraphicsEntities.Count == 0)
            {
                return;
            }

            if (string.IsNullOrEmpty(GraphicsNameId))
            {
                woWrap.AddGraphicView(Center, GraphicsEntities, ObjectHandle, Is3DRotateByUgo, AlphaRot, BetaRot, GammaRot, LayerName);
                return;
            }

            var blockId = CreateGraphicsRecord(woWrap);
            woWrap.AddGraphicView(Center, blockId, ObjectHandle, Is3DRotateByUgo, AlphaRot, BetaRot, GammaRot, LayerName);
        }

        private ObjectId CreateGraphicsRecord(IWoCadView3DParts woWrap)
        {
            var blockId = woWrap.GetGraphicBlock(GraphicsNameId);
            if (blockId.IsNull)
            {
                blockId = woWrap.CreateGraphicBlock(GraphicsNameId);
            }

            // The block is filled from this part's entities only when the wrapper reports it as
            // not yet updated, so a block that is already updated keeps its existing content.
            if (!woWrap.IsGraphicBlockUpdated(blockId))
            {
                woWrap.UpdateGraphicBlock(blockId, GraphicsEntities);                
            }            

            return blockId;
        }

        public string GraphicsNameId { get; set; }

        public override void Move(double moveX, double moveY, double moveZ)
        {
            Center += new Point3d(moveX, moveY, moveZ);
        }

        public Point3d Center { get; set; }

        /// <summary>
        /// Equality covers the base fields, the center and GraphicsNameId; the entity list is not
        /// compared.
        /// </summary>
        public bool Equals(GraphicsViewPart other)
        {
            if (other == null)
            {
                return false;
            }

            if (base.Equals(other))
            {
                if (Center.Equals(other.Center))
                {
                    return GraphicsNameId == other.GraphicsNameId;
                }
            }

            return false;
        }
    }
}
