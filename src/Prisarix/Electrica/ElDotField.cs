using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db;
using System;
using System.Linq;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica;

/// <summary>
///   Задание поля
/// </summary>
[UgoType(3096, Text = ElsLocalizationDictionary.DotFieldType, Version = Version,
         IsVisibleInUgoEditor = false)]
public sealed class ElDotField : AcadDotField, ISchemaObject
{
    /// <summary>
    ///   Версия образа
    /// </summary>
    public const int Version = 3;

    /// <summary>
    ///   Конструктор
    /// </summary>
    /// <param name="net">Базовый объект</param>
    public ElDotField(IAcadNet net) : base(net)
    {
    }

  /// <summary>
  /// Получает строку - описание объекта.
  /// </summary>
  /// <returns>Получает строку - описание объекта.</returns>
  protected override string GetTooltipString()
  {
      // The tooltip is always the fixed localized type name, whatever the object's state.
      return ElsLocalizationDictionary.DotFieldType.GetLocalizedString();
  }

  /// <summary>
  /// Возвращает дополнительную информацию об объекте.
  /// </summary>
  /// <param name="selectionMarkIndex">Параметр</param>
  protected override string GetAdditionalTooltipString(int selectionMarkIndex = 0)
  {
      // Starts with a line break so the dot details appear on a new line under the main tooltip.
      var res = new System.Text.StringBuilder("\n");
      res.Append(GetDotTooltip(selectionMarkIndex));
      return res.ToString();
  }
}
