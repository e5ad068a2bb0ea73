using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.IfcTools
{
    /// <summary>
    /// Turns the model objects of a plan into IFC products of one model. <see cref="Setup"/> gives
    /// the model and building before the objects are made, <see cref="ResetSetup"/> forgets them.
    /// </summary>
    internal interface IIfcObjectFactory
    {
        /// <summary>
        /// Generator of the property sets attached to the products.
        /// </summary>
        IIfcPropertiesGenerator PropertiesGenerator { get; }

        /// <summary>
        /// Makes the IFC product of <paramref name="buildingModelObject"/>, attaches it to the
        /// building hierarchy and to its systems; a failure is logged in the model, not thrown.
        /// </summary>
        void CreateIfcObjectByModelObject(IAcadNet net, IfcSystemAttacher systemAttacher, IBuildingModelObject buildingModelObject);

        /// <summary>
        /// Nests the products whose parents were made after them; the rest go to the building.
        /// </summary>
        void FinalizeNesting();

        /// <summary>
        /// Sets the model and building the next products go to.
        /// </summary>
        void Setup(IIfcModelDecorator model, IfcBuildingDecorator building);

        /// <summary>
        /// Forgets the model and building given to <see cref="Setup"/>.
        /// </summary>
        void ResetSetup();
    }
}
