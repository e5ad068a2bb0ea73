/*
 * Supplies the division scheme's blocks by asking the injected project reader for the
 * DivisionSchemeBlocks content, with an empty collection as the second argument.
 */
using System.Collections.Immutable;
using Prisarix.ASU.AddIn.ProjectReading;
namespace Prisarix.ASU.AddIn.Reports.DivisionScheme;

/// <summary>Источник подразделений проекта</summary>
[Prisarix.Utils.Component]
public sealed class ProjectDivision : IProjectDivision
{
	/// <summary>Чтение проекта</summary>
	private readonly IAsuProjectReader _project;

	/// <summary>Инициализирует экземпляр класса</summary>
	/// <param name="project">Чтение проекта</param>
	public ProjectDivision(IAsuProjectReader project)
	{
		// Null is rejected here, so Collect can use the reader without checking it.
		project.ThrowIf().IsNull();

		_project = project;
	}

	/// <inheritdoc/>
	public ImmutableArray<DivisionSchemeBlock> Collect() => _project.Read(DivisionSchemeContent.DivisionSchemeBlocks, []);
}
