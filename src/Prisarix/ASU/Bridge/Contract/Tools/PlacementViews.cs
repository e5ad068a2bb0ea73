#nullable enable
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Параметры asu.place.</summary>
public sealed record PlaceArgs(
    string? Plan = null,
    string? Room = null,
    double? X = null,
    double? Y = null,
    double? Rotation = null,
    double? Height = null,
    ImmutableArray<string>? Names = null,
    string? Element = null,
    ImmutableArray<string>? Signs = null);

/// <summary>Результат asu.place: фактический уровень плана и имена реально поставленных стоек.</summary>
public sealed record PlaceResult(string Level, string Room, ImmutableArray<string> Placed);

/// <summary>Параметры asu.placeComplex (таблица «Дерево комплекса техники» + родительский шкаф).</summary>
public sealed record PlaceComplexArgs(string Node, string? Cabinet = null);

/// <summary>Результат asu.placeComplex: расположенный элемент и шкаф, куда он вставлен (автовыбор либо явный).</summary>
public sealed record PlaceComplexResult(string Node, string Cabinet);
