/*
 * Builds horizontal pipe views from TubeModel objects. CreateView asks the object factory for an
 * empty HorizontalTubeModelDwgView and copies the model's points into it, then CopyParamsToView
 * fills the shared pipe parameters through the base class and adds this view's own fields.
 * NoteSlope and NoteLevel are held on the creator, so every view it fills gets the same two texts.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Utils;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;

namespace Prisarix.Piping.Common.BuildingModel
{
	public sealed class HorizontalTubeModelDwgViewCreator : TubeModelDwgViewCreator
	{
		private readonly IWoObjectFactory _woObjectFactory;

		public HorizontalTubeModelDwgViewCreator()
		{
			_woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
		}
		
		public string NoteSlope { get; set; }
		
		public string NoteLevel { get; set; }

		protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
		{
			// Any other model object yields no view.
			if (!(modelObject is TubeModel tubeModel))
				return null;

			var HorizontalTubeModelDwgView = _woObjectFactory.CreateConnector(net, typeof(HorizontalTubeModelDwgView), null, false) as HorizontalTubeModelDwgView;
			if (HorizontalTubeModelDwgView == null)
				return null;

			HorizontalTubeModelDwgView.Points.AddRange(tubeModel.Points);
			return HorizontalTubeModelDwgView;
		}

		protected override void CopyParamsToView(ConnectorModel modelObject, ConnectorModelDwgView view)
		{
			base.CopyParamsToView(modelObject, view);

			if (view is HorizontalTubeModelDwgView HorizontalTubeModelDwgView)
			{
				HorizontalTubeModelDwgView.NoteSlope = NoteSlope;
				HorizontalTubeModelDwgView.NoteLevel = NoteLevel;

				if (modelObject is TubeModel tubeModel)
				{
					HorizontalTubeModelDwgView.IsGapSegment = tubeModel.IsGapSegment;
				}
			}
		}
	}
}
