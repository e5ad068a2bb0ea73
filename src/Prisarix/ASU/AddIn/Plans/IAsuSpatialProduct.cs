using System;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ObjectLib.Spatial.Product;

namespace Prisarix.ASU.AddIn.Plans;

/// <summary>
/// Плановая часть компонента АСУ.
/// </summary>
public interface IAsuSpatialProduct : ISpatialProduct
{
    /// <summary>
    /// Ends the plan part of the component.
    /// </summary>
    void Close();

    /// <summary>
    /// Запускает окно с моделью проекта.
    /// </summary>
    void RunWindow(Action<AsuProjectModel> window);
}
