using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using System.Collections.Generic;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;

/// <summary>
/// Отображает данные об item в UI-дереве лога
/// Отображает свойства item в таблице LogDataGrid
/// </summary>
public interface IEvosUiPropertyPresenter
{
    /// <summary>
    /// Вычисляет ModelId из diagnostics.properties.Model.Id
    /// </summary>
    /// <param name="container"> Интерфейс для чтения diagnostics.properties </param>
    string GetModelId(IReadOnlyExchangePropertyContainer container);

    /// <summary>
    /// Формирует строку для отображения item в дереве
    /// </summary>
    string GetObjectHeader(IReadOnlyExchangePropertyContainer container, 
                                          IPublishContext publishContext, 
                                          int? index = null, bool isInstance = false);

    /// <summary>
    /// Возвращает список свойств item для отображения в дереве
    /// </summary>
    /// <param name="propertyContainer"> Интерфейс для чтения diagnostics.properties </param>
    List<ExportablePropertyViewModel> GetExportableProperties(IReadOnlyExchangePropertyContainer propertyContainer, 
                                                                                IPublishContext publishContext);

    /// <summary>
    /// Возвращает все свойства item-а,
    /// </summary>
    /// <param name="propertyContainer"> Интерфейс для чтения diagnostics.properties </param>
    List<EvosPropertyViewModel> GetEvosProperties(IReadOnlyExchangePropertyContainer propertyContainer);
}
