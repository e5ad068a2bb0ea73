/*
 * Contract for a complex node that groups other CAD objects by ObjectId. It offers grip modes,
 * sub-view showing and hiding, content refresh and exploding, and reports its own center and
 * direction.
 */
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;
using ComplexGripMode = Prisarix.Acad.Objects.AcadComplex.ComplexGripMode;

namespace Prisarix.Acad;

public interface IAcadComplex : IAcadNode
{
    bool IsSingleGripMode { get; set; }
    ComplexGripMode GripMode { get; set; }

    void RefreshComplexContent();
    void ShowSubView();
    void HideSubView();
    void AddObjectToComplex(ObjectId objectId);
    void ExplodeComplex();
    void RemoveObjectFromComplex(ObjectId objectId);
    Point3d GetDirection();
    Point3d GetCenter();
}
