/*
 * Declares an equipment processor that processes a node, and can take its settings either from a
 * System.Type or from an existing node.
 */
namespace Prisarix.Acad.FloatingPropertyPage
{
    /// <summary>Процессор технологического оборудования</summary>
    public interface IEquipmentProcessor
    {
        void ProcessEquipment(IAcadNode node);

        void SetFromType(System.Type type);

        void SetFromEquipment(IAcadNode node);
    }
}
