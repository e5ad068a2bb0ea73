using System;
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <param name="Designation">Первый компонент назначения комплекса.</param>
/// <param name="Naming">Второй компонент назначения комплекса.</param>
/// <param name="Prefix">Префикс имени комплекса.</param>
/// <param name="Description">Описание комплекса.</param>
/// <param name="Units">Компоненты комплекса как части.</param>
/// <param name="Signals">Сигналы комплекса как точки подключения.</param>
public sealed record class CreateComplexArgs(string Designation,
  string Naming,
  string Prefix,
  string Description,
  ImmutableArray<CreateComplexUnit>? Units,
  ImmutableArray<CreateComplexSignal>? Signals = null);

/// <param name="Complex">Созданный комплекс.</param>
/// <param name="Connected">Количество связанных модулей.</param>
/// <param name="Waiting">Количество модулей без связей.</param>
/// <param name="StandingModules">Имена модулей.</param>
public sealed record class CreateComplexResult(DescribeResult Complex,
  int Connected,
  int Waiting,
  ImmutableArray<String> StandingModules);

/// <summary>
/// Представляет составную часть комплекса.
/// </summary>
/// <param name="Device">Либо Id, либо полное имя прибора, является обязательным.</param>
/// <param name="Position">Обозначения положения конструктивных элементов внутри прибора или в комплексе, в котором используется прибор.</param>
/// <param name="Host">Id или имя Host'а, если прибор нормально входит в комплекс.</param>
/// <param name="Installation">Id или полное имя монтажного кода, если в комплексе предусмотрена специфическая установка прибора в данном комплексе.</param>
public sealed record class CreateComplexUnit(string Device,
  string? Position = null,
  string? Host = null,
  string? Installation = null);

/// <summary>
/// Представляет сигнал для формирования точки подключения для дальнейшего описания внешнего подключения.
/// </summary>
/// <param name="Unit">Cocтавная часть комплекса, которая  содержит сигнал. Обязательный параметр.</param>
/// <param name="Connection">Id или полное имя типа сигнала, от которого прибор наследуется, возможен также формат: s1*2, p1*3 и т. д.. Обязательный параметр.</param>
/// <param name="Name">Имя сигнала, если отсутствует, то для сигнала используется имя сигнала.</param>
/// <param name="Lower">Нижний порог измерения сигнала.</param>
/// <param name="Upper">Верхний порог измерения сигнала.</param>
/// <param name="MeasureUnit">Единицы измерения сигнала.</param>
/// <param name="ConnectionScheme">Id или полное имя схемы подключения.</param>
public sealed record class CreateComplexSignal(string Unit,
  string Connection,
  string? Name = null,
  string? Lower = null,
  string? Upper = null,
  string? MeasureUnit = null,
  string? ConnectionScheme = null)
  : ISignalTextArgs
{
  /// <summary>
  /// Explicit implementation, so SignalName is reachable only through an ISignalTextArgs reference
  /// and never appears as a member of the record itself, which keeps positional deconstruction,
  /// equality and printing limited to the seven constructor parameters. It passes Name through
  /// unchanged: when the caller omits Name it stays null, and no fallback to the Connection value
  /// is chosen here, so any default naming has to happen in whatever consumes ISignalTextArgs.
  /// Because records compare by value, two signals that differ only in Name are unequal even if
  /// that consumer would later give them the same resulting name.
  /// </summary>
  string ISignalTextArgs.SignalName => Name;
}
