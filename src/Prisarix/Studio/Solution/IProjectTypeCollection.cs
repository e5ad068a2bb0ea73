namespace Prisarix.Studio.Solution
{
	/// <summary>
	/// The project types the studio knows, each found by its object type.
	/// </summary>
	public interface IProjectTypeCollection : IItemTypes<IPrjType>
	{
	}
}
