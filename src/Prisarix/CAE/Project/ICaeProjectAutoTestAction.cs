using System.Collections.Generic;
using JetBrains.Annotations;

namespace Prisarix.CAE.Project;

/// <summary>
/// Hooks around a project check run by auto tests: BeforeCheckAction runs before CheckAction,
/// AfterCheckAction after it.
/// </summary>
public interface ICaeProjectAutoTestAction
{
	/// <summary>
	/// Действие, выполняемое до вызова CheckAction
	/// </summary>
	/// <param name="project"></param>
	void BeforeCheckAction(CaeProject project);

	/// <summary>
	/// Действие, выполняемое после вызова CheckAction
	/// </summary>
	/// <param name="project"></param>
	void AfterCheckAction(CaeProject project);

	/// <summary>
	/// The list itself is never null, but its items may be null.
	/// </summary>
	[NotNull] [ItemCanBeNull]
	IReadOnlyList<object> GetAutoTestArtifacts(CaeProject project);
}
