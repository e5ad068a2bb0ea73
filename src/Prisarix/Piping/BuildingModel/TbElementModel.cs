/*
 * Builds and draws the graphics of an element placed in a building. TbElementModelDwgViewCreator
 * holds a note level, a fixture flag and a 2D redraw callback. It creates a TbElementModelDwgView
 * for a model object's owner, and CopyParamsToView copies those three values onto that view after
 * the base copy. The view keeps IsFixture and NoteLevel as UGO properties, and NoteLevel is also a
 * note field. The view hands its whole 2D redraw to the callback it was given.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.PipingDB.Localization;
using Prisarix.Piping.Common;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Studio.DocCore;
using Prisarix.Kit;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;

namespace Prisarix.Piping.BuildingModel
{
    /// <summary>
    /// Графика элемента, расположенного в здании
    /// </summary>
    public class TbElementModelDwgViewCreator : ElementModelDwgViewCreator, ITbBuildingModelObject
    {
        public TbElementModelDwgViewCreator()
        {
        }

        /// <summary>
        /// Passes the UGO data to the base creator; the three extra settings keep their defaults
        /// until assigned.
        /// </summary>
        public TbElementModelDwgViewCreator(WoUgoData ugoData)
            : base(ugoData)
        {
        }

        protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
        {
            // The view is created against the model object's Owner, not against the model object
            // itself.
            return CreateWoObject<TbElementModelDwgView>(net, modelObject.Owner);
        }

        public string NoteLevel { get; set; }

        public bool IsFixture { get; set; }

        /// <summary>
        /// Handed on to each view in CopyParamsToView; unlike NoteLevel and IsFixture it carries no
        /// UgoProperty mark.
        /// </summary>
        public Action<TbElementModelDwgView> Redraw2DAction { get; set; }

        protected override void CopyParamsToView(ElementModel modelObject, ElementModelDwgView view)
        {
            base.CopyParamsToView(modelObject, view);
            var piping3dModelView = view as TbElementModelDwgView;
            // A view of any other type still gets the base parameters, but none of the three
            // values below.
            if (piping3dModelView == null)
            {
                return;
            }
            piping3dModelView.Redraw2DAction = Redraw2DAction;
            piping3dModelView.IsFixture = IsFixture;
            piping3dModelView.NoteLevel = NoteLevel;
        }
    }

    /// <summary>
    /// Графика элемента, расположенного в здании
    /// </summary>
    [UgoType(
        Code = 6510,
        Text = PipingCommonLocalizationDictionary.Элемент_Модель_,
        Version = TbElementModelDwgView.Version,
        IsVisibleInUgoEditor = true
        )]
    [NoteTable(Text = PipingCommonLocalizationDictionary.Оборудование_3DМодель_)]
    [OldNoteType("TbElementModel")]
    public class TbElementModelDwgView : ElementModelDwgView, ITbBuildingModelObject
    {
        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 7;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="TbElementModelDwgView"/>.
        /// </summary>
        /// <param name="net"></param>
        public TbElementModelDwgView(IAcadNet net) : base(net)
        {
        }

        [UgoProperty]
        public bool IsFixture { get; set; }

        [UgoProperty]
        [NoteField(Text = CadToolwareLocalizationDictionary.Отметка)]
        public string NoteLevel { get; set; }

        public Action<TbElementModelDwgView> Redraw2DAction { get; set; }

        protected override void Redraw2D()
        {
            // With no callback set, this override draws nothing, and it does not fall back to any
            // base 2D drawing.
            Redraw2DAction?.Invoke(this);
        }
    }
}
