/*
 * Builds simplified 3D views and section traces by forwarding geometry to the wrapped
 * IWoView3DPartsSimplified. Before forwarding, each method converts its model-space points and
 * lengths for the paper id it gets from the workspace wrapper at call time. Points go through
 * GetPointScaledFromModel and lengths through GetSizeScaledFromModel. Rotation angles, handles,
 * flags, object ids and layer names pass through unchanged. Graphic entities are not converted
 * point by point; they are wrapped as ShellEntityDto objects that carry a single scale factor.
 * Block lookup, creation, update checks and ClearViews are plain forwards with no scaling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Common.Guard;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl
{            
    [UsedImplicitly]
    public sealed class WoCadView3dParts : IWoCadView3DParts
    {
        private readonly IWsWoWrapper _wsWoWrapper;
        private readonly ICadScaleService _cadScaleService;
        private readonly IWoView3DPartsSimplified _woView3DPartsSimplified;
        /// <summary>
        /// Null dependencies are rejected by the guard, so every method can use the three fields
        /// without checks.
        /// </summary>
        public WoCadView3dParts(IWsWoWrapper woWsWoWrapper, ICadScaleService cadScaleService, IWoView3DPartsSimplified woView3DPartsSimplified)
        {
            Guard.ThrowIf.Argument.IsNull(woWsWoWrapper, nameof(woWsWoWrapper));
            Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
            Guard.ThrowIf.Argument.IsNull(woView3DPartsSimplified, nameof(woView3DPartsSimplified));
            
            _wsWoWrapper = woWsWoWrapper;
            _cadScaleService = cadScaleService;
            _woView3DPartsSimplified = woView3DPartsSimplified;
        }
        public void ClearViews()
        {
            _woView3DPartsSimplified.ClearViews();
        }

        /// <summary>
        /// The block methods deal only with names and ObjectIds, so they need no paper id.
        /// </summary>
        public ObjectId GetGraphicBlock(string GraphicsNameId)
        {
            return _woView3DPartsSimplified.GetGraphicBlock(GraphicsNameId);
        }

        public ObjectId CreateGraphicBlock(string GraphicsNameId)
        {
            return _woView3DPartsSimplified.CreateGraphicBlock(GraphicsNameId);
        }

        public bool IsGraphicBlockUpdated(ObjectId viewId)
        {
            return _woView3DPartsSimplified.IsGraphicBlockUpdated(viewId);
        }

        /// <summary>
        /// Entities are not scaled one by one here. The factor for one model unit is computed once
        /// with GetSizeScaledFromModel(paperId, 1) and given to every ShellEntityDto: if the
        /// service maps a length of 1 to 0.5, each DTO receives 0.5. The entities are collected
        /// into an array before the call, and a null list makes Select throw ArgumentNullException.
        /// </summary>
        public void UpdateGraphicBlock(ObjectId viewId, IReadOnlyList<IShellEntity> grEntities)
        {            
            var paperId = _wsWoWrapper.GetPaperId();
            double scale = _cadScaleService.GetSizeScaledFromModel(paperId, 1);
            var grEntitiesDto = grEntities.Select(e => new ShellEntityDto(e, scale)).ToArray();

            _woView3DPartsSimplified.UpdateGraphicBlock(viewId, grEntitiesDto);
        }

        /// <summary>
        /// Uses the same per-entity scale factor as UpdateGraphicBlock and also converts the center
        /// as a point. The three rotation values are sent unscaled.
        /// </summary>
        public void AddGraphicView(Point3d center, IReadOnlyList<IShellEntity> grEntities, HandleId handle,
            bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName)                
        {
            var paperId = _wsWoWrapper.GetPaperId();
            double scale = _cadScaleService.GetSizeScaledFromModel(paperId, 1);
            var grEntitiesDto = grEntities.Select(e => new ShellEntityDto(e, scale)).ToArray();            
            var centerScaled = _cadScaleService.GetPointScaledFromModel(paperId, center);
            _woView3DPartsSimplified.AddGraphicView(centerScaled, grEntitiesDto, handle,
                rotate3DByUgo, xRot, yRot, zRot, layerName);
        }

        /// <summary>
        /// This overload places an existing block by ObjectId, so only the center is converted and
        /// no entity DTOs are built.
        /// </summary>
        public void AddGraphicView(Point3d center, ObjectId GraphicNameId, HandleId handle, bool rotate3DByUgo, 
            double xRot, double yRot, double zRot, string layerName)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var centerScaled = _cadScaleService.GetPointScaledFromModel(paperId, center);
            _woView3DPartsSimplified.AddGraphicView(centerScaled, GraphicNameId, handle,
                rotate3DByUgo, xRot, yRot, zRot, layerName);
        }

        /// <summary>
        /// The center and all three dimensions are converted separately with the same paper id. For
        /// example, if the service halves sizes, a 200 x 100 x 50 box is sent as 100 x 50 x 25,
        /// while its rotations stay as given.
        /// </summary>
        public void AddBoxView(Point3d center, double x, double y, double z, HandleId handle,
            bool rotate3DByUgo, double xRot, double yRot, double zRot, String layerName)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var centerScaled = _cadScaleService.GetPointScaledFromModel(paperId, center);
            double xScaled = _cadScaleService.GetSizeScaledFromModel(paperId, x);
            double yScaled = _cadScaleService.GetSizeScaledFromModel(paperId, y);
            double zScaled = _cadScaleService.GetSizeScaledFromModel(paperId, z);

            _woView3DPartsSimplified.AddBoxView(centerScaled, xScaled, yScaled, zScaled, handle, rotate3DByUgo, xRot, yRot, zRot, layerName);
        }

        /// <summary>
        /// Both radii and the height are lengths, and each is scaled; the rotation angles are not.
        /// </summary>
        public void AddConeView(Point3d center, double radius1, double radius2, double height,
            HandleId handle, bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var centerScaled = _cadScaleService.GetPointScaledFromModel(paperId, center);
            double radius1Scaled = _cadScaleService.GetSizeScaledFromModel(paperId, radius1);
            double radius2Scaled = _cadScaleService.GetSizeScaledFromModel(paperId, radius2);
            double heightScaled = _cadScaleService.GetSizeScaledFromModel(paperId, height);
            _woView3DPartsSimplified.AddConeView(centerScaled, radius1Scaled, radius2Scaled, heightScaled, handle,
                rotate3DByUgo, xRot, yRot, zRot, layerName);
        }

        /// <summary>
        /// A sphere takes no rotation arguments, so only its center and radius are converted.
        /// </summary>
        public void AddSphereView(Point3d center, double radius, HandleId handle, string layerName)                
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var centerScaled = _cadScaleService.GetPointScaledFromModel(paperId, center);
            double radiusScaled = _cadScaleService.GetSizeScaledFromModel(paperId, radius);
            _woView3DPartsSimplified.AddSphereView(centerScaled, radiusScaled, handle, layerName);
        }

        /// <summary>
        /// The height is scaled, while the ObjectId and handle pass through untouched.
        /// </summary>
        public void AddEntityView(Point3d center, double height, ObjectId id, HandleId handle, String layerName)                
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var centerScaled = _cadScaleService.GetPointScaledFromModel(paperId, center);            
            double heightScaled = _cadScaleService.GetSizeScaledFromModel(paperId, height);
            _woView3DPartsSimplified.AddEntityView(centerScaled, heightScaled, id, handle, layerName);
        }

        /// <summary>
        /// The line is defined by two endpoints, and each is converted as a point alongside the
        /// center.
        /// </summary>
        public void AddLineView(Point3d pnt1, Point3d pnt2, Point3d center, HandleId handle, bool rotate3DByUgo,
            double xRot, double yRot, double zRot, string layerName)                
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var centerScaled = _cadScaleService.GetPointScaledFromModel(paperId, center);
            var pnt1Scaled = _cadScaleService.GetPointScaledFromModel(paperId, pnt1);
            var pnt2Scaled = _cadScaleService.GetPointScaledFromModel(paperId, pnt2);
            _woView3DPartsSimplified.AddLineView(centerScaled, pnt1Scaled, pnt2Scaled, handle, rotate3DByUgo, xRot, yRot, zRot, layerName);
        }

        /// <summary>
        /// Builds a new, scaled TraceViewInfo and leaves the caller's object untouched.
        /// StartHeight, EndHeight and EndPointShift are converted as lengths, and every other
        /// listed field is copied. LayerId is set to default(ObjectId), while the layer is passed
        /// separately as layerName. Any TraceViewInfo field not named in this initializer keeps its
        /// default in the copy, so a new field on that type must be added here as well.
        /// </summary>
        public void AddSectionTraceView(TraceViewInfo sectionTraceViewInfo, string layerName)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var sectionTraceViewInfoScaled = new TraceViewInfo
            {
                StartHeight = _cadScaleService.GetSizeScaledFromModel(paperId, sectionTraceViewInfo.StartHeight),
                EndHeight = _cadScaleService.GetSizeScaledFromModel(paperId, sectionTraceViewInfo.EndHeight),
                UseConnectorHeight = sectionTraceViewInfo.UseConnectorHeight,
                ThreadId = sectionTraceViewInfo.ThreadId,
                IsLastPointConnected = sectionTraceViewInfo.IsLastPointConnected,
                EndPointShift = _cadScaleService.GetSizeScaledFromModel(paperId, sectionTraceViewInfo.EndPointShift),
                CpIndex = sectionTraceViewInfo.CpIndex,
                Rotate3DByUgo = sectionTraceViewInfo.Rotate3DByUgo,
                AlphaRot = sectionTraceViewInfo.AlphaRot,
                BetaRot = sectionTraceViewInfo.BetaRot,
                GammaRot = sectionTraceViewInfo.GammaRot,
                IsBuildVertSegments = sectionTraceViewInfo.IsBuildVertSegments,
                LayerId = default(ObjectId),
                IsVirtual = sectionTraceViewInfo.IsVirtual,
                HandleId = sectionTraceViewInfo.HandleId,
                IsNeedExtend = sectionTraceViewInfo.IsNeedExtend,
                Is3DExtend = sectionTraceViewInfo.Is3DExtend
            };
            _woView3DPartsSimplified.AddSectionTraceView(sectionTraceViewInfoScaled, layerName);
        }

        /// <summary>
        /// The box sizes and offsets are all lengths, so each of the four goes through
        /// GetSizeScaledFromModel.
        /// </summary>
        public void AddBoxSectionItem(double x, double y, double shiftX, double shiftY)                               
        {
            var paperId = _wsWoWrapper.GetPaperId();            
            double xScaled = _cadScaleService.GetSizeScaledFromModel(paperId, x);
            double yScaled = _cadScaleService.GetSizeScaledFromModel(paperId, y);
            double shiftXScaled = _cadScaleService.GetSizeScaledFromModel(paperId, shiftX);
            double shiftYScaled = _cadScaleService.GetSizeScaledFromModel(paperId, shiftY);

            _woView3DPartsSimplified.AddBoxSectionItem(xScaled, yScaled, shiftXScaled, shiftYScaled);
        }
        /// <summary>
        /// Profile points are converted one by one, in their original order, and the two offsets
        /// are scaled as lengths. A null array makes Select throw ArgumentNullException; an empty
        /// one is forwarded as an empty array.
        /// </summary>
        public void AddPolyLineSectionItem(Point3d[] points, double shiftX, double shiftY)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            Point3d[] pointsScaled = points.Select(p => _cadScaleService.GetPointScaledFromModel(paperId, p)).ToArray();                        
            double shiftXScaled = _cadScaleService.GetSizeScaledFromModel(paperId, shiftX);
            double shiftYScaled = _cadScaleService.GetSizeScaledFromModel(paperId, shiftY);

            _woView3DPartsSimplified.AddPolyLineSectionItem(pointsScaled, shiftXScaled, shiftYScaled);
        }

        public void AddCircleSectionItem(double radius, double shiftX, double shiftY)                               
        {
            var paperId = _wsWoWrapper.GetPaperId();
            double radiusScaled = _cadScaleService.GetSizeScaledFromModel(paperId, radius);
            double shiftXScaled = _cadScaleService.GetSizeScaledFromModel(paperId, shiftX);
            double shiftYScaled = _cadScaleService.GetSizeScaledFromModel(paperId, shiftY);

            _woView3DPartsSimplified.AddCircleSectionItem(radiusScaled, shiftXScaled, shiftYScaled);
        }

        /// <summary>
        /// The path is converted point by point into a new array with the order preserved, so the
        /// caller's array is not modified.
        /// </summary>
        public void SetPathCurve(Point3d[] points)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            Point3d[] pointsScaled = points.Select(p => _cadScaleService.GetPointScaledFromModel(paperId, p)).ToArray();
            _woView3DPartsSimplified.SetPathCurve(pointsScaled);
        }

        /// <summary>
        /// Gap endpoints are converted as points and gap sizes as lengths, all against one paper id
        /// fetched once per call.
        /// </summary>
        public void SetSectionTraceGap(Point3d startPoint, Point3d endPoint, double startGapSize, double endGapSize)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            Point3d startPointScaled = _cadScaleService.GetPointScaledFromModel(paperId, startPoint);
            Point3d endPointScaled = _cadScaleService.GetPointScaledFromModel(paperId, endPoint);
            double startGapSizeScaled = _cadScaleService.GetSizeScaledFromModel(paperId, startGapSize);
            double endGapSizeScaled = _cadScaleService.GetSizeScaledFromModel(paperId, endGapSize);

            _woView3DPartsSimplified.SetSectionTraceGap(startPointScaled, endPointScaled, startGapSizeScaled, endGapSizeScaled);
        }
    }
}
