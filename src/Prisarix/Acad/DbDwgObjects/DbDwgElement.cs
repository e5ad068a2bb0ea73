/*
 * Represents a database element as an AcadNode registered under UgoType id 126 and hidden from the
 * UGO editor. Its graphics come from an IDbGraphicProvider assigned from outside. The default view
 * is a sphere, and it shows no 2D UGO and does no view updates. Changes to position and 3D mode go
 * through the base class's data access object, and coordinate-system changes go through the base
 * class's coordinate helpers. The tooltip shown on hover is the stored ToolTipString property.
 */
using System;
using System.Collections.Generic;

using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Localization;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.DbDwgObjects
{
    /// <summary>
    ///     Элемент базы данных
    /// </summary>
    [UgoType(126, Text = CadToolwareLocalizationDictionary.ЭлементыБазыДанных, Version = 3, IsVisibleInUgoEditor = false)]
    public sealed class DbDwgElement : AcadNode
    {
        /// <summary>
        /// Holds the same value, 3, as the Version argument of the UgoType attribute on the class.
        /// </summary>
        public const int Version = 3;

        public DbDwgElement(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Провайдер графики объекта
        /// </summary>
        public IDbGraphicProvider GraphicProvider
        {
            // The DbGraphicProvider override returns this unchanged, so it stays null until a
            // caller assigns it.
            get;
            set;
        }

        #region Overrides of AcadObject

        protected override bool DoUpdateView => false;

        protected override IDbGraphicProvider DbGraphicProvider => GraphicProvider;

        public override bool Show2DUgo => false;

        /// <summary>
        ///     Графическое отображение согласно умолчанию
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            // The default view is one SphereViewPart built from the origin, 5.0 and an empty
            // string.
            var viewPart = new SphereViewPart(new Point3d(0d, 0d, 0d), 5.0, string.Empty);

            return new List<IViewPart>
                   {
                       viewPart
                   };
        }

        #endregion

        /// <summary>
        ///     Перемещает объект в указанную точку
        /// </summary>
        public void MoveToRealPosition(Point3d position)
        {
            // Edits go through the data access object, which is disposed when the block ends.
            using (IObjectData objectData = GetDataAccess())
            {
                objectData.WoElement.Center   = position;
                // Center3D is copied from Center after that assignment, so both end up holding the
                // given position.
                objectData.WoElement.Center3D = objectData.WoElement.Center;
            }
        }

        public void SetPermanent3DMode()
        {
            // The wrapper is cast to IWoWorker, so a wrapper of any other type throws
            // InvalidCastException.
            using (IObjectData objectData = GetDataAccess())
            {
                ((IWoWorker)objectData.Wrapper).Permanent3DMode = true;
            }
        }

        /// <summary>
        /// Public wrappers over the base class's GetCoordSystem and SetCoordSystem, taking the
        /// origin followed by the x, y and z axes.
        /// </summary>
        public void GetCoordinateSystem(out Point3d pos, out Point3d xAxis, out Point3d yAxis, out Point3d zAxis)
        {
            GetCoordSystem(out pos, out xAxis, out yAxis, out zAxis);
        }

        public void SetCoordinateSystem(Point3d pos, Point3d xAxis, Point3d yAxis, Point3d zAxis)
        {
            SetCoordSystem(pos, xAxis, yAxis, zAxis);
        }

        #region Properties

        /// <summary>
        ///     Свойство ToolTipString
        /// </summary>
        /// <inheritdoc cref="GetTooltipString" path="/returns" />
        [UgoProperty]
        public string ToolTipString
        {
            get;
            set;
        }

        [UgoProperty]
        public int SpaceId
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        ///     Получить всплывающую подсказку при наведении курсора на объект
        /// </summary>
        /// <returns>
        /// Всплывающая подсказка
        /// </returns>
        protected override string GetTooltipString()
        {
            // Returns the stored property with no fallback, so an unset tooltip is null.
            return ToolTipString;
        }
    }
}
