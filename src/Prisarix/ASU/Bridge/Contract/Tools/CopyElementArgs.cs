namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Вход <c>copy_element</c>: <see cref="Element"/> — id, имя или спецификация элемента; <see cref="Into"/> — id,
/// имя или спецификация помещения, куда поставить копии (куда же поставить исходный — нельзя двумя элементами в
/// одном месте); <see cref="Count"/> — сколько копий (по умолчанию 1).
/// </summary>
public sealed record CopyElementArgs(string Element, string? Into = default, int Count = 1);
