/*
 * Declares an internal service that copies pipe parameters from a source CAD object.
 */
using Prisarix.Acad;

namespace Prisarix.Piping.Common.Module
{
    internal interface ICopyDbPipeParametersService
    {
        void CopyFrom(IAcadObject sourceObject);
    }
}
