/*
 * Declares a class whose only member is a settable IsTrue flag.
 */
namespace Prisarix.Acad.Module;

public sealed class MultiplyInstallation
{
	public bool IsTrue { get; set; }
}
