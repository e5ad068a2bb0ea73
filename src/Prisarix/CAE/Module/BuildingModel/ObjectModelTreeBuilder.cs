using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.CAE.Module.BuildingModel.GUI;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel;

/// <summary>
/// Строит разделы верхнего уровня дерева модели по зарегистрированным contributor.
/// </summary>
public sealed class ObjectModelTreeBuilder
{
    #region Поля

    private readonly IReadOnlyList<IObjectModelTreeContributor> _contributions;

    #endregion

    #region Конструктор

    /// <param name="contributions">
    /// Contributor разделов дерева.
    /// </param>
    /// <exception cref="System.ArgumentNullException"><paramref name="contributions"/> равен <c>null</c>.</exception>
    public ObjectModelTreeBuilder(IEnumerable<IObjectModelTreeContributor> contributions)
    {
        Guard.ThrowIf.Argument.IsNull(contributions, nameof(contributions));
        // Sorting once here fixes section order for every Build call; OrderBy is stable, so
        // contributors with equal Order keep their registration order.
        _contributions = contributions.OrderBy(c => c.Order).ToList();
    }

    /// <summary>
    /// Порядок разделов = <see cref="IObjectModelTreeContributor.Order"/>, при равенстве —
    /// порядок регистрации (стабильная сортировка LINQ).
    /// </summary>
    #endregion

    #region Реализация

    /// <exception cref="System.ArgumentNullException">
    /// Если <paramref name="net"/> или <paramref name="modelWizardCoordinator"/> равен <c>null</c>.
    /// </exception>
    /// <exception cref="System.InvalidOperationException">
    /// Если contributor вернул <c>null</c> — контракт нарушен.
    /// </exception>
    public IEnumerable<IItem> Build(
        IAcadNet net,
        ModelWizardCoordinator modelWizardCoordinator)
    {
        // Both checks run when enumeration starts, not at the call, because Build is an iterator;
        // a caller that never enumerates sees no exception.
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(modelWizardCoordinator, nameof(modelWizardCoordinator));

        foreach (var contributor in _contributions)
        {
            // Sections are built lazily, one per MoveNext, so each contributor runs again on every
            // enumeration of the result.
            var section = contributor.BuildSection(net, modelWizardCoordinator);
            // A null section stops enumeration with an exception; sections already yielded stay
            // with the caller.
            Guard.ThrowIf.Variable.IsNull(section, nameof(section));
            yield return section;
        }
    }

    #endregion
}
