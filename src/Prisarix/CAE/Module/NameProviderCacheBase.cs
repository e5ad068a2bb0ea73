using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Extensions;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

/// <summary>
/// Базовый класс кеша обозначений.
/// </summary>
public abstract class NameProviderCacheBase : AcadNetCacheBase<string>
{
    /// <summary>
    /// Инициализирует класс <see cref="NameProviderCacheBase"/>.
    /// </summary>
    /// <param name="bankCollectionService">Сервис состояния проекта.</param>
    /// <param name="netFactory">Фабрика модели.</param>
    protected NameProviderCacheBase(IWoBankCollection bankCollectionService, IAcadNetFactory netFactory)
        : base(bankCollectionService, netFactory, new StringNumberComparer())
    {
    }

    /// <inheritdoc/>
    protected override bool IsEmptyValue(string value)
    {
        // Whitespace-only designations count as empty, the same as null or "".
        return string.IsNullOrWhiteSpace(value);
    }

    /// <inheritdoc/>
    protected override void UpdateCache(IAcadNet net)
    {
        // Only top-level objects are taken, so designations of nested children never enter the
        // cache; objects that do not implement INameProvider are skipped silently.
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));

        // добавляем обозначения вышележащих объектов
        net.Nodes
            .OfType<IAcadObject>()
            .Where(n => n.ParentObject == null)
            .OfType<INameProvider>()
            .ForEach(np => AddInternal(np.Name));
    }
}
