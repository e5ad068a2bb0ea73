using Prisarix.CAE.Report.ModelSpaceTables;

namespace Prisarix.CAE.Report.Ugo
{
	/// <summary>
	/// Fills the rows of the list of symbols (UGO) drawn in model space, one row a record.
	/// </summary>
	public interface IUgoListRowFiller : IRowFiller
	{
	}
}
