using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Localization;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using Prisarix.Studio.DocCore;
using System;
using JetBrains.Annotations;

namespace Prisarix.Acad.BuildingModel.ModelObjectsViews
{
    /*
     * Версии:
     * 2 - Вид типа графического объекта-оборудования из программы модели здания
     * 3 - В файле есть параметр "Признак того, что оборудование, которое относится к УГО этого объекта, не включать в схему"
     * 4 - Добавлены поля StretchSizeX и StretchSizeY - для возможности растяжения графических объектов вдоль осей
     * 5 - Добавлено поле IsNeedStretch - признак необходимости растяжения объекта вдоль осей
     * 6 - Добавлено поле ExcludeFromAcsoScheme - признак того, что объект не отображается в cхеме окружения ACSO
     * 7 - Добавлен OldNoteType, устранена версия, добавлено поле Position так как в некоторых объектках без него не было расположения
    */

    /// <summary>
    /// Вид оборудования
    /// </summary>
    [UgoType(108, Text = CadToolwareLocalizationDictionary.Оборудование_МодельЗдания_, Version = 7, IsVisibleInUgoEditor = false)]
    [NoteTable(Text = CadToolwareLocalizationDictionary.Оборудование_МодельЗдания_)]
    [OldNoteType("ElementModel")]
    public class ElementModelDwgView : ElementModelBaseDwgView, IStretchObject
    {
        /// <summary>
        /// Версия объекта
        /// </summary>
        public new const int Version = 7;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ElementModelDwgView(IAcadNet net) : base(net)
        {
        }

        #region Элемент оборудования realization

        /// <summary>
        /// Добавляет новый cp у объекта
        /// </summary>
        /// <param name="i">Индекс cp</param>
        /// <param name="pos">Координаты cp</param>
        public void AddNewConnectionPoint(int i, Utils.Point3d.Point3d pos)
        {
            using (IObjectData objectData = GetDataAccess())
            {
                objectData.WoLinks.AddConnectionPoint(pos, ConnectionType.ct_None, i);
            }
        }

        protected internal override BoundBox3d GetBoundBox()
        {
            // Without given bounds an empty box is returned.
            return ElementBoundBox ?? new BoundBox3d();
        }
        #endregion

        /// <summary>
        /// Границы элемента
        /// </summary>
        [CanBeNull]
        public BoundBox3d ElementBoundBox { get; set; }

        /// <summary>
        /// Позиция объекта в схеме
        /// </summary>
        public Utils.Point3d.Point3d Position
        {
            get
            {
                using (IObjectData objectData = GetDataAccess())
                {
                    return objectData.WoElement.Center;
                }
            }
        }

        public void Rotate(Utils.Point3d.Point3d rotation)
        {
            // Only the XY projection of the rotation sets the first turn, about Z. A zero
            // projection, such as a vertical vector, falls back to the X axis.
            var axisXPostDeviation = new Utils.Point3d.Point3d(rotation.X, rotation.Y, 0);
            if (axisXPostDeviation == Utils.Point3d.Point3d.Zero)
            {
                axisXPostDeviation = Utils.Point3d.Point3d.AxeX;
            }

            var rotationAngle = MathUtils.AngleBetweenVectors(axisXPostDeviation, Utils.Point3d.Point3d.AxeX, new Utils.Point3d.Point3d(0, 0, -1));
            Rotate(rotationAngle, Utils.Point3d.Point3d.AxeZ);
            // The second turn tilts from the projection to the full vector, about the horizontal
            // axis perpendicular to that projection.
            var rotationAngle2 = MathUtils.AngleBetweenVectors(new Utils.Point3d.Point3d(rotation.X, rotation.Y, rotation.Z), axisXPostDeviation, axisXPostDeviation.GetRotated(Utils.Point3d.Point3d.AxeZ, -MathUtils.Degree90InRadian));
            Rotate(rotationAngle2, axisXPostDeviation.GetRotated(Utils.Point3d.Point3d.AxeZ, MathUtils.Degree90InRadian));
        }

        #region Реализация интерфейса IObjectView

        /// <summary>
        /// Текст выноски
        /// </summary>
        [UgoProperty]
        public override string ToolTipString { get; set; }

        /// <summary>
        /// Имя объекта
        /// </summary>
        [UgoProperty]
        [NoteField(Text = PlatformLocalizationDictionary.__Наименование)]
        public override string NoteName { get; set; }

        #endregion

        #region Реализация IStretchObject

        [UgoProperty]
        public double StretchSizeX { get; set; }

        [UgoProperty]
        public double StretchSizeY { get; set; }

        [UgoProperty]
        public bool IsNeedStretch { get; set; }

        [UgoProperty]
        public bool ExcludeFromAcsoScheme { get; set; }

        #endregion
    }
}
