/*
 * Decides whether the specification's marker filter is shown: it is visible only when some marker
 * in the marker manager has at least one value and the report document is the root document.
 */
using System.Linq;
using Prisarix.CAE.Model.Markers;
 using Prisarix.CAE.Report._Common;
 using Prisarix.Kit.Reflection;

namespace Prisarix.CAE.Report.Specification.PropertyVisible;

    public class PropertyVisible
    {
        public sealed class SpecificationMarkersFiltersIsVisible : IFilterPropertyProvider
        {
            readonly IMarkerManager           _markerManager;
            readonly IReportDocument _document;

            public SpecificationMarkersFiltersIsVisible(IMarkerManager markerManager, IReportDocument document)
            {
                Guard.ThrowIf.Argument.IsNull(document);
                Guard.ThrowIf.Argument.IsNull(markerManager);
                _markerManager  = markerManager;
                _document = document;
            }

            /// <summary>
            /// Both conditions must hold, so a root document whose markers have no values still
            /// hides the filter.
            /// </summary>
            public bool Visible => _markerManager.Markers.Any(m => m.MarkerValues.Any())
                                && _document.IsRootDocument;
        }
    }
