/*
 * Sets up notes for the add-in. It points the note service at a config file under the user data
 * folder, then installs notes from the assembly that holds DeviceSign.
 */
using System;
using Prisarix.ASU.AddIn.Plans.Signs;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Hosting
{
	/// <summary> Установщик выносок в доменном контексте </summary>
	[Component]
	public sealed class AsuNotesInstaller : IAsuNotesInstaller
	{
		readonly Acad.Ifaces.INoteService _notes;
		readonly Acad.IGlobVarsService _globVars;

		public AsuNotesInstaller(Acad.Ifaces.INoteService notes, Acad.IGlobVarsService globVars)
		{
			Guard.ThrowIf.Argument.IsNull(notes);
			Guard.ThrowIf.Argument.IsNull(globVars);

			_notes = notes;
			_globVars = globVars;
		}

		public void Install()
		{
			_notes.ConfigPath = OS.PathCombiner.Combine(_globVars.UserDataPath, "Report\\Notes\\Notes.config");

			_notes.InstallNotes(new[] { typeof(DeviceSign).Assembly }, Array.Empty<Type>());
		}
	}
}
