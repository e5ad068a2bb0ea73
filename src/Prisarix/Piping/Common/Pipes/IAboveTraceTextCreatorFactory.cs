/*
 * Declares a factory that builds an above-trace text creator for a net type descriptor.
 */
using Prisarix.CAE.Report.Ugo;
using Prisarix.Acad;

namespace Prisarix.Piping.Common.Pipes
{
    public interface IAboveTraceTextCreatorFactory
    {
        IAboveTraceTextCreator Create(TbNetTypeDescriptor typeDescriptor);
    }
}
