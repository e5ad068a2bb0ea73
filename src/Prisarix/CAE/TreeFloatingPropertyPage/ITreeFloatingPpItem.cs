using Prisarix.Acad;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.TreeFloatingPropertyPage
{
    /// <summary>
    /// An item of the floating property page tree: one CAD object, placed in the tree by the
    /// contours (territory, zones, building, floor, room) it lies in.
    /// </summary>
    public interface ITreeFloatingPpItem : IItem, IContourContext
    {
        /// <summary> The CAD object of the item. </summary>
        IAcadObject Object { get; }

        /// <summary> Selects the object on the plan and brings the CAD window forward. </summary>
        void ShowOnPlan();
    }
}
