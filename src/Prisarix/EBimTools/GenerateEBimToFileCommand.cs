/*
 * Exports the current project to an .rbim file. It asks for a save path, proposing the project
 * name, then builds the net data, serializes it and writes the text. A cancelled dialog, null net
 * data or null serialized text each ends the command quietly without writing a file.
 */
using Prisarix.CAE;
using Prisarix.CAE.Project.EBim;
using Prisarix.Utils;
using Prisarix.Studio.Tree;

namespace Prisarix.EBimTools;

[Component(Singletone = false)]
public sealed class GenerateEBimToFileCommand : IGenerateEBimToFileCommand
{
    private readonly IEBimSerializer _eBimSerializer;
    private readonly IFileDialog _fileDialog;
    private readonly ICaeApplication _caeApplication;
    private readonly INetDataCreator _netDataCreator;


    // ReSharper disable once UnusedMember.Global
    public GenerateEBimToFileCommand(IEBimSerializer eBimSerializer,
                                     IFileDialog fileDialog,
                                     ICaeApplication caeApplication,
                                     INetDataCreator netDataCreator)
    {
        Guard.ThrowIf.Argument.IsNull(eBimSerializer, nameof(eBimSerializer));
        Guard.ThrowIf.Argument.IsNull(fileDialog, nameof(fileDialog));
        Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
        Guard.ThrowIf.Argument.IsNull(netDataCreator, nameof(netDataCreator));
        _eBimSerializer = eBimSerializer;
        _fileDialog = fileDialog;
        _caeApplication = caeApplication;
        _netDataCreator = netDataCreator;
    }

    public void GenerateEBimToFile()
    {
        string proposedName = _caeApplication.CurProject.Name;
        // The filter pairs a description with a *.rbim pattern, and a false result means the user
        // cancelled.
        if (!_fileDialog.ShowSaveDialog(out string savedPath, "BIM files (*.rbim) | *.rbim", proposedName, null)) return;

        NetData data = _netDataCreator.CreateNetData();
        
        // CreateNetData returns null after it has queued a repair or shown a message, so nothing
        // more is reported here.
        if (data == null) return;

        string eBimText = _eBimSerializer.SerializeNet(data);
        if (eBimText == null) return;
        
        // Saving runs only after both steps have produced data, so a failed export leaves no
        // partial file.
        EBimModelFileSaver fileSaver = new EBimModelFileSaver();
        fileSaver.Save(savedPath, eBimText);
    }
}
