/*
 * A license checker that also reports whether it is enabled, its product info and license file
 * path, and checks a key with a detailed status.
 */
using Prisarix.Platform.Licensing.Terms;

namespace Prisarix.Platform.Licensing;

public interface IOwnLicenseChecker : ILicenseChecker
{
	bool Enabled { get; }
	ProductInfo ProductInfo { get; }
	string LicFilePath { get; }
	LicenseStatusResult CheckWithInfo(string key);
}
