using Prisarix.Et;
using Prisarix.ModuleBase;

namespace Prisarix.OPS;

/// <summary>
/// Надстройка ОПС для модели электротехнических связей: панель инструментов, меню маркировки и вкладки шлейфов,
/// питания и расчёта оповещения. Сервис сам регистрируется в модели при инициализации.
/// </summary>
public interface IEtAppAddInService : IEtApplicationAddIn, ICwComponent
{
}
