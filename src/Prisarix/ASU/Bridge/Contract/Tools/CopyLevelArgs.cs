namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Вход <c>copy_level</c> (§15.3): <see cref="Level"/> — id, name или спецификация этажа, который
/// копируем. <see cref="Name"/> целевого этажа обязательно новое. <see cref="Building"/> не задан —
/// копия туда же; задан, но такого дома ещё нет — создаём. <see cref="Elevation"/> не задан — плита
/// сразу над копируемым этажом: шаг между этажами берётся как высота копируемого (она смежна с созданным).
/// <see cref="Height"/> не задана — как у копируемого сверху или снизу.
/// </summary>
public sealed record CopyLevelArgs(
    string Level,
    string Name,
    string? Building = default,
    double? Elevation = default,
    double? Height = default);
