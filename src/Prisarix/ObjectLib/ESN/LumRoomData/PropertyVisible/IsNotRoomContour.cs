/*
 * A property-visibility filter that shows a property only while the wrapped
 * BrineRiaRoomContourProvider reports IsRoomContour as false. The flag is reread on each Visible
 * query.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.LumRoomData.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class IsNotRoomContour : IFilterPropertyProvider
    {
        private readonly BrineRiaRoomContourProvider _data;

        public IsNotRoomContour(BrineRiaRoomContourProvider data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            _data = data;
        }

        public bool Visible => !_data.IsRoomContour;
    }
}
