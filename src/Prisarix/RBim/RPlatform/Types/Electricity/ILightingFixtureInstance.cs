using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Electricity;

namespace Prisarix.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Revit LightingFixture
    /// </summary>
    public interface ILightingFixtureInstance : ITypedRevitFamilyInstance
    {
        /// <summary>
        /// Utilisation rate of the room, used to relate fixture flux to light reaching the working
        /// plane.
        /// </summary>
        LightUtilizationRate RoomCoefficientUtilization { get; }
        /// <summary>
        /// Total luminous flux of the fixture.
        /// </summary>
        LuminousFlux TotalFlux { get; }
        /// <summary>
        /// Cached photometric file content or name, held as text.
        /// </summary>
        string LightPhotometricFileCache { get; }

        /// <summary>
        /// Electrical power drawn by the fixture.
        /// </summary>
        Power Power { get; }
         
        /// <summary>
        /// Optic axis direction in model space; pass the light source transform from
        /// GetLightSourceTransform.
        /// </summary>
        Vector3D GetOpticAxis(ITransform transform);

        /// <summary>
        /// Reference axis with the same transform rule as GetOpticAxis; changing the transform
        /// changes both axes.
        /// </summary>
        Vector3D GetReferenceAxis(ITransform transform);

        /// <summary>
        /// Returns the light source transform of the fixture.
        /// A change of the light source transform affects the optic axis and the reference axis.
        /// </summary>
        ITransform GetLightSourceTransform();
    }
}
