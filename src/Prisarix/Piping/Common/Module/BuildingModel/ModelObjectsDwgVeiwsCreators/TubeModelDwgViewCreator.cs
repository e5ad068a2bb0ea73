/*
 * Creates drawing views for pipes and fills their notes. CopyParamsToView copies the note strings
 * that SetPipeData stores, so SetPipeData must run before views are filled; until it does, those
 * notes are null. NoteSlopeOrientation and IsFixture are set on the creator and copied into every
 * view it fills, so the creator holds one pipe's settings at a time, and they must be updated
 * between pipes.
 */
namespace Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators
{
    using System.Collections.Generic;
    using Acad;
    using Acad.BuildingModel;
    using Prisarix.Extensions;
    using Prisarix.Kit.Doc_Core.NoreCore;
    using Prisarix.Piping.Common.BuildingModel;
    using Prisarix.WS.DbObjects;
    using Utils;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;

    /// <summary>
    ///     Создатель примитивного объекта сантехнической трубы.
    /// </summary>
    public class TubeModelDwgViewCreator
        : ConnectorModelDwgViewCreator, ITbBuildingModelObject
    {
        #region Fields

        /// <summary>
        /// Resolved from the platform in the constructor and used by CreateView to create the
        /// connector view.
        /// </summary>
        private readonly IWoObjectFactory _woObjectFactory;

        #endregion

        #region Constructors

        /// <summary>
        ///     Инициализирует экземпляр класса <see cref="TubeModelDwgViewCreator" />.
        /// </summary>
        public TubeModelDwgViewCreator()
        {
            _woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The formatted pipe diameter, or "-". Only SetPipeData sets this value.
        /// </summary>
        private string NoteDiameter { get; set; }

        private string NoteOutDiameter { get; set; }

        private string NoteWallSize { get; set; }

        /// <summary>
        /// Copied unchanged into each view filled after it is set.
        /// </summary>
        public LeftModeType NoteSlopeOrientation { get; set; }

        public bool IsFixture { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// A null pipe sets all three notes to "-", so the views show "-" for diameter, outer
        /// diameter and wall thickness.
        /// </summary>
        public void SetPipeData(DbPipe pipe)
        {
            if (pipe != null)
            {
                // DoubleParser turns each numeric value into the text shown in the drawing notes.
                NoteDiameter = DoubleParser.ToString(pipe.Diameter);

                NoteOutDiameter = DoubleParser.ToString(pipe.OutDiameter);

                NoteWallSize = DoubleParser.ToString(pipe.WallThickness);
            }
            else
            {
                NoteDiameter = "-";

                NoteOutDiameter = "-";

                NoteWallSize = "-";
            }
        }

        #endregion

        #region

        protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
        {
            // Models that are not a TubeModel get no view, and null is returned.
            if (!(modelObject is TubeModel tubeModel))
                return null;

            // The as cast gives null if the factory returns some other type, and that null is
            // returned below.
            var view = _woObjectFactory.CreateConnector(net, typeof(TubeModelDwgView)) as TubeModelDwgView;

            if (view == null)
                return null;

            // The tube model's points are appended to the new view's point list.
            view.Points.AddRange(tubeModel.Points);

            return view;
        }

        protected override void CopyParamsToView(ConnectorModel modelObject, ConnectorModelDwgView view)
        {
            // Unlike in the fixture creator, the base parameters are copied before the type check.
            // They reach the view even when the model or view is not a tube.
            base.CopyParamsToView(modelObject, view);

            if (!(view is TubeModelDwgView dwgView) || !(modelObject is TubeModel tubeModel))
                return;

            dwgView.NoteDiameter = NoteDiameter;

            dwgView.NoteOutDiameter = NoteOutDiameter;

            dwgView.NoteWallSize = NoteWallSize;

            // SystemId comes from the model, while the notes, slope orientation and IsFixture come
            // from this creator's own state.
            dwgView.SystemId = tubeModel.SystemId;

            dwgView.NoteSlopeOrientation = NoteSlopeOrientation;

            dwgView.IsFixture = IsFixture;
        }

        #endregion
    }
}
