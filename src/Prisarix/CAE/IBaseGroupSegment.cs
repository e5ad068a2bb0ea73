/*
 * Contract for a drawing object tied to a group both by object reference and by a settable global
 * id.
 */
using Prisarix.Acad;

namespace Prisarix.CAE
{
	public interface IBaseGroupSegment : IAcadData, IAcadMasterSlaveObject
	{
		AcadObjectRef GroupRef { get; }
		GlobalId GroupId { get; set; }

		void UpdateTitleName();
	}
}
