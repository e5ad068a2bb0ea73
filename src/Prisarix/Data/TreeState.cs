namespace Prisarix.Data;

/// <summary>
/// Как раскрывается дерево базы данных в окне выбора объекта.
/// </summary>
public enum TreeState
{
    /// <summary>
    /// Дерево остаётся в том виде, в каком загружено.
    /// </summary>
    Loaded,

    /// <summary>
    /// Все узлы свёрнуты.
    /// </summary>
    NoExpand,

    /// <summary>
    /// Раскрыто всё, кроме типизированных источников.
    /// </summary>
    PreserveCategory,

    /// <summary>
    /// Раскрыты все узлы.
    /// </summary>
    Expand,

    /// <summary>
    /// Раскрыт узел выбираемого объекта.
    /// </summary>
    Expanded,

    /// <summary>
    /// Раскрыты все узлы вместе с узлом выбираемого объекта.
    /// </summary>
    ExpandedAll
}
