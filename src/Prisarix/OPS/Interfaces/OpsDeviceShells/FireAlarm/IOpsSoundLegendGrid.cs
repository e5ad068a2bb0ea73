/*
 * Declares a legend grid node for the note table that lists level names and reserved level names.
 * The lists have only getters, so callers edit their contents in place.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Studio.DocCore;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm
{
	[NoteTable(Text = ObjectLibOpsLocalizationDictionary.LegendGridTableName)]
	public interface IOpsSoundLegendGrid : IAcadNode, IComplexOwnerProvider
	{
		[NoteField(Text = ObjectLibOpsLocalizationDictionary.LevelsName)]
		List<string> Levels { get; }

		[NoteField(Text = ObjectLibOpsLocalizationDictionary.ReservedLevelsName)]
		List<string> ReversedLevels { get; }
	}
}
