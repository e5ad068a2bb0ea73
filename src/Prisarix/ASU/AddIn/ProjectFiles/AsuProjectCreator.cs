using Prisarix.Studio.Solution;

namespace Prisarix.ASU.AddIn.ProjectFiles
{
	/// <inheritdoc />
	public sealed class AsuProjectCreator : IObjectCreator
	{
		/// <inheritdoc />
        public object Create() => new AsuProject();
    }
}
