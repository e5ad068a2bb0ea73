/*
 * Room view placed in the drawing by RoomModelDwgViewCreator. It keeps a private copy of its view
 * parts and supplies them as its default graphics. It stores its position as the element center
 * and has no connection points.
 */
using System.Collections.Generic;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Localization;
using Prisarix.Utils;
using Prisarix.Studio.DocCore;
using Prisarix.Utils.Point3d;
using System;
using JetBrains.Annotations;

namespace Prisarix.Acad.BuildingModel.ModelObjectsViews
{
    /// <summary>
    /// Вид помещения привязки
    /// </summary>
    [UgoType(116, Text = CadToolwareLocalizationDictionary.Комната_МодельЗдания_, Version = RoomModelDwgView.Version, IsVisibleInUgoEditor = false)]
    public sealed class RoomModelDwgView : AcadNode, IBuildingModelObjectDwgView
    {
        /// <summary>
        /// Stays null until ViewParts is assigned.
        /// </summary>
        private List<IViewPart> _viewParts;

        /// <summary>
        /// Версия
        /// </summary>
        public new const int Version = 3;

        /// <summary>
        /// Конструктор
        /// </summary>
        public RoomModelDwgView(IAcadNet net) : base(net)
        {
        }

        protected override bool DoUpdateView => false;

        public override bool Show2DUgo => false;

        /// <summary>
        /// The graphics drawn by default are exactly the parts assigned through ViewParts.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            return ViewParts;
        }

        protected override string GetTooltipString()
        {
            return ToolTipString;
        }

        /// <summary>
        /// Позиция объекта в схеме
        /// </summary>
        public Point3d Position
        {
            get
            {
                // The data access object is disposed after the center is read.
                using (IObjectData objectData = GetDataAccess())
                {
                    return objectData.WoElement.Center;
                }
            }
        }

        #region Реализация IBuildingModelObjectDwgView

        /// <summary>
        /// Видимые части помещения
        /// </summary>
        public List<IViewPart> ViewParts
        {
            // Before any assignment each read returns a new empty list, so items added to it are
            // not kept.
            get => _viewParts ?? [];
            // Copies the incoming list; the parts themselves stay shared with the caller.
            set => _viewParts = [..value];
        }

        /// <summary>
        /// Визуализировать помещение
        /// </summary>
        public void MoveToRealPosition(Point3d position)
        {
            using (IObjectData objectData = GetDataAccess())
            {
                objectData.WoElement.Center = position;
                // Center3D takes the value just stored in Center, so both hold the same position.
                objectData.WoElement.Center3D = objectData.WoElement.Center;
            }
        }

        /// <summary>
        /// Получить точки стыковок помещения
        /// </summary>
        public List<Point3d> GetCpPoints()
        {
            // A room offers no points for connectors to attach to.
            return [];
        }

        /// <summary>
        /// Текст выноски
        /// </summary>
        public string ToolTipString { get; set; }

        /// <summary>
        /// Имя объекта
        /// </summary>
        public string NoteName { get; set; }

        #endregion
    }
}
