using Prisarix.Acad;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Нагрузочное оборудование (потребитель, заданный нагрузкой). Порт управления отдаёт его как
    /// устройство потребителя; в отчётах группа потребителей подписывается его текстом в дереве
    /// (<c>TreeText</c>).
    /// </summary>
    public interface ILoadingEq : IAcadObject
    {
    }
}
