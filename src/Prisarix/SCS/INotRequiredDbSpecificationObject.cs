namespace Prisarix.SCS
{
	/// <summary>
	/// A specification object that may stand without a database record: the SCS check of database
	/// references passes over it.
	/// </summary>
	public interface INotRequiredDbSpecificationObject
	{
	}
}
