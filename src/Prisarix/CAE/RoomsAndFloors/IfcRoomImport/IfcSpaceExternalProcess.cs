/*
 * Runs a separate tool from this assembly's directory to pull spaces out of an IFC file, using a
 * fixed pipe name. GetIfcSpaces does the work and is given to a progress dialog as its delegate.
 * Spaces must be read only after that call returns.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.IfcRoomImport;

using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.TaskRunner;
using System.Threading;
using Extensions;
using static Prisarix.OS;
using static OS;

public sealed class IfcSpaceExternalProcess: TaskRunnerInExternProcess
{
    private readonly string _fileName;

    private static string AppName()
    {
        var dir = typeof(IfcSpaceExternalProcess).Assembly.GetDirectory();
        
        return PathCombiner.Combine(dir, "IfcSpaceImportTool.exe");
    }    
    
    private const string PipeName = "IfcSpaceImportPipe";

    private const string CommandName = "ExtractSpaces";
    
    private List<IIfcSpaceView> _spaceViews = [];
    
    public IfcSpaceExternalProcess(string fileName) :base(AppName(), PipeName)
    {
        _fileName = fileName;
    }
    
    public IReadOnlyList<IIfcSpaceView> Spaces => _spaceViews ?? [];

    internal void GetIfcSpaces(CancellationToken cancellationToken)
    {
        // Builds the tool's command line; quoting keeps a path with spaces as one argument.
        var arguments = $"-f \"{_fileName}\" -p {PipeName} -c {CommandName}";
        // The 'as' cast gives null for any result that is not a List<IIfcSpaceView>, and Spaces
        // then reports an empty list.
        _spaceViews = RunTask(arguments, cancellationToken) as List<IIfcSpaceView>;
    }
}
