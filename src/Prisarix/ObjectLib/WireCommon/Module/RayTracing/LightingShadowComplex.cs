/*
 * Defines a lighting shadow complex that pairs a source drawing entity with a LightingShadowObject
 * equivalent. Its complex object list holds the source entity at index 0 and the equivalent at
 * index 1, in the order LightingShadowingService creates them. The complex covers a vertical band
 * from HeightDownMm to HeightDownMm plus HeightMm, so 500 and 2500 give ShadowBottomMm 500 and
 * ShadowTopMm 3000. Whether the source entity is planar, as the CAD draw manager reports, decides
 * which id is used for shadowing and how the 3D view is built. Recalculating the view refreshes
 * the child LightingShadowObject, whose default view parts come from Get3DViews.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.ViewParts;
using Prisarix.Acad.RayTracing;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Module.RayTracing
{
    /// <summary>
    /// Освещенность
    /// </summary>
    [UgoType(Code.LightingShadow, Text = WireCommonLocalizationDictionary.LightingShadowShadowComplex, Version = 3, IsVisibleInUgoEditor = false)]
    public sealed class LightingShadowComplex : AcadComplex, IAreaObjectShadowComplex
    {
        /// <summary>
        /// Номер версии
        /// </summary>
        public const int Version = 3;

        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="net"></param>
        public LightingShadowComplex(IAcadNet net)
            : base(net)
        {
        }
        
        /// <summary>
        /// Наименование
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = WireCommonLocalizationDictionary.SpecificationModelDescription, Category = PlatformLocalizationDictionary.Other, Description = WireCommonLocalizationDictionary.SpecificationModelDescriptionDescription)]
        public string Label
        {
            // Label is another name for TitleName; reads and writes go straight through to it.
            get { return TitleName; }
            set { TitleName = value; }
        }
        
        
        /// <summary>
        /// Высота
        /// </summary>
        [UgoProperty]
        [Obsolete]
        public double Height
        {
            // Obsolete metre-based wrapper over HeightMm: setting 2.5 stores 2500, and a stored
            // 2500 reads back as 2.5.
            get { return HeightMm / 1000; }
            set { HeightMm = value * 1000; }
        }

        /// <summary>
        /// Высота
        /// </summary>
        [PropertyOrder(201)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsLightingShadowComplexArePlanar))]
        [Property(Text = PlatformLocalizationDictionary.BimObjectHeightMM, Category = PlatformLocalizationDictionary.GeometryParameters)]
        public double HeightMm { get; set; }

        /// <summary>
        /// Отступ от пола снизу
        /// </summary>
        [UgoProperty]
        [Obsolete]
        public double HeightDown
        {
            // Metre-based wrapper over HeightDownMm, converted the same way as Height.
            get { return HeightDownMm / 1000; }
            set { HeightDownMm = value * 1000; }
        }

        /// <summary>
        /// Отступ от пола снизу [мм]
        /// </summary>
        [PropertyOrder(202)]
        [Property(Text = PlatformLocalizationDictionary.BimObjectIndentationFromBottomMm, Category = PlatformLocalizationDictionary.GeometryParameters)]
        public double HeightDownMm { get; set; }

        /// <summary>
        /// Сущность является поверхностью
        /// </summary>
        [Property(Text = "IsPlanar", ReadOnly = true, Visible = false)]
        public bool IsPlanar => CwPlatform.ResolveNotNull<Prisarix.Acad.Interop.NativeComponent.ICwCadDrawManager>().IsEntityPlanar(EntityId);

        /// <summary>
        /// Получает идентификатор объекта, породившего освещенность
        /// </summary>
        public ObjectId EntityId
        {
            // IsPlanar resolves the draw manager from the platform and queries it with this id on
            // every read, so its value is not cached.
            get { return GetComplexObjList()[0]; }
        }

        /// <summary>
        /// Получает идентификатор сущности составляющей эквивалент
        /// </summary>
        public ObjectId ObjectId
        {
            get { return GetComplexObjList()[1]; }
        }

        /// <summary>
        /// Получить ID-шник объекта для перехвата
        /// </summary>
        /// <returns></returns>
        public ObjectId GetShadowObjectId()
        {
            // A planar source is represented by its equivalent object, a non-planar one by the
            // source entity itself.
            if(IsPlanar)
                return ObjectId;
            return EntityId;
        }

        /// <summary>
        /// Получить ID-шник объекта, порождающего контуры
        /// </summary>
        /// <returns></returns>
        public ObjectId GetPlanContourId()
        {
            // Plan contours always come from the source entity, whatever IsPlanar returns.
            return EntityId;
        }

        /// <summary>
        /// Нижний уровень трассы
        /// </summary>
        public double ShadowBottomMm { get { return HeightDownMm; } }
        /// <summary>
        /// Верхний уровень трассы
        /// </summary>
        public double ShadowTopMm { get { return HeightDownMm + HeightMm; } }

        protected override string GetTooltipString()
        {
            return WireCommonLocalizationDictionary.LightingShadowShadowComplex.GetLocalizedString();
        }

        #region AcadObject members
        
        /// <summary>
        /// Private millimetre aliases used when building the 3D view.
        /// </summary>
        private double AcadHeight
        {
            get { return HeightMm; }
        }
        private double AcadHeightDown
        {
            get { return HeightDownMm; }
        }

        #endregion
        
        /// <summary>
        /// Базовая точка комплекса объекта
        /// </summary>
        public override Point3d AreaPosition => ComplexPosition;
        
        

        /// <summary>
        /// Представление объекта
        /// </summary>
        public IEnumerable<IViewPart> Get3DViews()
        {
            // A non-planar source yields no view parts; instead only the complex position is moved
            // to the bottom height.
            var viewParts = new List< IViewPart >();
            if (!IsPlanar)
            {
                Update3DEntityView();
                return viewParts;
            }
            // The planar source entity is shown as a single view part based at HeightDownMm,
            // spanning HeightMm and placed on the complex's layer.
            var view = new AcadEntityViewPart(new Point3d(0, 0, AcadHeightDown), AcadHeight, EntityId, true, 0, 0, 0)
            {
                LayerName = LayerName
            };
            viewParts.Add(view);
            return viewParts;
        }

        private void Update3DEntityView()
        {
            // Keeps X and Y and replaces Z, so with HeightDownMm 500 a position (10, 20, 0)
            // becomes (10, 20, 500).
            ComplexPosition = new Point3d(ComplexPosition.X, ComplexPosition.Y, AcadHeightDown);
        }

        /// <summary>
        /// Действия при пересчете представлений объекта
        /// </summary>
        protected override void OnRecalcView()
        {
            // Does nothing when the complex has no LightingShadowObject child.
            GetChild<LightingShadowObject>()?.UpdateView();
        }
    }
}
