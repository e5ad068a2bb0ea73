using System.Windows;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Выноска: подписываемая часть, размер её карточки и правило размещения.
/// </summary>
public readonly record struct GuideCallout(
    Rect Part,
    Size Card,
    GuidePlacement Placement);
