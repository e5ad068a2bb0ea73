/*
 * Describes one swept trace, a section shape carried along a path of points, and hands it to a CAD
 * view wrapper. SetViewPart packs the scalar settings into a TraceViewInfo and registers the trace
 * on the part's layer. It then attaches the optional section item, the path points and any gaps.
 * Move shifts the path and the gaps together so they stay aligned, and Equals compares geometry
 * and settings, using a tolerance on the height values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    public sealed class SectionTraceViewPart : ViewPart, IEquatable<SectionTraceViewPart>
    {
        /// <summary>
        /// Starts at -1; SetViewPart copies it unchanged into TraceViewInfo and Equals compares it.
        /// </summary>
        public int CpIndex { get; set; } = -1;
        public bool IsBuildVertSegments { get; set; } = true;
        public bool UseConnectorHeight { get; set; } = true;

        public List<Point3d> CurvePoints { get; } = new List<Point3d>();
        
        /// <summary>
        /// SetViewPart sends each gap to the wrapper in list order, after the path curve.
        /// </summary>
        public List<SectionTraceGap> SegmentGaps = new List<SectionTraceGap>();

        public bool IsNeedExtend { get; set; } = true;

        public SectionTraceViewPart(bool rotate3DByUgo = true, double xRot = 0, double yRot = 0, double zRot = 0)
            : base(rotate3DByUgo, xRot, yRot, zRot)
        {
        }

        /// <summary>
        /// A trace is never reported empty, even when it has no curve points.
        /// </summary>
        public override bool IsEmpty => false;

        public string ThreadId { get; set; }        
        
        public bool IsLastPointConnected { get; set; }
        
        public double EndPointShift { get; set; }

        public double StartHeight { get; set; }

        public double EndHeight { get; set; }
        
        public bool IsVirtual { get; set; }
        
        public bool Is3DExtend { get; set; }

        public SectionItem SectionItem { get; set; }

        public override void SetViewPart(IWoCadView3DParts woWrap)
        {
            var trViewInfo = new TraceViewInfo
            {
                StartHeight = StartHeight,
                EndHeight = EndHeight,
                UseConnectorHeight = UseConnectorHeight,
                ThreadId = ThreadId,
                IsLastPointConnected = IsLastPointConnected,
                EndPointShift = EndPointShift,
                CpIndex = CpIndex,                    
                Rotate3DByUgo = Is3DRotateByUgo,
                AlphaRot = AlphaRot,
                BetaRot = BetaRot,
                GammaRot = GammaRot,
                IsBuildVertSegments = IsBuildVertSegments,
                IsVirtual = IsVirtual,
                HandleId = ObjectHandle,
                IsNeedExtend = IsNeedExtend,
                Is3DExtend = Is3DExtend
            };
            
            // The calls run in a fixed order: first the trace is added, then the section item
            // (skipped when SectionItem is null), then the path points as an array copy of
            // CurvePoints, and last one call per gap.
            woWrap.AddSectionTraceView(trViewInfo, LayerName);            
            SectionItem?.AddSectionItem(woWrap);
            woWrap.SetPathCurve(CurvePoints.ToArray());            
            foreach (var gap in SegmentGaps)
            {
                woWrap.SetSectionTraceGap(gap.StartPoint,gap.EndPoint,gap.StartGapSize,gap.EndGapSize);         
            }
        }

        public override void Move(double moveX, double moveY, double moveZ)
        {
            var offset = new Point3d(moveX, moveY, moveZ);
            
            for (var i = 0; i < CurvePoints.Count; i++)
            {
                // The + operator yields a new point, so each element is written back by index.
                CurvePoints[i] += offset;
            }

            for (var i = 0; i < SegmentGaps.Count; i++)
            {
                var gap = SegmentGaps[i];
                
                // Each gap is replaced by one whose two points are shifted by the same offset and
                // whose sizes are kept.
                SegmentGaps[i] = new SectionTraceGap(gap.StartPoint + offset, gap.EndPoint + offset, 
                                                     gap.StartGapSize, gap.EndGapSize);            
            }            
        }

        public bool Equals(SectionTraceViewPart other)
        {
            if (other == null)
            {
                return false;
            }

            // The heights and EndPointShift use EqualsWithEpsilon, while CurvePoints must match in
            // count and order under Point3d's own equality. ThreadId, IsLastPointConnected,
            // IsNeedExtend and SegmentGaps are not compared.
            return base.Equals(other) && StartHeight.EqualsWithEpsilon(other.StartHeight) &&
                  EndHeight.EqualsWithEpsilon(other.EndHeight) &&
                  IsVirtual == other.IsVirtual && 
                  Is3DExtend ==other.Is3DExtend && 
                  EndPointShift.EqualsWithEpsilon(other.EndPointShift) &&
                  UseConnectorHeight == other.UseConnectorHeight &&
                  IsBuildVertSegments == other.IsBuildVertSegments &&
                  CpIndex == other.CpIndex && 
                  SectionItemsEquals(other.SectionItem) &&
                  CurvePoints.SequenceEqual(other.CurvePoints);
        }

        /// <summary>
        /// Two null section items are equal and a null one never equals a non-null one; otherwise
        /// SectionItem.Equals decides.
        /// </summary>
        private bool SectionItemsEquals(SectionItem otherSectionItem)
        {
            if (SectionItem == null)
            {
                return otherSectionItem == null;
            }
            
            return otherSectionItem != null && SectionItem.Equals(otherSectionItem);
        }
    }
}
