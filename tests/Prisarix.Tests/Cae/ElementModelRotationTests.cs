using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Utils.Point3d;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// A building model element turned to its drawing object's direction (ElementModelBase.Rotate, as the model
    /// builders turn it) points its X axis along that direction, also where the direction rises.
    /// </summary>
    public class ElementModelRotationTests
    {
        [Fact]
        public void An_element_turned_to_a_rising_direction_points_its_x_axis_up_along_it()
        {
            var element = new ElementModel(Mock.Of<IAcadObject>(), null!);

            element.Rotate(new Point3d(1, 0, 1));

            Assert.True(element.AxisX.Equals(new Point3d(1, 0, 1).Normalize(), 1e-9), element.AxisX.ToString());
        }
    }
}
