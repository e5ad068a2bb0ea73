using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
/// Проект, собранный для проверки кабельного журнала.
/// </summary>
public sealed class CheckedProject
{
    /// <summary>
    /// Создает проект.
    /// </summary>
    /// <param name="model"> Модель проекта. </param>
    /// <param name="layout"> Состав шкафов. </param>
    /// <param name="routes"> Маршруты; пусто, если они не строились. </param>
    public CheckedProject(AsuProjectModel model, CabinetLayout layout, CableRoutes? routes)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));

        // Routes may be null; every route-based check treats null as not built and returns no
        // faults.
        Model = model;
        Layout = layout;
        Routes = routes;
    }

    /// <summary>
    /// Модель проекта.
    /// </summary>
    public AsuProjectModel Model { get; }

    /// <summary>
    /// Состав шкафов.
    /// </summary>
    public CabinetLayout Layout { get; }

    /// <summary>
    /// Маршруты; пусто, если они не строились.
    /// </summary>
    public CableRoutes? Routes { get; }

    /// <summary>
    /// Собирает проект.
    /// </summary>
    /// <param name="model"> Модель проекта. </param>
    /// <param name="routes"> Маршруты. </param>
    public static CheckedProject Of(AsuProjectModel model, CableRoutes? routes = null)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        // The cabinet layout is computed once here and shared by all checks so they see the same
        // composition.
        return new CheckedProject(model, model.Cabinets.Layout(), routes);
    }
}
