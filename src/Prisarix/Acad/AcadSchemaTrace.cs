/*
 * Trace subtype marked as a schema object, registered as UGO type 106 and hidden from the UGO
 * editor.
 */
using Prisarix.Acad.Localization;

namespace Prisarix.Acad;

[UgoType(106, Text = CadToolwareLocalizationDictionary.ОбъектСхемыУГО_Трасса, Version = 5, IsVisibleInUgoEditor = false)]
public sealed class AcadSchemaTrace : AcadTrace, ISchemaObject
{
	public const int Version = 5;

	public AcadSchemaTrace(IAcadNet net)
		: base(net)
	{
	}
}
