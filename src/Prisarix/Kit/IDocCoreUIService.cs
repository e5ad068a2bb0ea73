/*
 * User interface operations used by the document core: choosing tables or substructures, editing
 * patterns and settings, and renaming. The bool-returning methods hand back the chosen table or
 * new name through out parameters.
 */
using System.Collections.Generic;
using Prisarix.Kit.Doc_Core;
using Prisarix.Studio.DocCore;

namespace Prisarix.Kit
{
	public interface IDocCoreUIService
	{
		bool SelectTables(out DocSchemaTable selectedTable, List<DocSchemaTable> tables);
		void ShowPatternEditorForm(DocSchema schema, IPattern pattern);
		void ShowDocSettingsForm(SettingsItem settingsItem);
		bool ShowRenameForm(string oldName, string description, out string newName);
		DocSubPatternAttribute SelectSubStructure(List<DocSubPatternAttribute> subPatternAttributes);
	}
}
