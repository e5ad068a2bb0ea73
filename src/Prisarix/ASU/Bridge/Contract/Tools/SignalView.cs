namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Строка сигнальной карты: тег, узел, тип порта, именование, диапазон, устройство, порт, маркировка, действия.
/// </summary>
public sealed record SignalView(
    string Tag,
    string Node,
    string PortType,
    string Naming,
    string Range,
    string Device,
    string Port,
    string Marking,
    string Actions);

/// <summary>
/// Результат запуска: идентификатор запущенного объекта.
/// </summary>
public sealed record StartedResult(
    string Started);
