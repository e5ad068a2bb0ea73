using Prisarix.Acad;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Объект, к которому при создании добавляется дочерний слейв секции
    /// (<see cref="ElSectionSlave"/>): коммутационный аппарат, секция потребителя.
    /// </summary>
    public interface ISectionObject : IAcadObject
    {
    }
}
