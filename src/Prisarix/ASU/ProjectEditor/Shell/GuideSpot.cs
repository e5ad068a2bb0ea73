using System;
using System.Windows;

namespace Prisarix.ASU.ProjectEditor.Shell;

///<summary>
/// Прицепляет подсказку к любой части окна: вдоводчик обводит её и ставит плашку рядом.
///</summary>
public static class GuideSpot
{
    /// <summary>Свойство зависимости с подсказкой части.</summary>
    public static readonly DependencyProperty TipProperty =
        DependencyProperty.RegisterAttached("Tip", typeof(GuideTip), typeof(GuideSpot));

    ///<summary>Свойство зависимости со способом улечь.</summary>
    public static readonly DependencyProperty PlacementProperty =
        DependencyProperty.RegisterAttached("Placement", typeof(GuidePlacement), typeof(GuideSpot),
            new PropertyMetadata(GuidePlacement.Below));

    /// <summary>Читает подсказку части.</summary>
    public static GuideTip? GetTip(DependencyObject part)
    {
        ArgumentNullException.ThrowIfNull(part, nameof(part));
        // Cast succeeds on an unset property because the default is null.
        return (GuideTip?)part.GetValue(TipProperty);
    }

    /// <summary>Задаёт подсказку части.</summary>
    public static void SetTip(DependencyObject part, GuideTip tip)
    {
        ArgumentNullException.ThrowIfNull(part, nameof(part));
        ArgumentNullException.ThrowIfNull(tip, nameof(tip));
        part.SetValue(TipProperty, tip);
    }

    /// <summary>Читает, где подсказка ставит плашку: по умолчанию — под частью.</summary>
    public static GuidePlacement GetPlacement(DependencyObject part)
    {
        ArgumentNullException.ThrowIfNull(part, nameof(part));
        // A null value stored through SetValue directly also falls back to Below.
        return part.GetValue(PlacementProperty) as GuidePlacement ?? GuidePlacement.Below;
    }

    /// <summary>Задаёт, где подсказка ставит плашку.</summary>
    public static void SetPlacement(DependencyObject part, GuidePlacement placement)
    {
        ArgumentNullException.ThrowIfNull(part, nameof(part));
        // Null placement is rejected so every read placement comes from the three GuidePlacement
        // instances.
        ArgumentNullException.ThrowIfNull(placement, nameof(placement));
        part.SetValue(PlacementProperty, placement);
    }
}
