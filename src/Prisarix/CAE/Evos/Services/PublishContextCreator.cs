/*
 * Builds a new publish context on each call. It reads the GUID of the current project and creates
 * an exchange model builder for it. A product registry, diagnostics, a property cache and a floors
 * map are then wired around that one builder, together with the injected setters cache,
 * move-strategies cache and DTO converters. Per-publish state such as the registry and floor
 * mappings is new for every context, while the injected caches are shared by all contexts this
 * creator makes. The context's System is created from the same builder, with a designation and
 * colour chosen by the running application type.
 */
using System;
using Evos.Api.Model;
using Evos.Api.Model.Serialization;
using Prisarix.CAE.Db.Evos.Caches;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Models;
using Prisarix.Common.Extensions;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Studio.Tree;
using CE = Prisarix.CAE.Evos.Ui.GalmeriaEvosToolsLocalizationDictionary;
using EvosColor = Evos.CommonValueObjects.Color;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Project;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Services
{

    /// <summary>
    /// Создатель контекста публикации Evos проекта.
    /// </summary>
    [Component]
public class PublishContextCreator (
    ICaeApplication caeApplication,
    IEvosPropertiesSettersCache propertiesSettersCache,
    IEvosMoveStrategiesCache strategiesCache,
    IDtoConvertersProvider dtoConvertersProvider) : IPublishContextCreator
{
    private readonly ICaeApplication _caeApplication = caeApplication.VerifyArgumentIsNotNull(nameof(caeApplication));
    private readonly IEvosPropertiesSettersCache _propertiesSettersCache = propertiesSettersCache.VerifyArgumentIsNotNull(nameof(propertiesSettersCache));
    private readonly IEvosMoveStrategiesCache _strategiesCache = strategiesCache.VerifyArgumentIsNotNull(nameof(strategiesCache));
    private readonly IDtoConvertersProvider _dtoConvertersProvider = dtoConvertersProvider.VerifyArgumentIsNotNull(nameof(dtoConvertersProvider));
    
    /// <summary>
    /// Создает контекст публикации Проекта
    /// </summary>
    public IPublishContext CreateContext()
    {
        var diagnostics = new PublishDiagnostics();
        
        // The builder has to exist first, because the registry, the context and the exchange
        // system all take this same instance.
        IExchangeModelBuilder exchangeModelBuilder = CreateExportModelBuilder();

        var productRegistry = new ProductRegistry(exchangeModelBuilder);
        var evosPropertyCache = new EvosPropertyCache();
        // A new EvosFloorsMap is passed for each context, so floor mappings from one publish never
        // reach the next.
        var publishContext = new PublishContext(exchangeModelBuilder, productRegistry, diagnostics, evosPropertyCache, _propertiesSettersCache, _strategiesCache, new EvosFloorsMap(), _dtoConvertersProvider)
        {
            System = GetPublishSystem(exchangeModelBuilder),
        };
        
        return publishContext;
    }

    /// <summary>
    /// Получить  <see cref="IExchangeSystem"/>
    /// </summary>
    private IExchangeSystem GetPublishSystem(IExchangeModelBuilder exchangeModelBuilder)
    {
        // Any application type not listed here throws ArgumentOutOfRangeException. A new type
        // therefore needs an entry in both this switch and the colour switch below, or building a
        // context fails. For example, FireAlarm maps to "ОПС" here and to sRGB (220, 20, 60)
        // below.
        string systemDesignation = ApplicationInformation.ApplicationType switch
                                                                                {
                                                                                    ApplicationTypeEnum.Electricity => "ЭО/ЭМ",
                                                                                    ApplicationTypeEnum.Telecommunications => "СКС",
                                                                                    ApplicationTypeEnum.FireAlarm => "ОПС",
                                                                                    ApplicationTypeEnum.Ventilation => "ВК",
                                                                                    ApplicationTypeEnum.Heating => "Отопление",
                                                                                    ApplicationTypeEnum.Automation => "АСУ",
                                                                                    _ => throw new ArgumentOutOfRangeException()
                                                                                };

        // Each colour uses the same fourth and fifth arguments, 255 and false. Only the first
        // three values differ between application types.
        var systemColor = ApplicationInformation.ApplicationType switch
                                                                                {
                                                                                    ApplicationTypeEnum.Electricity => EvosColor.FromSRgb(150, 20, 208, 255, false),
                                                                                    ApplicationTypeEnum.Telecommunications => EvosColor.FromSRgb(30, 144, 255, 255, false),
                                                                                    ApplicationTypeEnum.FireAlarm => EvosColor.FromSRgb(220, 20, 60, 255, false),
                                                                                    ApplicationTypeEnum.Ventilation => EvosColor.FromSRgb(0, 191, 255, 255, false),
                                                                                    ApplicationTypeEnum.Heating => EvosColor.FromSRgb(255, 69, 0, 255, false),
                                                                                    ApplicationTypeEnum.Automation => EvosColor.FromSRgb(46, 139, 87, 255, false),
                                                                                    _ => throw new ArgumentOutOfRangeException()
                                                                                };
            // The system is created by the builder that is shared with the registry and the
            // context.
            return exchangeModelBuilder.NewSystem(systemDesignation, systemColor);
    }   
    
    /// <summary>
    /// Создает построитель модели обмена для текущего проекта.
    /// </summary>
    private IExchangeModelBuilder CreateExportModelBuilder()
    {
        // The explicit cast throws InvalidCastException if a non-null CurProject does not
        // implement IObjectProvider<object>. A null project, a null Object or an Object that is
        // not a CaeProject all give a null GUID instead.
        var projectGuid = (((IObjectProvider<object>)_caeApplication.CurProject)?.Object as CaeProject)?.Guid;
        // This check comes before projectGuid.Value is read on the next line.
        projectGuid.VerifyVariableIsNotNull(nameof(projectGuid));
        return ExchangeModelBuilderFactory.Create(projectGuid.Value);
    }
    
}
}
