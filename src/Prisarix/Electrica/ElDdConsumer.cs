using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Kit;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Platform;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica;
/// <summary>
///   Потребитель свет, ДУ
/// </summary>
[CategoryOrders(PlatformLocalizationDictionary.InputOutputData, 1, PlatformLocalizationDictionary.Nominal, 2, ElsLocalizationDictionary.CalculationData, 3, PlatformLocalizationDictionary.Comment, 4)]
[UgoType(3081, Text = ElsLocalizationDictionary.TypeElPowerConsumer,
          Version = ElDdConsumer.Version)]
public sealed class ElDdConsumer : ElLoadingEq
{
    /// <summary>
    ///   Версия
    /// </summary>
    public const int Version = 25;

    /// <summary>
    ///   Конструктор по умолчанию
    /// </summary>
    /// <param name="net">Базовый объект</param>
    public ElDdConsumer(IAcadNet net) : base(net)
    {
        TitleName = ElsLocalizationDictionary.BoardHuman.GetLocalizedString(); //"Потребитель щитовый"
    }

    /// <summary>
    ///   Образ объекта
    /// </summary>
    /// <value>
    ///   Образ объекта
    /// </value>
    public override System.Enum Image => ElectricaImages.ComplexConsumer;

    /// <summary>
    ///   Обозначение потребителя
    /// </summary>
    [PropertyOrder(100)]
    [Property(Text = PlatformLocalizationDictionary.Designation, Category = PlatformLocalizationDictionary.InputOutputData, ReadOnly = true)]
    public string Label { get => base.Label; }

    /// <summary>
    ///   Возвращает данные потребителя, которые могут быть внесены в расчет
    /// </summary>
    /// <returns>
    ///   Данные потребителя, которые могут быть внесены в расчет.
    /// </returns>
    /// <remarks>
    ///   Возможно создание версий потребителя.
    /// </remarks>
    public override List<IConsumerData> GetConsumerData()
    {
        // Refreshes the group and equipment links first, so the checks below see current values.
        UpdateConsumerGxAndRtm();

        var res = new List<IConsumerData>();

        // Without both a load group and technical equipment, the result is an empty list, not
        // null, and nothing enters the calculation.
        if (GxlGroup == null || TechEquip is null)
        {
            return res;
        }

        res.Add(InitConsumerData());

        return res;
    }

  /// <summary>
  ///   Возвращает количество фаз, подключённых к линии для данного оборудования
  /// </summary>
  /// <returns>Количество фаз, подключённых к линии для данного оборудования</returns>
  public override PhaseCountEnum ActualPoleCount()
  {
    // With no equipment linked, the default is three-phase.
    return TechEquip is null ? PhaseCountEnum.THREE : TechEquip.PhaseCount;
  }

    /// <summary>
    /// Возвращает исходный комментарий объекта.
    /// </summary>
  protected override string DefaultComment   => ElsLocalizationDictionary.BoardHumanDefaultComment.GetLocalizedString();

    /// <summary>
    /// The series is the same as the consumer type.
    /// </summary>
    public override string ConsumerSeries => ConsumerType;

    /// <summary>
    ///   Возвращает имя потребителя по умолчанию
    /// </summary>
    /// <returns>Имя потребителя по умолчанию</returns>
    public override string GetDefConsumerName() => ElsLocalizationDictionary.ConsumerName.GetLocalizedString();

  /// <summary>
  /// Свойство - категория потребителя по умолчанию
  /// </summary>
  public override LoadingCategory DefaultLoadingCategory => LoadingCategory.Board;
}
