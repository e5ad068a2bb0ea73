namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Поиск в каталоге оборудования (поиск по подстроке: ключевые слова через пробел
/// объединяются по «И»). Kind — точный вид; SignalType — поддержка типа сигнала
/// (АС, ДС, ТС, ТИ, ТИРС, ТУ, ТУ-ТС и др.); Manufacturer — производитель (подстрока).
/// </summary>
public sealed record FindCatalogArgs(
    string Query,
    string? Kind = null,
    string? SignalType = null,
    string? Manufacturer = null,
    int Limit = 20);
