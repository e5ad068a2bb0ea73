/*
 * Factory methods that build SectionTraceViewParts for common cases: a straight two-point segment,
 * a vertical segment at a plan position, a virtual vertical axis for a thread, and a thread trace
 * that carries only heights and no path points. Every factory except CreateThreadTracePart
 * switches off vertical segment building.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    public static class SectionTraceViewPartCreator
    {        
        public static SectionTraceViewPart CreateThreadVerticalAxe(string threadId, Point3d pos, int cpInd)
        {       
            var vp = new SectionTraceViewPart(false)
            {
                ThreadId = threadId,
                CpIndex = cpInd,
                IsVirtual = true,
                IsBuildVertSegments = false,
                SectionItem = new CircleSectionItem(1, 0, 0),
            };
            
            // Only X and Y of pos are used, and the axis runs from z = -1 to z = 1, so a pos of
            // (5, 7, 30) gives the points (5, 7, -1) and (5, 7, 1).
            vp.CurvePoints.Add(new Point3d(pos.X, pos.Y, -1));
            vp.CurvePoints.Add(new Point3d(pos.X, pos.Y, 1));

            return vp;
        }               
        
        public static SectionTraceViewPart CreateVerticalTracePart(Point3d pos, double downHeight, double upHeight, SectionItem sectionItem, string layerName)
        {
            var vp = new SectionTraceViewPart(false)
            {
                SectionItem = sectionItem
            };

            // pos.Z is ignored; the first point takes downHeight as its Z and the second takes
            // upHeight, with no check that one lies below the other.
            vp.CurvePoints.Add(new Point3d(pos.X, pos.Y, downHeight));
            vp.CurvePoints.Add(new Point3d(pos.X, pos.Y, upHeight));
            vp.IsBuildVertSegments = false;

            // A null or empty layerName leaves LayerName as the base class set it.
            if (!string.IsNullOrEmpty(layerName))
            {
                vp.LayerName = layerName;
            }
                
            return vp;
        }
            

        public static SectionTraceViewPart CreatePart(Point3d fVertex, Point3d sVertex, SectionItem sectionItem, string layerName, bool rotate3DByUgo = true)
        {
            var vp = new SectionTraceViewPart(rotate3DByUgo)
            {
                SectionItem = sectionItem
            };

            vp.CurvePoints.Add(fVertex);
            vp.CurvePoints.Add(sVertex);
            vp.IsBuildVertSegments = false;

            if (!string.IsNullOrEmpty(layerName))
            {
                vp.LayerName = layerName;
            }

            return vp;
        }   


        public static SectionTraceViewPart CreateThreadTracePart(string threadId, double startHeight, double endHeight, SectionItem sectionItem, string layerName)
        {        
            // Uses the default constructor, so rotate3DByUgo is true; no curve points are added,
            // UseConnectorHeight is set to false, and StartHeight and EndHeight hold the given
            // values.
            var vp = new SectionTraceViewPart
            {
                ThreadId = threadId,
                StartHeight = startHeight, 
                EndHeight = endHeight,
                UseConnectorHeight = false,
                SectionItem = sectionItem
            };

            if (!string.IsNullOrEmpty(layerName))
            {
                vp.LayerName = layerName;
            }

            return vp;
        }        
    }
}
