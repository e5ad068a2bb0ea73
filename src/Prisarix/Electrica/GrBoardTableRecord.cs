/*
 * Describes one row of a read-only table about group boards, with every value held as a display
 * string. Each property carries a ColumnInfo attribute that gives its column name, localized
 * header text, position, read-only flag and width.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Electrica.Localization;

namespace Prisarix.Electrica
{
  internal class GrBoardTableRecord
  {
    public GrBoardTableRecord() { }

    /// <summary>
    /// Column numbers run without gaps from 0 here to 9 on CurrentCollectorName. Name uses nameof,
    /// so it follows any rename of the property.
    /// </summary>
    [ColumnInfo(
      Name = nameof(BoardType),
      Text = ElectricaCoreLocalizationDictionary.Маркировка_ТипЩитка_Ру_Рр_Iр,
      ColumnNumber = 0,
      ReadOnly = true, Width = 25)]
    public string BoardType { get; set; }

    [ColumnInfo(
      Name         = nameof(GroupNumber),
      Text         = ElectricaCoreLocalizationDictionary.NNГруппы,
      ColumnNumber = 1,
      ReadOnly     = true,
      Width        = 10)]
    public string GroupNumber { get; set; }

    [ColumnInfo(
      Name = nameof(AutomatType),
      Text = ElectricaCoreLocalizationDictionary.ТипАвтомата,
      ColumnNumber = 2,
      ReadOnly = true, Width = 40)]
    public string AutomatType { get; set; }

    [ColumnInfo(
      Name = nameof(CircuitBreakerCurrent),
      Text = ElectricaCoreLocalizationDictionary.ТокРасцепителя_А,
      ColumnNumber = 3, ReadOnly = true, Width = 15)]
    public string CircuitBreakerCurrent { get; set; }

    [ColumnInfo(
      Name = nameof(CableMark),
      Text = ElectricaCoreLocalizationDictionary.МаркаПровода_Кабеля,
      ColumnNumber = 4, ReadOnly = true, Width = 15)]
    public string CableMark { get; set; }

    [ColumnInfo(
      Name = nameof(CableSection),
      Text = ElectricaCoreLocalizationDictionary.СечениеПровода_Кабеля_мм2,
      ColumnNumber = 5, ReadOnly = true, Width = 18)]
    public string CableSection { get; set; }

    /// <summary>
    /// Power and Icalc take their header text from WireCommonLocalizationDictionary, while every
    /// other column uses ElectricaCoreLocalizationDictionary.
    /// </summary>
    [ColumnInfo(
      Name = nameof(Power),
      Text = WireCommonLocalizationDictionary.Р_Вт_КУ_cos_Ф,
      ColumnNumber = 6, ReadOnly = true, Width = 15)]
    public string Power { get; set; }

    [ColumnInfo(
      Name = nameof(Icalc),
      Text = WireCommonLocalizationDictionary.Iр_А,
      ColumnNumber = 7, ReadOnly = true, Width = 15)]
    public string Icalc { get; set; }

    [ColumnInfo(
      Name = nameof(IKz),
      Text = ElectricaCoreLocalizationDictionary.ТокК_З_УНаиболееУдаленногоСветильника_А,
      ColumnNumber = 8,
      ReadOnly     = true,
      Width        = 15)]
    public string IKz { get; set; }

    /// <summary>
    /// The last column, number 9, is also the widest at 42, just ahead of AutomatType at 40.
    /// </summary>
    [ColumnInfo(
      Name = nameof(CurrentCollectorName),
      Text = ElectricaCoreLocalizationDictionary.НаименованиеЭлектроприемниковИлиОсвещаемыхПомещений,
      ColumnNumber = 9, ReadOnly = true, Width = 42)]
    public string CurrentCollectorName { get; set; }
  }
}
