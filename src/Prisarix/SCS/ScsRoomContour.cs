/*
 * Room contour on the plan: it marks itself as a master contour and carries the room's name,
 * description, environment, lighting and building attributes, which are exposed through the
 * property-order, property-grid and room-explication attributes. The constructor resolves an
 * IRoomContourConverter from the platform, and Load runs the base load before handing the contour
 * to that converter. Several obsolete metre-valued properties are thin views over
 * millimetre-backed ones, so both names always read the same stored value. Range checks in setters
 * never throw: an out-of-range value is simply dropped and the previous value stays.
 */
using System;
using JetBrains.Annotations;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.SCS
{
   using CAE.Localization;
   using CAE.Module.BuildingModel.RoomServices;
   using CAE.RoomsAndFloors;
   using CAE.RoomsAndFloors.Environment;
   using ObjectLib.ESN.LumRoomData;
   using Reflection;
   using Studio;
   using Studio.DocCore;
   using Studio.WPF.PropertyGrid;
   using Utils;

/// <summary>
/// Контер помещения.
/// Является мастер-контуром для связанного контура плана пола.
/// </summary>
   [Acad.UgoType(ScsObjectType.RoomContour,
      Text = CaeProjectLocalizationDictionary.ScsRoomContour,
      Version = 22,
      IsVisibleInUgoEditor = false,
      IsShowInPropPage = true)]
   [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
   [Obsolete]
   public sealed class ScsRoomContour: Acad.AcadContour
   {
      #region fields
      /// <summary>
      /// Resolved once per instance in the constructor and used only from Load, after the base has
      /// read the contour's data.
      /// </summary>
      readonly IRoomContourConverter _roomContourConverter;
      /// <summary>
      /// Backing value for NoiseLevel; it starts at 0 and only changes through a setter that
      /// refuses negative values.
      /// </summary>
      double _noiseLevel;
      /// <summary>
      /// Stored in millimetres; the initial 3000 mm reads back as 3 through the obsolete
      /// metre-valued RoomHeight. The RoomHeightMm setter only ever stores positive values here.
      /// </summary>
      private double _roomHeight = 3000;
      /// <summary>
      /// Starts at 0 and stays there until SquarePerWp is given a value of at least 1.
      /// </summary>
      private double _squarePerWp;
      #endregion

      /// <summary>Текущая версия объекта.</summary>
      public const int Version = 22;

      /// <summary>Номер помещения для НКУ</summary>
      [Reflection.PropertyOrder(102)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = CaeProjectLocalizationDictionary.ScsRoomContour_RoomDescription, Category = PlatformLocalizationDictionary.General)]
      [CAE.RoomsAndFloors.RoomExplField(Text = CaeProjectLocalizationDictionary.ScsRoomContour_RoomDescription)]
      public string RoomDescription
      {
         // Defaults to an empty string rather than null, so RoomDescriptionEx falls back to
         // RoomName until a description is entered.
         get;
         set;
      } = string.Empty;


      /// <summary>
      /// Free-text category that starts empty; unlike its neighbours it has no Reflection.Property
      /// or RoomExplField attribute.
      /// </summary>
      [Reflection.PropertyOrder(106)]
      [Acad.UgoProperty]
      public string RoomCategory
      {
         get;
         set;
      } = string.Empty;

      /// <summary>Данные по освещению.</summary>
      [Acad.UgoProperty]
      [RoomExplField(Text = WireCommonLocalizationDictionary.ScsRoomContour_LumRoomData)]
      [PropertyTabs(TabName = WireCommonLocalizationDictionary.LightingCalcInfo, Application = new[] { ApplicationTypeEnum.Electrica })]
      public ScsLumRoomData LumRoomData
      {
         // Each contour gets its own ScsLumRoomData instance, so the value is not null unless
         // something assigns null.
         get;
         set;
      } = new ScsLumRoomData();

      /// <summary>Категория взрывопожаробезопасности помещения.</summary>
      [Reflection.PropertyOrder(201)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.ScsRoomContour_EnvExplCategory, Category = WireCommonLocalizationDictionary.Environment)]
      [RoomExplField(Text = WireCommonLocalizationDictionary.ScsRoomContour_EnvExplCategory)]
      public EnvExplCategoryEnum EnvExplCategory
      {
         // Starts as Unknown until a category is chosen.
         get;
         set;
      } = EnvExplCategoryEnum.Unknown;

      [Reflection.PropertyOrder(202)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.EnvFireCategory, Category = WireCommonLocalizationDictionary.Environment)]
      [RoomExplField(Text = WireCommonLocalizationDictionary.EnvFireCategory)]
      public EnvFireCategoryEnum EnvFireCategory
      {
         get;
         set;
      } = EnvFireCategoryEnum.Unknown;


      /// <summary>
      /// Defaults to 20; no range check is applied on set.
      /// </summary>
      [Reflection.PropertyOrder(206)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.EnvTemperature, Category = WireCommonLocalizationDictionary.Environment)]
      [RoomExplField(Text = WireCommonLocalizationDictionary.EnvTemperature)]
      public double EnvTemperature
      {
         get;
         set;
      } = 20;

      /// <summary>
      /// Defaults to 100 and accepts any value.
      /// </summary>
      [Reflection.PropertyOrder(302)]
      [Acad.UgoProperty]
      public double EnvLumLl
      {
         get;
         set;
      } = 100;

      #region constructor
      /// <summary>
      /// IsMaster is set before anything else uses the object, and the converter is resolved here
      /// so that every instance already holds one when Load runs.
      /// </summary>
      public ScsRoomContour(Acad.IAcadNet net): base(net)
      {
         IsMaster = true;
         _roomContourConverter = CwPlatform.ResolveNotNull<IRoomContourConverter>();
      }
      #endregion

      #region base override
      /// <summary>
      /// The base must load first so that Convert sees the stored property values; calling the
      /// converter earlier would make it work on constructor defaults.
      /// </summary>
      public override void Load()
      {
         base.Load();
         _roomContourConverter.Convert(this);
      }
      #endregion

      #region public
      /// <summary>
      /// Имя помещения.
      /// <para>Отображается на плане, как текстовое значение, расположенное в центре помещения.</para>
      /// </summary>
      [Reflection.PropertyOrder(100)]
      [NoteField(Text = CaeProjectLocalizationDictionary.Prop_Room_Name)]
      [Reflection.Property(Text = CaeProjectLocalizationDictionary.Prop_Room_Name, Category = PlatformLocalizationDictionary.General)]
      [RoomExplField(Text = CaeProjectLocalizationDictionary.Prop_Room_Name)]
      public string RoomName
      {
         // The name lives in CircleText, the text drawn at the room centre.
         get { return CircleText; }
         set
         {
            // The setter writes CircleText and then TitleName before raising OnObjectChanged, so
            // listeners see both already updated. The getter reads only CircleText.
            CircleText = value;

            TitleName = value;
            OnObjectChanged();
         }
      }

      /// <summary>
      /// Индекс помещения, используется для построения плана НКУ и нумерации помещений.
      /// </summary>
      [Acad.UgoProperty]
      [RoomExplField(Text = CaeProjectLocalizationDictionary.ScsRoomContour_RoomIndex)]
      [Reflection.PropertyOrder(101)]
      [Reflection.Property(Text = CaeProjectLocalizationDictionary.ScsRoomContour_RoomIndex, Category = PlatformLocalizationDictionary.General, Application = new[] { ApplicationTypeEnum.Electrica })]
      public double RoomIndexD
      {
         // Plain double with no validation; it starts at 0.
         get; set;
      }

      [RoomExplField(Text = CaeProjectLocalizationDictionary.ScsProjectPropRoomDescription)]
      public string RoomDescriptionEx
      {
         // Worked case: with RoomDescription "" and RoomName "Office" this returns "Office"; once
         // a description is set, the description wins. A null RoomDescription takes the same
         // fallback path as an empty one.
         get
         {
            if (string.IsNullOrEmpty(RoomDescription))
            {
               return RoomName;
            }
            return RoomDescription;
         }
      }

      /// <summary>
      /// Площадь помещения в квадратных метрах.
      /// <para>Для измерения используется площадь (в квадратных миллиметрах) осевой ограждающей линии помещения, делёная на 10^6.</para>
      /// </summary>
      [Reflection.PropertyOrder(103)]
      [NoteField(Text = CaeProjectLocalizationDictionary.Prop_Room_Floor)]
      [Reflection.Property(Text = CaeProjectLocalizationDictionary.Prop_Room_Floor, Category = PlatformLocalizationDictionary.General, ReadOnly = true)]
      [RoomExplField(Text = CaeProjectLocalizationDictionary.Prop_Room_Area)]
      public double RoomArea
      {
         get
         {
            // 1000 squared is 10^6, the factor between square millimetres and square metres.
            const double koeff = 1000d;

            // Area 12,345,678 mm² gives 12.345678 m² and rounds to 12.35. Math.Round without a
            // MidpointRounding argument rounds exact midpoints to the even digit. The value is
            // recomputed on every read.
            return Math.Round(Area / (koeff * koeff), 2);
         }
      }

      /// <summary>
      /// Индекс здания - является целым значением сдвинутым влево на два разряда, либо -1, если контур не привязан к зданию.
      /// </summary>
      [Reflection.PropertyOrder(104)]
      [NoteField(Text = CaeProjectLocalizationDictionary.Prop_Room_Building)]
      [Reflection.Property(Text = CaeProjectLocalizationDictionary.Prop_Room_Building, Category = PlatformLocalizationDictionary.General, ReadOnly = true)]
      [RoomExplField(Text = CaeProjectLocalizationDictionary.Prop_Room_Building)]
      public int BuildingIndex
      {
         // Computed on each read by GetBuildingIndex, with nothing cached here.
         get { return GetBuildingIndex(); }
      }

      /// <summary>
      /// Номер этажа.
      /// </summary>
      [Reflection.PropertyOrder(105)]
      [NoteField(Text = CaeProjectLocalizationDictionary.Prop_Room_Height)]
      [Reflection.Property(Text = CaeProjectLocalizationDictionary.Prop_Room_Height, Category = PlatformLocalizationDictionary.General, ReadOnly = true)]
      [RoomExplField(Text = CaeProjectLocalizationDictionary.Prop_Room_Height)]
      public int RoomFloor
      {
         get
         {
            // The floor comes from the linked ScsFloorContour, if one exists.
            var contour = Acad.AreaObjectExtensions.GetContour<ScsFloorContour>(this);
            // With no linked floor contour the result is 0, which cannot be told apart from a real
            // floor numbered 0.
            return contour?.RoomFloor ?? 0;
         }
      }

      /// <summary>
      /// Высота помещения.
      /// </summary>
      [Acad.UgoProperty]
      [RoomExplField(Text = CaeProjectLocalizationDictionary.ScsRoomContour_RoomHeight)]
      [Obsolete]
      public double RoomHeight
      {
         // Metre view of RoomHeightMm: 3000 mm reads as 3. Setting 2.7 stores 2700, while setting
         // 0 or a negative value gives a non-positive millimetre value that RoomHeightMm ignores.
         get { return RoomHeightMm / 1000; }
         set { RoomHeightMm = value * 1000; }
      }

      /// <summary>
      /// Высота помещения.
      /// </summary>
      [Reflection.PropertyOrder(107)]
      [Reflection.Property(Text = CaeProjectLocalizationDictionary.ScsRoomContour_RoomHeightMm,
         Category = PlatformLocalizationDictionary.General,
         Description = CaeProjectLocalizationDictionary.ProjectRoom_RoomHeightMm_Prop_Description)]
      [RoomExplField(Text = CaeProjectLocalizationDictionary.ScsRoomContour_RoomHeightMm)]
      public double RoomHeightMm
      {
         // Abs is applied on read even though the setter stores only positive values.
         get { return Math.Abs(_roomHeight); }
         set
         {
            // Zero and negative values are ignored silently, and so is NaN, because NaN > 0 is
            // false.
            if (value > 0)
               _roomHeight = value;
         }
      }

      /// <summary>
      /// Признак необходимости визуализации прямоугольника помещения.
      /// </summary>
      [Reflection.PropertyOrder(303)]
      [Reflection.Property(Text = Acad.Localization.CadToolwareLocalizationDictionary.IsRectOnPlan, Category = Acad.Localization.CadToolwareLocalizationDictionary.IsRectOnPlan_Category, Visible = true)]
      public override bool IsRectOnPlan
      {
         // Overridden only to attach the property-grid attributes; both accessors defer entirely
         // to the base.
         get => base.IsRectOnPlan;

         set => base.IsRectOnPlan = value;
      }

      /// <summary>Категория помеещния</summary>
      /// <remarks>
      /// Зависимые значения параметров помещения устанавливаются при изменении категрии
      /// </remarks>
      [Reflection.PropertyOrder(200)]
      [Acad.UgoProperty]
      [Reflection.Property(Category = WireCommonLocalizationDictionary.Environment)]
      public EnvRoomCategoryEnum EnvRoomCategory
      {
         // No initializer, so it starts at the enum's default (zero) value; the getter and setter
         // do no other work.
         get;
         set;
      }

      /// <summary>
      /// Группа и подгруппа взрывоопасной смеси
      /// </summary>
      [Reflection.PropertyOrder(203)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.ENV_EXPLOSION_MIXTURE_CATEGORY, Category = WireCommonLocalizationDictionary.Environment)]
      [RoomExplField(Text = WireCommonLocalizationDictionary.ENV_EXPLOSION_MIXTURE_CATEGORY)]
      public ObjectLib.WireCommon.Db.DbEnvironment.EnvExplosionMixtureCategoryEnum EnvExplosionMixtureCategory
      {
         // Like the other environment enums below, it starts at the enum's zero value.
         get;
         set;
      }
      /// <summary>Группа оборудования по воздействию окружающей среды</summary>
      [Reflection.PropertyOrder(204)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.ENV_EXPLOSION_MIXTURE_GROUP, Category = WireCommonLocalizationDictionary.Environment)]
      [RoomExplField(Text = WireCommonLocalizationDictionary.ENV_EXPLOSION_MIXTURE_GROUP)]
      public ObjectLib.WireCommon.Db.DbEnvironment.EnvExplosionMixtureGroupEnum EnvExplosionMixtureGroup
      {
         get;
         set;
      }
      /// <summary>Характер окружающей среды</summary>
      /// <remarks>В соответствии со стандартами IEC, CENELEC, DIN, BS и ГОСТ 30852.11</remarks>
      [Reflection.PropertyOrder(205)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.ENV_SURROUNDING, Category = WireCommonLocalizationDictionary.Environment)]
      [RoomExplField(Text = WireCommonLocalizationDictionary.ENV_SURROUNDING)]
      public EnvSurroundingEnum EnvSurrounding
      {
         get;
         set;
      }

      [Reflection.PropertyOrder(300)]
      [Acad.UgoProperty]
      public ObjectLib.WireCommon.BuildingModel.Environment.EnvLightLookCategoryEnum EnvLightLookCategory
      {
         // Unlike the neighbouring environment properties, it has no Reflection.Property or
         // RoomExplField attribute.
         get;
         set;
      }

      /// <summary>Уровень шума</summary>
      [Reflection.PropertyOrder(401)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.Environment_NoiseLevel, Category = WireCommonLocalizationDictionary.LightCalculation, Application = new[] { ApplicationTypeEnum.Electrica })]
      [RoomExplField(Text = WireCommonLocalizationDictionary.Environment_NoiseLevel_Text)]
      public double NoiseLevel
      {
         get
         {
            // Always non-negative, because only the setter below writes the backing field.
            return _noiseLevel;
         }
         set
         {
            // Negative input is dropped and the old level kept; 0 is accepted. NaN is also
            // dropped, because NaN >= 0 is false.
            if (value >= 0) _noiseLevel = value;
         }
      }

      /// <summary>Признак "Наличие фальшпола"</summary>
      [Reflection.PropertyOrder(401)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.Environment_RaisedFloor, Category = PlatformLocalizationDictionary.Additional)]
      public bool HasRaisedFloor
      {
         // Independent of RaisedFloorHeightMm: a height can be stored while this flag is false.
         get;
         set;
      }

      /// <summary>Признак "Наличие фальшпотолка"</summary>
      [Reflection.PropertyOrder(403)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.Environment_RaisedCeil, Category = PlatformLocalizationDictionary.Additional)]
      public bool HasRaisedCeil
      {
         get;
         set;
      }

      /// <summary>Высота пола</summary>
      /// <remarks>В метрах.</remarks>
      [Acad.UgoProperty]
      [Obsolete]
      public double RaisedFloorHeight
      {
         // Metre view over RaisedFloorHeightMm: 0.3 stores 300, and 300 mm reads back as 0.3. No
         // range check is applied, so negative values pass through.
         get { return RaisedFloorHeightMm / 1000; }
         set { RaisedFloorHeightMm = value * 1000; }
      }

      /// <summary>Высота подвеса</summary>
      [Reflection.PropertyOrder(402)]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.Environment_RaisedFloorHeightMm, Category = PlatformLocalizationDictionary.Additional)]
      public double RaisedFloorHeightMm
      {
         // Plain millimetre value with no validation; it starts at 0.
         get;
         set;
      }

      /// <summary>Высота подвеса</summary>
      /// <remarks>В метрах</remarks>
      [Acad.UgoProperty]
      [Obsolete]
      public double RaisedCeilHeight
      {
         // Metre view over RaisedCeilHeightMm with the same factor of 1000 and no range check.
         get { return RaisedCeilHeightMm / 1000; }
         set { RaisedCeilHeightMm = value * 1000; }
      }

      /// <summary>Высота подвеса</summary>
      [Reflection.PropertyOrder(404)]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.Environment_RaisedCeilHeightMm, Category = PlatformLocalizationDictionary.Additional)]
      public double RaisedCeilHeightMm
      {
         // Starts at 0 and is independent of the HasRaisedCeil flag.
         get;
         set;
      }

      /// <summary>Признак "Наличие противопожарного оповещения"</summary>
      [Reflection.PropertyOrder(405)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.Environment_HasFireNotification, Category = PlatformLocalizationDictionary.Additional, Visible = false)]
      public bool HasFireNotification
      {
         // Shares its display text key with TypeOfFireNotification, and both are marked Visible =
         // false for the property grid.
         get;
         set;
      }

      /// <summary>Тип противопожарного оповещения</summary>
      [Reflection.PropertyOrder(406)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.Environment_HasFireNotification, Category = PlatformLocalizationDictionary.Additional, Visible = false)]
      public ScsTypeOfFireNotification TypeOfFireNotification
      {
         get;
         set;
      }

      /// <summary>Признак "Наличие системы пожаротушения"</summary>
      [Reflection.PropertyOrder(407)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.Environment_HasFireFightingSystem, Category = PlatformLocalizationDictionary.Additional)]
      public bool HasFireFightingSystem
      {
         // Plain flag with no dependent logic in this class.
         get;
         set;
      }

      /// <summary>Норматив Вт/м2</summary>
      /// <remarks>Значение является положительным. Используется при аудите проекта для рассчета потребляемой мощности освещения на площадь помещения</remarks>
      [Reflection.PropertyOrder(600)]
      [Acad.UgoProperty]
      [Reflection.Property(Text = WireCommonLocalizationDictionary.PowerNorm, Description = WireCommonLocalizationDictionary.PowerNormDescr, Category = WireCommonLocalizationDictionary.LightCalculation)]
      public double SquarePerWp
      {
         // Reads 0 until a value of at least 1 has been accepted.
         get { return _squarePerWp; }
         set
         {
            // Any value below 1, including 0, 0.5 and negatives, leaves the previous value in
            // place. Setting 10 stores 10, and a later 0.5 keeps 10.
            if (value < 1)
               return;

            _squarePerWp = value;
         }
      }
      #endregion
   }
}
