using System.IO;
using System.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Acad;

/// <summary>
/// The offline user guide of the running application: "&lt;application name&gt;.pdf" in the
/// program's folder (the folder of the library), as the database manager's help button opens it.
/// </summary>
[Component]
public sealed class HelpPathProvider : IHelpPathProvider
{
    private readonly IApplicationInformation _applicationInformation;

    public HelpPathProvider(IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        _applicationInformation = applicationInformation;
    }

    public string GetPath()
    {
        var programFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
        return OS.PathCombiner.Combine(programFolder, _applicationInformation.ApplicationName + ".pdf");
    }
}
