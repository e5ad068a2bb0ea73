using Prisarix.CAE;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Слейв секции: объект, подключённый к порту-секции (<see cref="ISectionPort"/>).
    /// </summary>
    public interface ISectionSlave : IPortSlave
    {
    }
}
