/*
 * Declares the read-only descriptive data of an equipment node: count, title, unit, category and
 * the object on the plan.
 */
using Prisarix.Acad;

namespace Prisarix.Piping.Common.SelectEquipment
{
    public interface IDeviceNodeParams
    {
        double Count { get; }

        string Title { get; }

        string MeasureUnit { get; }

        string Category { get; }

        IAcadObject ObjectOnPlan { get; }
    }
}
