/*
 * Contract for an object that can appear in a specification: it extends IDbIdProvider and carries
 * a count for the quantity column, a flag that includes it, and a way to expand it into child
 * objects under marker filters.
 */
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE.Model.BoM {
  /// <summary>Объект который может быть в спецификации</summary>
  public interface IDbSpecificationObject : IDbIdProvider {
    /// <summary>Кол-во объектов (описанных в БД объектов)</summary>
    [SpecField(Text = PlatformLocalizationDictionary.Количество)]
    double SpecCount { get; set; }

    /// <summary>
    /// Passing EmptyMarkersFiltersInfo gives a filter under which every object is shown.
    /// </summary>
    List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo);

    [Property(Text = PlatformLocalizationDictionary.ИспользоватьВСпецификации, Category = PlatformLocalizationDictionary.ParametersCategory)]
    bool IsSpec { get; set; }
  }
}
