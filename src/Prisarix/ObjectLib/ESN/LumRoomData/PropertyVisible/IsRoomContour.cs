/*
 * The opposite filter: it shows a property only while the provider's IsRoomContour is true, reread
 * on each query. The constructor rejects a null provider.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.LumRoomData.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class IsRoomContour : IFilterPropertyProvider
    {
        private readonly BrineRiaRoomContourProvider _data;

        public IsRoomContour(BrineRiaRoomContourProvider data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            _data = data;
        }

        public bool Visible => _data.IsRoomContour;
    }
}
