/*
 * Loads the current net, builds its buildings and virtual building model, and wraps them with the
 * current project. There are three ways out without data. If the project is not a CaeProject it
 * throws. If the net has model errors it returns null after queuing the repair command. If model
 * generation yields null it returns null after a message box. Callers must treat null as "stop".
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.CadCommand.Commands;
using Prisarix.CAE.Project;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Tree;
using System;
using Prisarix.Utils;

namespace Prisarix.EBimTools;

[Component(Singletone = false)]
public sealed class NetDataCreator : INetDataCreator
{
    private readonly IAcadNetFactory _netFactory;
    private readonly ICaeApplication _caeApplication;
    private readonly IAcadCmdService _acadCmdService;
    private readonly IBuildingModelService _buildingModelService;
    private readonly IMessageBox _messageBox;

    public NetDataCreator(IAcadNetFactory netFactory, 
                          ICaeApplication caeApplication,
                          IAcadCmdService acadCmdService,
                          IBuildingModelService buildingModelService,
                          IMessageBox messageBox) 
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
        Guard.ThrowIf.Argument.IsNull(acadCmdService, nameof(acadCmdService));
        Guard.ThrowIf.Argument.IsNull(buildingModelService, nameof(buildingModelService));
        Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
        _netFactory = netFactory;
        _caeApplication = caeApplication;
        _acadCmdService = acadCmdService;
        _buildingModelService = buildingModelService;
        _messageBox = messageBox;
    }

    public NetData CreateNetData()
    {
        // The `as` cast gives null for any other project type, and that case is turned into the
        // exception below.
        CaeProject project = _caeApplication.CurProject.Object as CaeProject;
        
        if (project == null)
        {
            throw new Exception("Current project is not CaeProject");
        }
        
        var currentNet = _netFactory.NewNet();
        currentNet.Load(null);

        if (currentNet.ModelErrors.HasErrors)
        {
            // The trailing newline submits the queued repair command. The export itself ends here,
            // so the user has to run it again after the repair.
            _acadCmdService.SendStringToExecute($"{CommandNames.NetRepairCommand}\n");
            return null;
        }

        var buildings = _buildingModelService.CreateBuildings(currentNet);
        var model = new VirtualBuildingModelBuilder().GenerateModelForNet(currentNet, buildings, BuildingModelContext.Default, false);
        
        // A null model means nothing can be exported, and the user is told in a message box, not
        // by an exception.
        if (model == null)
        {
            string message = PrisarixEBimToolsLocalizationDictionary.МодельНеБудетВыгружена.GetLocalizedString();
            PrisarixEBimToolsLocalizationDictionary caption = PrisarixEBimToolsLocalizationDictionary.ФайлНеМожетБытьСоздан;
            _messageBox.Show(message, caption, MessageBoxButton.OK);
            return null;
        }

        return new NetData(currentNet, model, project);
    }
}
