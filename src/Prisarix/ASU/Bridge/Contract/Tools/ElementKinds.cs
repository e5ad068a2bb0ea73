using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Область применения конструктива АСУ:
/// <see cref="System"/> (структурный) — группа подсистем;
/// <see cref="Territorial"/> (территориальный) — участок/пост размещения или узел;
/// <see cref="Functional"/> (функциональный) — автономный комплекс (АК, АРМ).
/// </summary>
public static class ElementKinds
{
    /// <summary>
    /// Values are compared as exact lowercase strings against ElementView.Kind, so renaming one
    /// breaks existing payloads.
    /// </summary>
    public const string System = "system";
    public const string Territorial = "territorial";
    public const string Functional = "functional";

    /// <summary>
    /// Lists every kind in declaration order, usable for validating input or offering choices.
    /// </summary>
    public static ImmutableArray<string> All { get; } = ImmutableArray.Create(System, Territorial, Functional);
}
