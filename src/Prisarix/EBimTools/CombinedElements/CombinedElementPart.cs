using System.Collections.Generic;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimTools.CombinedElements;

/// <summary>
/// Часть объединённого элемента.
/// </summary>
public sealed class CombinedElementPart
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="graphics"> Сборка графических фрагментов элемента. </param>
    public CombinedElementPart(IReadOnlyList<IEBimGraphic> graphics)
    {
        // A null list is rejected; an empty list is still accepted.
        Guard.ThrowIf.Argument.IsNull(graphics);

        // Stored by reference, so the caller's list and this part share contents.
        Graphics = graphics;
    }

    /// <summary>
    /// Сборка графических фрагментов элемента.
    /// </summary>
    public IReadOnlyList<IEBimGraphic> Graphics { get; }
}
