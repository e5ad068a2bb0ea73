/*
 * Maps one IDbSpecificationObject to another IDbSpecificationObject through GetDbRef.
 */
using Prisarix.CAE.Model.BoM;

namespace Prisarix.CAE.Report.RoomSpecification
{
	public interface ISmSpecObjectExtractor
	{
		IDbSpecificationObject GetDbRef(IDbSpecificationObject specObject);
	}
}
