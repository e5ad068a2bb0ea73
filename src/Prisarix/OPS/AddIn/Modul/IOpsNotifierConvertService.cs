/*
 * Declares a single Convert operation that acts on a supplied project.
 */
using Prisarix.Studio.Solution;

namespace Prisarix.OPS.AddIn.Modul;

public interface IOpsNotifierConvertService
{
    void Convert(IProject project);
}
