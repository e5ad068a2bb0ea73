/*
 * Returns the vertical structure consumer type for a given container object.
 */
namespace Prisarix.Acad
{
    public interface ITraceVerticalMultipleConsumers
    {
        System.Type GetVerticalStructConsumerType(IAcadObject container);
    }
}
