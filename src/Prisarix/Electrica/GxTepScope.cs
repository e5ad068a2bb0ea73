/*
 * A scope node whose AddCategory copies every ElConsumerData child of another scope into this one
 * through AddConsumer, skipping children of other types.
 */
using System.Linq;

using JetBrains.Annotations;

using Prisarix.Electrica.Calc;
using Prisarix.Studio.Tree;

namespace Prisarix.Electrica;

public class GxTepScope : GxScope
{
    /// <summary>
    /// Добавть категорию
    /// </summary>
    public virtual void AddCategory(GxTepScope scope)
    {
        foreach (ElConsumerData consumer in scope.Children.OfType<ElConsumerData>())
        {
            AddConsumer(consumer);
        }
    }
}
