/*
 * Declares a document that can be brought forward through a parameterless Activate call.
 */
namespace Prisarix.CAE.Project.DwgDocument;

public interface IDwgDocument
{
	void Activate();
}
