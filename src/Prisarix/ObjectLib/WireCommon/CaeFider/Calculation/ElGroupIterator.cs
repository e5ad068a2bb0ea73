using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation;

/// <summary>
/// Проход по групповой сети: от узла к его дочерним узлам. Для каждого узла вызывается
/// <see cref="DoBefore"/>, затем проход по дочерним узлам <see cref="ElGroupNetItem"/>, затем
/// <see cref="DoAfter"/>.
/// </summary>
public abstract class ElGroupIterator
{
    /// <summary>
    /// Обходит узел групповой сети и все его дочерние узлы.
    /// </summary>
    /// <param name="thisItem">Узел, с которого начинается проход</param>
    /// <param name="prevItem">Родительский узел, или null в начале прохода</param>
    /// <param name="upItems">
    /// Объекты текущего пути от начала прохода; общий для вложенных проходов оболочек и групповых
    /// сетей. Узел, уже стоящий на пути, повторно не обходится.
    /// </param>
    public void DoPass(ElGroupNetItem thisItem, ElGroupNetItem prevItem, IList<object> upItems)
    {
        if (thisItem == null || upItems.Contains(thisItem))
        {
            return;
        }

        upItems.Add(thisItem);
        try
        {
            DoBefore(thisItem, prevItem, upItems);

            // Children of other item types (e.g. untraced consumers) are not part of the group net.
            foreach (ElGroupNetItem child in thisItem.Children.OfType<ElGroupNetItem>().ToArray())
            {
                DoPass(child, thisItem, upItems);
            }

            DoAfter(thisItem, prevItem, upItems);
        }
        finally
        {
            upItems.Remove(thisItem);
        }
    }

    /// <summary>
    /// Обработка узла до прохода по дочерним узлам.
    /// </summary>
    protected abstract void DoBefore(ElGroupNetItem thisItem, ElGroupNetItem prevItem, IList<object> upItems);

    /// <summary>
    /// Обработка узла после прохода по дочерним узлам: их результаты уже готовы.
    /// </summary>
    protected abstract void DoAfter(ElGroupNetItem thisItem, ElGroupNetItem prevItem, IList<object> upItems);
}
