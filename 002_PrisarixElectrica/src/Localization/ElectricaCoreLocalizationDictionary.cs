namespace Prisarix.Electrica.Localization
{
  /// <summary>
  /// These members serve as localized column header keys in GrBoardTableRecord.
  /// </summary>
  public enum ElectricaCoreLocalizationDictionary
  {
    Маркировка_ТипЩитка_Ру_Рр_Iр,
    NNГруппы,
    ТипАвтомата,
    ТокРасцепителя_А,
    МаркаПровода_Кабеля,
    СечениеПровода_Кабеля_мм2,
    ТокК_З_УНаиболееУдаленногоСветильника_А,
    НаименованиеЭлектроприемниковИлиОсвещаемыхПомещений
  }
}
