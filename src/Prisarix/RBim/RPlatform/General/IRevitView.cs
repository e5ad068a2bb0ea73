/*
 * View element; Duplicate returns only an id, so IRevitDocument.GetView is needed to reach the
 * view itself.
 */
using Prisarix.RBim.RPlatform.Geometry;
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitView : IRevitElement, IEquatable<IRevitElement>
    {
        RevitElementId Duplicate();

        IRevitSketchPlane SketchPlane { get; set; }

        int Scale { get;  set; }
        RevitElementId AnalysisDisplayStyleId { get; set; }
    }
}
