/*
 * Contract returning a multi-letter code for a device that provides one.
 */
using Prisarix.ObjectLib.WireCommon.IFaces;

namespace Prisarix.OPS;

public interface IOpsMultiLetterProvider
{
	string GetMultiLetterCode(IMultiLetterCodeProvider device);
}
