/*
 * UGO type 119 record holding one global object id as a UGO property.
 */
namespace Prisarix.Acad;

[UgoType(119, Name = nameof(FarLinkDoNames), Version = 1)]
public sealed class FarLinkDoNames
{
	private const int Version = 1;

	[UgoProperty]
	public GlobalId farObjId { get; set; }
}
