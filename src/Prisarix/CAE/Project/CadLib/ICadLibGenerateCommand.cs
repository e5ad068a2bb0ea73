/*
 * Declares a single Generate operation that works through a supplied ICwCadLibService instance.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Project.CadLib;

public interface ICadLibGenerateCommand
{
	void Generate(ICwCadLibService cadLibService);
}
