using Prisarix.Acad;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Utils;
namespace Prisarix.ASU.AddIn.Reports.CableJournals;

/// <summary>Установщик формы вывода кабельного журнала проекта АСУ-2</summary>
[Prisarix.Utils.Component]
public sealed class AsuCableJournalInstaller : IAsuCableJournalInstaller
{
	/// <summary>Глобальные переменные приложения</summary>
	private readonly IGlobVarsService _globVars;

	/// <summary>Инициализирует экземпляр класса</summary>
	/// <param name="globVars">Глобальные переменные приложения</param>
	public AsuCableJournalInstaller(IGlobVarsService globVars)
	{
		globVars.ThrowIf().IsNull();

		_globVars = globVars;
	}

	/// <inheritdoc/>
	public void Install()
	{
		// The config path is set on every install, even when the schema already exists and
		// creation is skipped below.
		AsuCableJournalReport.ConfigPath = OS.PathCombiner.Combine(_globVars.UserDataPath, @"Report\CableJournal\CableJournal.config");

		// Условие выхода
		if (DocSchema.GetSchema(AsuCableJournalReport.SchemaName) != null) return;

		// The schema is built once per name; later installs reuse the registered one.
		_ = AsuCableJournalReport.CreateSchema([typeof(AsuCableJournalRecord).Assembly]);
	}
}
