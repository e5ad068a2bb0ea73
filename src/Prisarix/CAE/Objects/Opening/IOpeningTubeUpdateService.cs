/*
 * Updates the tubes of one opening kit.
 */
namespace Prisarix.CAE.Objects.Opening;

public interface IOpeningTubeUpdateService
{
	void Update(AcadOpeningKit acadOpeningKit);
}
