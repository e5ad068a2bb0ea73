/*
 * Base for trace break nodes in a CAD net, which also act as specification objects that always
 * count in reports. Every name assigned to a break is passed to a shared names cache. The segment
 * and central joint are found among the node's children, and reading either property creates,
 * attaches and saves one when none exists. Recalculating the view sets the node's height from its
 * position on the trace.
 */
namespace Prisarix.CAE.TraceBreak
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Prisarix.Acad;
    using Prisarix.Data;
    using Prisarix.Graphic;
    using Prisarix.CAE.Module;
    using System.ComponentModel;
    using Prisarix.Reflection;
    using Prisarix.Utils.Geometry;
    using Prisarix.CAE.Desing;
    using Prisarix.Studio.Tree;
    using Prisarix.Utils.Point3d;
    using Prisarix.Kit.Reflection;
    using Prisarix.CAE.Model.Markers;
    using Prisarix.CAE.Model.BoM;
    using Prisarix.CAE.Localization;
    using Prisarix.Acad.TraceBreaks;
    using Prisarix.Studio.DocCore;

    public abstract class TraceBreak : AcadNode, IDbSpecificationObject, ITraceBreak
    {
        /// <summary>
        /// Shared cache that receives every name given to a trace break.
        /// </summary>
        private readonly ITraceBreaksNamesCache _traceBreaksNamesCache;

        protected TraceBreak(IAcadNet net, ITraceBreaksNamesCache namesCache)
            : base(net)
        {
            // The net is checked only after the base constructor has already received it.
            Guard.ThrowIf.Argument.IsNull(namesCache, nameof(namesCache));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            _traceBreaksNamesCache = namesCache;
        }

        public const int Version = 3;

        /// <summary>
        /// Quantity reported to the specification; it starts at 1.
        /// </summary>
        public double SpecCount { get; set; } = 1;

        string _name = string.Empty;

        #region IDbSpecification Members
        [PropertyOrder(101), UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Основные)]
        [Studio.DocCore.NoteField(Text = PlatformLocalizationDictionary.Имя)]
        [TypeConverter(typeof(TraceBreaksNamesConverter))]
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                // Every assignment goes to the cache, including repeated names and the empty
                // string.
                _traceBreaksNamesCache.Add(value);
            }
        }


        public int DbId { get; set; }

        /// <summary>
        /// Always reports true; values assigned to it are ignored.
        /// </summary>
        public bool IsSpec
        {
            get { return true; }
            set { }
        }

        #endregion

        [UgoProperty]
        public double Length { get; set; }

        public ITraceSegment Segment
        {
            get
            {
                // The first child that is a trace segment is used, even if there are several.
                if (ContentList.FirstOrDefault(child => child is ITraceSegment) is ITraceSegment segment)
                {
                    return segment;
                }

                // Reading this getter can change the node: with no segment child, a new one is
                // created and saved.
                return CreateNewSegment();
            }
        }

        public IJointObject CentralJoint
        {
            get
            {
                // The central joint is the first IDataJoint child.
                if (ContentList.FirstOrDefault(child => child is IDataJoint) is IDataJoint centralJoint)
                {
                    return centralJoint;
                }

                return CreateNewJoint();
            }
        }

        private IJointObject CreateNewJoint()
        {
            // Created on the paper id and attached before Save, so later reads find this joint
            // instead of creating another.
            var newJoint = Net.ObjectFactory.CreateDo<Joint>(AcId.paperId);
            AddChild(newJoint);
            Save();
            return newJoint;
        }

        private ITraceSegment CreateNewSegment()
        {
            var newSegment = Net.ObjectFactory.CreateDo<TraceSegment>(AcId.paperId);
            AddChild(newSegment);
            Save();
            return newSegment;
        }

        /// <summary>
        /// Trace breaks have no child report rows; the filters argument is ignored.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        protected override void OnRecalcView()
        {
            // Only the Z of the trace position is used, to set the node's center height.
            Point3d pos = AcadTrace.GetPositionOnTrace(this);
            SetCenter3DHeight(pos.Z);
        }
    }
}
