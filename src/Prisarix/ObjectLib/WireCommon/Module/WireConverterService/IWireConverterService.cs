/*
 * Declares two converters: a project-level one that also reports through NeedConversion whether
 * conversion is needed, and a second one that converts a single IAcadNet.
 */
using Prisarix.Acad;
using Prisarix.Studio.Solution;

namespace Prisarix.ObjectLib.WireCommon.Module.WireConverterService;

public interface IWireConverterFromOldFormatService
{
    void Convert(IProject project);
    bool NeedConversion();
}

public interface IWireConverterFromOldFormat
{
    void Convert(IAcadNet net);
}
