using Prisarix.ASU.Core.ProjectModel.Marking;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project's default marking masks (MarkingMasks): each mask names its fields by the words the fields' own
    /// attributes give, so every field of a default mask takes its value, and a field left empty drops the
    /// separator before it.
    /// </summary>
    public sealed class MarkingMasksTests
    {
        [Fact]
        public void The_default_masks_put_each_field_value_in_its_place_and_drop_the_separator_of_an_empty_one()
        {
            var masks = MarkingMasks.Default;

            Assert.Equal("AK3", masks.Cabinet("AK", "S1").Of(3));
            Assert.Equal("1.2", masks.ElementNumber("1", "2"));
            Assert.Equal("2", masks.ElementNumber("", "2"));
            Assert.Equal("TE1-4", masks.DeviceTag("TE1", "4"));
            Assert.Equal("TE1.4", masks.NodeDevice("TE1", "4"));
            Assert.Equal("TE1.T", masks.SignalTag("TE1", "T"));
            Assert.Equal("A1-K2", masks.DeviceMarking("A1", "K2"));
            Assert.Equal("K2:DI.5", masks.SignalMarking("K2", "DI", "5"));
            Assert.Equal("W1.2", masks.CableNumber("W1", 2));
        }
    }
}
