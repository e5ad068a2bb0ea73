/*
 * Creates and fills the drawing view of a fixture element. CreateView makes a
 * TbFixtureElementModelDwgView for the model object's owner. CopyParamsToView copies the base
 * element parameters, then the fixture's code or short name, diameter, conventional pressure and
 * operating pressure.
 */
namespace Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators
{
    using Acad;
    using Acad.BuildingModel;
    using Prisarix.Piping.BuildingModel;
    using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;

    /// <summary>
    ///     Создатель примитивного объекта сантехнического элемента.
    /// </summary>
    public sealed class TbFixtureModelDwgViewCreator
        : TbElementModelDwgViewCreator
    {
        #region Constructors

        /// <summary>
        ///     Инициализирует экземпляр класса <see cref="TbFixtureModelDwgViewCreator" />.
        /// </summary>
        public TbFixtureModelDwgViewCreator(WoUgoData ugoData)
            : base(ugoData)
        {
        }

        #endregion

        #region

        protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
        {
            // The view is created for modelObject.Owner, not for modelObject itself.
            return CreateWoObject<TbFixtureElementModelDwgView>(net, modelObject.Owner);
        }

        protected override void CopyParamsToView(ElementModel modelObject, ElementModelDwgView view)
        {
            // If either the view or the model is not of the fixture type, nothing is copied, not
            // even the base parameters.
            if (!(view is TbFixtureElementModelDwgView dwgView) || !(modelObject is TbFixtureElementModel fixtureModel))
                return;

            // The base parameters are copied first, and only then the four fixture-specific
            // values.
            base.CopyParamsToView(modelObject, view);

            dwgView.CodeOrShortName = fixtureModel.CodeOrShortName;
            dwgView.Diameter = fixtureModel.Diameter;
            dwgView.ConventionalPressure = fixtureModel.ConventionalPressure;
            dwgView.OperatingPressure = fixtureModel.OperatingPressure;
        }

        #endregion
    }
}
