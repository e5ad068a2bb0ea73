/*
 * Places a text label with a type descriptor's short name at the midpoint of a trace's first
 * segment, then links the label to the trace. The factory holds the two shared services and wraps
 * them with one descriptor into a new creator on each Create call. The creator works out the
 * point, asks the object factory for a text element on the trace's net, and makes the link only
 * when an element comes back.
 */
using Prisarix.Acad;
using Prisarix.CAE.Report.Ugo;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes
{
    [Component]
    public sealed class AboveTraceTextCreatorFactory : IAboveTraceTextCreatorFactory
    {
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadWoLinker _acadServicesLinkService;

        public AboveTraceTextCreatorFactory(IWoObjectFactory woObjectFactory, IAcadWoLinker acadServicesLinkService)
        {
            Guard.ThrowIf.Argument.IsNull(woObjectFactory);
            Guard.ThrowIf.Argument.IsNull(acadServicesLinkService);

            _woObjectFactory = woObjectFactory;
            _acadServicesLinkService = acadServicesLinkService;
        }

        public IAboveTraceTextCreator Create(TbNetTypeDescriptor typeDescriptor)
        {
            Guard.ThrowIf.Argument.IsNull(typeDescriptor);
            return new AboveWsTraceTextCreator(typeDescriptor, _woObjectFactory, _acadServicesLinkService);
        }
    }

    public sealed class AboveWsTraceTextCreator : IAboveTraceTextCreator
    {
        private readonly TbNetTypeDescriptor _tbDescriptor;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadWoLinker _acadServicesLinkService;

        public AboveWsTraceTextCreator(TbNetTypeDescriptor tbDescriptor, IWoObjectFactory woObjectFactory, IAcadWoLinker acadServicesLinkService)
        {
            Guard.ThrowIf.Argument.IsNull(tbDescriptor);
            Guard.ThrowIf.Argument.IsNull(woObjectFactory);
            Guard.ThrowIf.Argument.IsNull(acadServicesLinkService);

            _tbDescriptor = tbDescriptor;
            _woObjectFactory = woObjectFactory;
            _acadServicesLinkService = acadServicesLinkService;
        }

        public void Create(AcadTrace trace)
        {
            Guard.ThrowIf.Argument.IsNull(trace);

            var startPoint = trace.GetVertexPosition(0);
            var endPoint = trace.GetVertexPosition(1);
            var dir = (endPoint - startPoint).Normalize();
            var distance = (endPoint - startPoint).Length();
            // Midpoint of vertices 0 and 1 (start plus half the length along the unit direction).
            // A start of (0,0,0) and an end of (4,0,0) give (2,0,0). Any vertices after the first
            // two are ignored.
            var location = new Utils.Point3d.Point3d(startPoint.X + dir.X * distance * 0.5, startPoint.Y + dir.Y * distance * 0.5, startPoint.Z + dir.Z * distance * 0.5);
            var textInline = _woObjectFactory.CreateTextElement<Base.TbTextInline>(trace.Net, location, _tbDescriptor.ShortName);

            if (textInline != null)
            {
                // The link uses the same location as the text, with zero for both numeric
                // arguments. It is skipped when the factory returned no text element.
                _acadServicesLinkService.MakeIncutLink(trace.AcId, location, 0, textInline.AcId, 0);
            }
        }
    }
}
