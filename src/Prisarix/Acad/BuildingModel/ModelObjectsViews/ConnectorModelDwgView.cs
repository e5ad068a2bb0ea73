using System.Collections.Generic;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Localization;
using Prisarix.Extensions;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Utils;
using Prisarix.Studio.DocCore;
using Prisarix.Utils.Point3d;
using System;
using JetBrains.Annotations;

namespace Prisarix.Acad.BuildingModel.ModelObjectsViews
{
    /*
     * Версии:
     * 2 - Добавлен OldNoteType ConnectorModel, для сохранения чертежей нового и старого состава с именем типа ConnectorModel;
     * 3 - Путей прокладки. Вместо поля Path добавлено поле NoteName [13.11.09]
     * 4 - Путей прокладки. Удалён OldNoteType ConnectorModel [16.01.09]
     * 5 - Добавлен список точек Points
     * 6 - Свойства Points и ViewParts сделаны записываемыми
     * 7 - Добавлена отметка, которая указывает, что из отрисовки трассы необходимо исключить
     * 8 - Использовался в установке металлоконструкций
    */

    /// <summary>
    /// Визоид трассы из программы модели здания
    /// </summary>
    [UgoType(107, Text = CadToolwareLocalizationDictionary.Трасса_МодельЗдания_, Version = 8, IsVisibleInUgoEditor = false)]
    [NoteTable(Text = CadToolwareLocalizationDictionary.Трасса_МодельЗдания_)]
    [OldNoteType("ConnectorModel")]
    public class ConnectorModelDwgView : AcadTrace, IBuildingModelObjectDwgView
    {
        /// <summary>
        /// Версия объекта
        /// </summary>
        public new const int Version = 8;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="net">Сеть</param>
        public ConnectorModelDwgView(IAcadNet net) : base(net)
        {
        }

        #region Реализация IBuildingModelObjectDwgView

        /// <summary>
        /// Видимые части трассы
        /// </summary>
        public List<IViewPart> ViewParts
        {
            // The getter never returns null. Before any assignment it returns a new empty list, so
            // adding to that list is lost.
            get => _viewParts ?? [];
            // The setter stores a copy, so later changes to the source list do not reach the view.
            set => _viewParts = [..value];
        }

        private List<IViewPart> _viewParts;

        /// <summary>
        /// Точки вершин трассы
        /// </summary>
        [UgoProperty(PrpType = PropertyType.pt_points)]
        public List<Point3d> Points
        {
            get => _points;
            // The setter copies the list, and a null value throws.
            set => _points = new List<Point3d>(value);
        }

        private List<Point3d> _points = [];

        /// <summary>
        /// Визуализировать трассу
        /// </summary>
        public void MoveToRealPosition(Point3d position)
        {
            // The first and last vertices are kept and moved to the end points, and every inner
            // vertex is replaced.
            var vertices = GetVertices();

            if (Points.Count > 0)
            {
                SetVertexPosition(0, Points[0]);
                SetVertexPosition(vertices.Length - 1, Points[Points.Count - 1]);
            }
            
            //Удаляем промежуточные точки
            if (vertices.Length > 2)
            {
                for (var i = 1; i < vertices.Length - 1; i++)
                {
                    // Index 1 is removed repeatedly because each removal shifts the next inner
                    // vertex into that slot. For example, 5 vertices take 3 removals and leave 2.
                    RemoveVertex(1);
                }
            }
		    
            //Добавляем промежуточные точки
		    if (Points.Count > 2)
            {
                for (var i = 1; i < Points.Count - 1; i++)
			    {
                    // The inner points are inserted in order after vertex 0, so the last vertex
                    // stays at the end.
                    AddVertex(i, Points[i]);
                }
            }
        }

        /// <summary>
        /// Получить точки стыковок трассы
        /// </summary>
        public List<Point3d> GetCpPoints()
        {
            if (Points.Count == 0)
            {
                return [];
            }

            // Only the two ends count as connection points; a single point yields that point
            // twice.
            return [Points[0], Points[Points.Count - 1]];
        }

        public override bool Show2DUgo => false;

        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            return ViewParts;
        }

        /// <summary>
        /// Имя трассы
        /// </summary>
        [UgoProperty]
        [NoteField(Text = PlatformLocalizationDictionary.__Наименование)]
        public string NoteName { get; set; }

        /// <summary>
        /// Текст выноски
        /// </summary>
        [UgoProperty]
        public string ToolTipString { get; set; }

        /// <summary>
        /// Получить текст для выноски объекта
        /// </summary>
        protected override string GetTooltipString()
        {
            return ToolTipString + GetExtensionsTooltipString();
        }

        protected override bool DoUpdateView => false;

        #endregion
    }
}
