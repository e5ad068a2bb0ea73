using System;
using System.Collections.Generic;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.Acad.BuildingModel.ModelObjectsViews
{
    /// <summary>
    /// Версии:
    /// 1 - версия ПУО 3 [по 03.03.2011] 
    /// 2 - непонятно, что за версия. Факт, что версия совпала с ПУО 3. [03.03.2011 по 04.03.2003] 
    /// 3 - версия ТС 1.0 [с 11.03.2003] 
    /// </summary>
    public abstract class ElementModelBaseDwgView : AcadNode, IBuildingModelObjectDwgView
    {
        private List<IViewPart> _viewParts;

        /// <summary>
        /// Версия объекта
        /// </summary>
        public new const int Version = 3;

        /// <summary>
        /// Конструктор
        /// </summary>
        protected ElementModelBaseDwgView(IAcadNet net) : base(net)
        {
        }

        #region IBuildingModelObjectDwgView realization

        /// <summary>
        /// Видимые части объекта
        /// </summary>
        public List<IViewPart> ViewParts
        {
            get
            {
                // The getter returns a fresh empty list when nothing is set, so items added to it
                // are not kept.
                if (_viewParts == null)
                {
                    return [];
                }
                return _viewParts;
            }
            set
            {
                // The setter stores a copy of the list passed in.
                _viewParts = [..value];
            }
        }

        /// <summary>
        /// Визуализировать вид объекта в соответсвии <paramref name="position"/> координатами
        /// </summary>
        /// <param name="position">Положение объекта</param>
        public void MoveToRealPosition(Utils.Point3d.Point3d position)
        {
            using (IObjectData objectData = GetDataAccess())
            {
                objectData.WoElement.Center = position;
                // Center3D is read back from Center so both hold the value the element stored.
                objectData.WoElement.Center3D = objectData.WoElement.Center;
            }
        }

        public override bool Show2DUgo => false;

        protected override bool DoUpdateView => false;

        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            return ViewParts;
        }

        protected override string GetTooltipString()
        {
            return ToolTipString;
        }

        /// <summary>
        /// Текст выноски элемента модели здания
        /// </summary>
        public abstract string ToolTipString { get; set; }


        /// <summary>
        /// Имя объекта
        /// </summary>
        public abstract string NoteName { get; set; }

        #endregion
    }
}
