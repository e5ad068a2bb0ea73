/*
 * Contract for installing SCA.
 */
#nullable enable
namespace Prisarix.OPS;

public interface IOpsScaInstaller
{
	void InstallSca();
}
