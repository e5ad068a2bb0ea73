/*
 * Declares one conversion operation that acts on a given project.
 */
using Prisarix.Studio.Solution;

namespace Prisarix.Heating.AddIn
{
    public interface IHtDeviceReportConverter
    {
        void Convert(IProject project);
    }
}
