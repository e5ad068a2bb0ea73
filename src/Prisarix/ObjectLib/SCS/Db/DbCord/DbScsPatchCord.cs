using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Enums;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SCS.Db.DbCord;

[DataType(
   Name = "ScsPatchCord",
   Text = ObjectLibScsLocalizationDictionary.Патч_корды,
   Category = WireCommonLocalizationDictionary.Кабели_с_разными_разъѐмами_модуля_и_сбоки_на_кроссового_типа)]
public sealed class DbScsPatchCord : DbAcadDbData
{
   /// <summary>
   /// The object is stored in a static property, so the last call applies to every patch cord.
   /// </summary>
   public override void SetEmptyObject(IDbObject emptyObject)
   {
      EmptyObjRef = emptyObject;
   }

   /// <summary>
   /// Shared across all instances; null until SetEmptyObject is called.
   /// </summary>
   public static IDbObject? EmptyObjRef { get; private set; }

   #region 10.СВОЙСТВА, ПРОГРАММИРУЕМЫЕ ПОЛЬЗОВАТЕЛЕМ

   [PropertyOrder(190)]
   [DataFieldParent(
      Text = ObjectLibScsLocalizationDictionary.РазъемНа1_омКонце,
      Category = PlatformLocalizationDictionary.Тип)]
   public ScsPortType FirstPort { get; set; }

   [PropertyOrder(191)]
   [DataFieldParent(
      Text = ObjectLibScsLocalizationDictionary.РазъемНа2_омКонце,
      Category = PlatformLocalizationDictionary.Тип)]
   public ScsPortType SecondPort { get; set; }

   [PropertyOrder(194)]
   [DataFieldPrimitive(
      Text = WireCommonLocalizationDictionary.Рабочие_условия,
      Category = PlatformLocalizationDictionary.Тип,
      DefaultValue = CordTypeEnum.CUPRUM)]
   public CordTypeEnum EnvType
   {
      get => _envType;
      // Category is derived from EnvType, so changes go through SetCategoryChangedValue rather
      // than a plain assignment.
      set => SetCategoryChangedValue(ref _envType, value);
   }
   /// <summary>
   /// The initializer must stay equal to the attribute's DefaultValue, Interior.
   /// </summary>
   private CordTypeEnum _envType = CordTypeEnum.Interior;

   [PropertyOrder(195)]
   [DataFieldPrimitive(
      Text = PlatformLocalizationDictionary.Длина,
      Category = PlatformLocalizationDictionary.Тип,
      DefaultValue = 1)]
   public double DbLength { get; set; } = 1;

   [PropertyOrder(196)]
   [DataFieldParent(
      Text = WireCommonLocalizationDictionary.Тип_кабельной_системы,
      Category = PlatformLocalizationDictionary.Тип,
      HasResetMenuItem = true)]
   public ScsCableSystemType CableSystemType { get; set; }

   [PropertyOrder(198)]
   [DataFieldPrimitive(
      Text = WireCommonLocalizationDictionary.Количество_модулей_в_кабеле,
      Category = PlatformLocalizationDictionary.Тип)]
   public int CordCordCount { get; set; } = 8;

   [PropertyOrder(199)]
   [DataFieldPrimitive(
      Text = WireCommonLocalizationDictionary.Число_жил_кабеля_кабель_бухточный,
      Category = PlatformLocalizationDictionary.Тип)]
   public int CordPairCount { get; set; } = 4;

   [PropertyOrder(200)]
   [DataFieldPrimitive(
      Text = WireCommonLocalizationDictionary.Внешний_диаметр_мм_модуля,
      Category = PlatformLocalizationDictionary.Тип)]
   public double Diameter { get; set; }

   [PropertyOrder(201)]
   [DataFieldPrimitive(
      Text = PlatformLocalizationDictionary.Вес,
      Category = PlatformLocalizationDictionary.Тип)]
   public override string Mass { get; set; } = string.Empty;

   /// <summary>
   /// Example: Exterior gives the exterior prefix, then a backslash, then base.Category. Every
   /// other value uses the interior prefix.
   /// </summary>
   public override string Category
   {
      get
      {
         var str = string.Empty;
         if (EnvType == CordTypeEnum.Exterior)
         {
            str += WireCommonLocalizationDictionary.Внеш.GetLocalizedString();
         }
         else
         {
            str += WireCommonLocalizationDictionary.Внутр.GetLocalizedString();
         }

         // The backslash joins the prefix and base category into a two-level category path.
         str = str + "\\" + base.Category;
         return str;
      }
   }

   #endregion
}
