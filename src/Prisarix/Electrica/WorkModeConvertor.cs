using System;
using Prisarix.SP130;
using Point3d = Prisarix.Utils.Point3d.Point3d;

namespace Prisarix.Electrica
{
   /// <summary>
   /// One lighting calculation result for a single fixture option within a room rectangle.
   /// </summary>
   public class CwCalculationResult
   {
      /// <summary>Список ошибок, рудаментарн</summary>
      public System.Collections.Generic.List<string> ErrorList
      {
         get;
      } = new System.Collections.Generic.List<string>();
      
      /// <summary>
      /// Null when no object is set, when the object is not an IItemObject, or when it does not
      /// hold lighting calculation data.
      /// </summary>
      public ObjectLib.ESN.Db.Model.ILightingCalcInfo Lighting => (LightingDataObject as Reflection.IItemObject)?.Object as ObjectLib.ESN.Db.Model.ILightingCalcInfo;

      /// <summary>Объект светильника</summary>
      public Data.IDataObject LightingDataObject { get; set; }


      /// <summary>Номер светильника, назначенный пользователем в таблице расчета</summary>
      public int    LightingNumber           { get; set; }

      /// <summary>Реальное значение освещенности, полученное в результате расчета</summary>
      public double ActLux                   { get; set; }

      /// <summary>Рекомендуемое число светильников исходя из условия объема и формы помещения</summary>
      public int    RecommendedLightingNumber { get; set; }

      /// <summary>Рекомендуемый поток светильника от указанного в таблице источника света</summary>
      public double RecommendedLux           { get; set; }

      /// <summary>Индекс помещения.</summary>
      /// <remarks>
      /// Определяет размер расчетной матрицы и количество точек щета, при уменьшении увеличивается рассчетная матрица, помещение разбивается на более мелкие секторы,
      /// увеличивается продолжительность и точность рассчета
      /// </remarks>
      public double RoomIdx                    { get; set; }

      /// <summary>Коэффициент использования светового потока</summary>
      /// <example>
      /// Светоотдача источника света Ksv = E / P, где поток E ввыражается в лм, а мощность P в ваттах.
      /// Произведение Ksv * Eta будет равным свободному световому потоку, который может быть создан источником при линейной экстраполяции.
      /// К примеру, светоотдача для люмисцентной лампы T5 составляет 155 лм / Вт, тогда при расчете Eta=0.331 получиться Ksv * Eta = 51.4 лм / Вт
      /// </example>
      public double Eta                        { get; set; }
   }

   /// <summary>Данные прямоугольника помещения для расчета освещения</summary>
   public class CwRoomRectData
   {
      /// <summary>Признак: точка лежит внутри контура прямоугольника</summary>
      /// <param name="point">Проверяемая точка</param>
      /// <returns>true - точка внутри, иначе (в том числе при ошибке проверки) - false</returns>
      public bool IsPointInside(Point3d point)
      {
         try
         {
            // The vertex list is passed as-is; a null list or a failing check ends in the catch
            // and reports the point as outside.
            return Acad.IsPointInsideChecker.IsPointInside(point, Vertecies, true);
         }
         catch
         {
            // Any exception counts as "outside", so callers cannot tell a real outside point from
            // a failed check.
            return false;
         }
      }

      /// <summary>Длина стороны A</summary>
      public double A                          { get; set; }

      /// <summary>Длина стороны B</summary>
      public double B                          { get; set; }

      /// <summary>Площадь в квадратных миллиметрах</summary>
      public double RoomS_Mm => A * B;

      /// <summary>Площадь в квадратных метрах</summary>
      public double RoomS_M => A / 1000 * (B / 1000);

      /// <summary>
      /// Not used by the shown derived values; light spacing is based on LightHeight instead.
      /// </summary>
      public double Height                     { get; set; }

      /// <summary>Высота рабочей поверхности</summary>
      public double WorkSurfHeight             { get; set; }

      /// <summary>Высота помещения</summary>
      public double RoomHeight                 { get; set; }

      /// <summary>Шаг потолочной плитки</summary>
      public double StepOfCeilingTiles         { get; set; }

      /// <summary>
      /// Holds whatever value the calculation writes; nothing in the shown code reads it.
      /// </summary>
      public double CalcLum                    { get; set; }

      /// <summary>Расчетное число светильников</summary>
      public int    CalculatedLightCount       { get; set; }

      /// <summary>Фактическое число светильников</summary>
      public int    ActualLightCount           { get; set; }

      /// <summary>Нормируемая освещенность</summary>
      public double Illumination               { get; set; }

      /// <summary>Фактическая освещенность</summary>
      public double ActualIllumination         { get; set; }

      /// <summary>Расстояние от рабочей поверхности до светильников</summary>
      public double DistanceBetwenWSandLighting => LightHeight - WorkSurfHeight;

      /// <summary>Угол поворота</summary>
      public double RotAngle                   { get; set; }

      /// <summary>Вершины прямоугольника</summary>
      public System.Collections.Generic.List<Point3d> Vertecies { get; set; }

      /// <summary>Индекс прямоугольника</summary>
      public int    RectIndex                  { get; set; } = -1;

      /// <summary>Имя прямоугольника</summary>
      public string RectName                   { get; set; } = "NoName";

      /// <summary>Результаты расчета</summary>
      public System.Collections.Generic.List<CwCalculationResult> CalcList
      {
         get;
      } = new System.Collections.Generic.List<CwCalculationResult>();

      /// <summary>Положения светильников</summary>
      public System.Collections.Generic.List<Point3d> LightPositions { get; set; } = new System.Collections.Generic.List<Point3d>();

      /// <summary>Высота установки светильников</summary>
      public double LightHeight                { get; set; } = 3000;
   }

   /// <summary>Преобразование категории электроприемника в режим работы</summary>
   public class ElWorkModeConvertor
   {
      /// <summary>Возвращает режим работы для категории электроприемника</summary>
      /// <param name="category">Категория электроприемника</param>
      /// <returns>Режим работы</returns>
      public static ElWorkMode Convert(ElObjCategory category)
      {
         // Only fire-protection and reserve consumers get special modes; every other category,
         // including values added later, falls back to normal mode.
         switch (category)
         {
            case ElObjCategory.FIRE_PROTECTION:
               return ElWorkMode.FIRE_MODE;
            case ElObjCategory.RESERVE:
               return ElWorkMode.RESERVE_MODE;
            default:
               return ElWorkMode.NORMAL_MODE;
         }
      }
   }
}
