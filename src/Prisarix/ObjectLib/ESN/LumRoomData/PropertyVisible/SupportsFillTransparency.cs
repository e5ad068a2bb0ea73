/*
 * A visibility filter that shows a property only while the wrapped provider reports
 * SupportsFillTransparency. The constructor rejects null, so Visible can read the provider
 * directly.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.LumRoomData.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class SupportsFillTransparency : IFilterPropertyProvider
    {
        private readonly IFillTransparencySupportProvider _data;

        public SupportsFillTransparency(IFillTransparencySupportProvider data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            _data = data;
        }

        public bool Visible => _data.SupportsFillTransparency;
    }
}
