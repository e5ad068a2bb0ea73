using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Solution;

namespace Prisarix.CAE
{
  /// <summary>
  /// Представляет проект типа ОПС
  /// </summary>
  public abstract class CaeOpsScsProject : CaeProject
  {
    /// <summary>
    /// Получает или устанавливает значение, показывающее, актуализированы внешние коммуникации или нет.
    /// </summary>
    /// <value>
    /// Значение, показывающее, актуализированы внешние коммуникации или нет.
    /// </value>
    public bool IsFarLinksConverted { get; set; }

    /// <summary>
    /// Получает или устанавливает код организации разработчика - 4-буквенный код.
    /// </summary>
    /// <value>
    /// Код организации разработчика - 4-буквенный код.
    /// </value>
    [PropertyOrder(201)]
    [Property(Text = CaeProjectLocalizationDictionary.КодОрганизацииРазработчика, Description = CaeProjectLocalizationDictionary.КодОрганизацииРазработчика_ЧетырехбуквенныйКод, Category = PlatformLocalizationDictionary.Документ)]
    public string OrganizationNumber { get; set; }

    /// <summary>
    /// Получает или устанавливает код классификационной характеристики изделия по классификатору ЕСКД.
    /// </summary>
    /// <value>
    /// Код классификационной характеристики изделия по классификатору ЕСКД.
    /// </value>
    [PropertyOrder(202)]
    [Property(Text = CaeProjectLocalizationDictionary.КодКлассификационнойХарактеристикиИзделия, Description = CaeProjectLocalizationDictionary.КодКлассификационнойХарактеристикиИзделияПоКлассификаторуЕСКД, Category = PlatformLocalizationDictionary.Документ)]
    public string ProjectNumber { get; set; }

    /// <summary>
    /// Получает или устанавливает порядковый регистрационный номер проекта в организации-исполнителе.
    /// </summary>
    /// <value>
    /// Порядковый регистрационный номер проекта в организации-исполнителе.
    /// </value>
    [PropertyOrder(203)]
    [Property(Text = CaeProjectLocalizationDictionary.ПорядковыйНомерПроекта, Description = CaeProjectLocalizationDictionary.ПорядковыйРегистрационныйНомерПроектаВОрганизацииИсполнителе, Category = PlatformLocalizationDictionary.Документ)]
    public string ProjectNumberInOrganization { get; set; }

    /// <summary>
    /// Получает или устанавливает номер редакции проекта.
    /// </summary>
    /// <value>Номер редакции проекта.</value>
    [PropertyOrder(204)]
    [Property(Text = CaeProjectLocalizationDictionary.НомерРедакцииПроекта, Category = PlatformLocalizationDictionary.Документ)]
    public string ProjectEditionNumber { get; set; }

    /// <summary>
    /// Получает или устанавливает условное обозначение стадии проектирования в графе 6 по форме 3 ГОСТ 21.101-97.
    /// </summary>
    /// <value>
    /// Условное обозначение стадии проектирования в графе 6 по форме 3 ГОСТ 21.101-97.
    /// </value>
    [PropertyOrder(205)]
    [Property(Text = CaeProjectLocalizationDictionary.СтадияПроектаВНомере, Description = CaeProjectLocalizationDictionary.УсловноеОбозначениеСтадииПроектированияВГрафе6ПоФорме3ГОСТ21_101_97, Category = PlatformLocalizationDictionary.Документ)]
    public string ProjectStageInNumber { get; set; }
    
    /// <summary>
    /// Получает или устанавливает номер тома.
    /// </summary>
    /// <value>
    /// Номер тома.
    /// </value>
    [PropertyOrder(206)]
    [Property(Text = CaeProjectLocalizationDictionary.НомерТома, Category = PlatformLocalizationDictionary.Документ)]
    public string VolumeNumber { get; set; }
  }
}
