using System.Windows;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Размещённая карточка выноски: её границы и, если есть, линия к подписываемой части.
/// </summary>
public readonly record struct GuideCard(
    Rect Bounds,
    GuideLeader? Leader);
