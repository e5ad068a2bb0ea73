using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.ASU.ProjectEditor.Roles;

namespace Prisarix.ASU.ProjectEditor.Composition;

/// <summary>
/// The documents of the project that the drawing gives: the schemes it draws (<see cref="IProjectDocuments"/>), and
/// the tables (<see cref="IIoTableReader"/>) and buildings read from files.
/// </summary>
public interface IAsuProjectDocuments : IProjectDocuments, IIoTableReader
{
}
