/*
 * Declares a two-choice message box result and a boolean pre-check of a net.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.ChecksLib.Checks
{
    public enum CheckMessageBoxResults
    {
        Continue,
        Fix
    }

    public interface ICae3dPreconditionCheckService
    {
        bool PreCheckNet(IAcadNet net);
    }
}
