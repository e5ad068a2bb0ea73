// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewType { Undefined, FloorPlan, CeilingPlan, Elevation, ThreeD, Schedule, DrawingSheet, Report, DraftingView, Legend, EngineeringPlan, AreaPlan, Section, Detail, CostReport, LoadsReport, PresureLossReport, ColumnSchedule, PanelSchedule, Walkthrough, Rendering, SystemsAnalysisReport, Internal }

    public enum ViewFamily { Invalid, ThreeDimensional, Walkthrough, ImageView, CostReport, Drafting, Legend, LoadsReport, PressureLossReport, PanelSchedule, GraphicalColumnSchedule, StructuralPlan, Elevation, Section, Detail, FloorPlan, CeilingPlan, AreaPlan, Schedule, SystemsAnalysisReport, Sheet }

    public enum ViewDuplicateOption { Duplicate, AsDependent, WithDetailing }

    /// <summary>A view of the model.</summary>
    public class View : Element
    {
        private int _scale = 100;
        private ElementId _analysisDisplayStyleId = ElementId.InvalidElementId;
        private SketchPlane _sketchPlane;

        protected internal View(ViewType viewType)
        {
            ViewType = viewType;
            Category = Category.Of(BuiltInCategory.OST_Views);
        }

        public ViewType ViewType { get; }
        /// <summary>
        /// This is always false here, so no view is ever a template; in Revit it is true for view
        /// templates.
        /// </summary>
        public bool IsTemplate => false;
        public string Title => Name;
        public Level GenLevel { get; internal set; }

        public int Scale
        {
            get => _scale;
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(nameof(value));
                var old = _scale;
                RecordChange(() => _scale = old);
                _scale = value;
            }
        }

        public ElementId AnalysisDisplayStyleId
        {
            get => _analysisDisplayStyleId;
            set
            {
                var old = _analysisDisplayStyleId;
                RecordChange(() => _analysisDisplayStyleId = old);
                _analysisDisplayStyleId = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public SketchPlane SketchPlane
        {
            get => _sketchPlane;
            set
            {
                var old = _sketchPlane;
                RecordChange(() => _sketchPlane = old);
                _sketchPlane = value;
            }
        }

        /// <summary>Whether a model element appears in this view (views show the model's instances, not types or other views).</summary>
        internal virtual bool Shows(Element element) => !(element is ElementType) && !(element is View) && element.Category != null;

        public bool CanViewBeDuplicated(ViewDuplicateOption option) => !(this is ViewSchedule) || option == ViewDuplicateOption.Duplicate;

        /// <summary>
        /// duplicateOption is ignored, so dependent and with-detailing copies come out as plain
        /// member-wise copies, and CanViewBeDuplicated is never checked, whereas Revit throws when
        /// the view can't be duplicated that way. Every copy is also named with " Copy 1", where
        /// Revit raises the number for further copies.
        /// </summary>
        public ElementId Duplicate(ViewDuplicateOption duplicateOption)
        {
            var copy = (View)MemberwiseClone();
            copy.Id = ElementId.InvalidElementId;
            Document.AddElement(copy);
            copy.Name = Name + " Copy 1";
            return copy.Id;
        }
    }

    public class ViewPlan : View
    {
        internal ViewPlan(Level level) : base(ViewType.FloorPlan) { GenLevel = level; }
    }

    public class ViewDrafting : View
    {
        private ViewDrafting() : base(ViewType.DraftingView) { }

        public static ViewDrafting Create(Document document, ElementId viewFamilyTypeId)
        {
            if (!(document.GetElement(viewFamilyTypeId) is ViewFamilyType type) || type.ViewFamily != ViewFamily.Drafting)
                throw new ArgumentException("The id is not of a drafting view family type.", nameof(viewFamilyTypeId));
            var view = new ViewDrafting();
            view.SetTypeId(viewFamilyTypeId);
            document.AddElement(view);
            view.Name = "Drafting View " + document.Elements.OfType<ViewDrafting>().Count();
            return view;
        }

        internal override bool Shows(Element element) => element.OwnerViewId == Id;
    }

    public class ViewFamilyType : ElementType
    {
        internal ViewFamilyType(ViewFamily viewFamily)
        {
            ViewFamily = viewFamily;
            FamilyName = viewFamily.ToString();
        }

        public ViewFamily ViewFamily { get; }
    }
}
