using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Calculation;

/// <summary>
/// Проход по дереву фидеров оболочек: от фидера к фидерам, которые он питает. Для каждого фидера
/// вызывается <see cref="DoBefore"/>, затем проход по питаемым фидерам, затем
/// <see cref="DoAfter"/>. Питаемые фидеры берутся из <see cref="ICaeFider.SupplyFidersCache"/>
/// после <see cref="DoBefore"/>, так что наследник заполняет этот кэш сам.
/// </summary>
public abstract class ElShellIterator
{
    /// <summary>
    /// Обходит фидер и все питаемые им фидеры.
    /// </summary>
    /// <param name="thisItem">Фидер, с которого начинается проход</param>
    /// <param name="prevItem">Фидер, который питает <paramref name="thisItem"/>, или null в начале прохода</param>
    /// <param name="upItems">
    /// Объекты текущего пути от начала прохода; общий для вложенных проходов оболочек и групповых
    /// сетей. Объект, уже стоящий на пути, повторно не обходится, так что петли в сети не зацикливают
    /// проход. Фидер, достижимый несколькими путями, обходится по каждому из них.
    /// </param>
    public void DoPass(ICaeFider thisItem, ICaeFider prevItem, IList<object> upItems)
    {
        if (thisItem == null || upItems.Contains(thisItem))
        {
            return;
        }

        upItems.Add(thisItem);
        try
        {
            DoBefore(thisItem, prevItem, upItems);

            List<ICaeFider> supplyFiders = thisItem.SupplyFidersCache;
            if (supplyFiders != null)
            {
                // A copy, so a pass that rebuilds a cache further down does not change this loop.
                foreach (ICaeFider supplyFider in supplyFiders.ToArray())
                {
                    DoPass(supplyFider, thisItem, upItems);
                }
            }

            DoAfter(thisItem, prevItem, upItems);
        }
        finally
        {
            upItems.Remove(thisItem);
        }
    }

    /// <summary>
    /// Обработка фидера до прохода по питаемым им фидерам.
    /// </summary>
    protected abstract void DoBefore(ICaeFider thisItem, ICaeFider prevItem, IList<object> upItems);

    /// <summary>
    /// Обработка фидера после прохода по питаемым им фидерам: их результаты уже готовы.
    /// </summary>
    protected abstract void DoAfter(ICaeFider thisItem, ICaeFider prevItem, IList<object> upItems);
}
