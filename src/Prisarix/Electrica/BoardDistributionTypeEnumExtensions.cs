namespace Prisarix.Electrica
{
   /// <summary>
   /// Расширения для целочисленного перечисления BoardDistributionTypeEnum
   /// </summary>
   public static class BoardDistributionTypeEnumExtensions
   {
      /// <summary>Признак: групповое распулеление</summary>
      /// <param name="purpose">Тип распределения</param>
      /// <returns>true - "групповое распределение", иначе - false</returns>
      public static bool IsGroup(this BoardDistributionType purpose)
      {
         // Both the single-cabinet and multi-cabinet group types count as group distribution.
         return (purpose == BoardDistributionType.GROUP_1_CABINET) ||
                (purpose == BoardDistributionType.GROUP_CABINET);
      }

      /// <summary>Признак: питание группового распределения</summary>
      /// <param name="purpose">Тип распределения</param>
      /// <returns>true - "вводной щит группового распределения", иначе - false</returns>
      public static bool IsSupply(this BoardDistributionType purpose)
      {
         // Both the limiting board and the supply board count as boards that feed group
         // distribution; a type is never both group and supply.
         return (purpose == BoardDistributionType.BOARD_OGRANICH) ||
                (purpose == BoardDistributionType.SUPPLY_BOARD);
      }
   }
}
