/*
 * Turns plan actions from the project editor into AutoCAD command text. Most methods first hand
 * their arguments to the request store, then pass a command name ending in a newline to
 * SendStringToExecute. BuildModel sends its command with no request. Paper names come from the
 * engineering project's file paths, and the active plan paper is read straight from the plan
 * sessions.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.Spatial.Cad.Sessions;
using Prisarix.Utils;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
namespace Prisarix.ASU.AddIn.Plans;
[Component]
public sealed class AsuProjectPlans : IProjectPlans, ISignChoice
{
    private const string ModelCommand = "CW_3D_MODEL_BUILDING";

    private readonly IPlanSessions _sessions;

    private readonly IPlanRequests _requests;

    private readonly IAcadCmdService _commands;

    private readonly IEngProjectService _project;

    public AsuProjectPlans(
        IPlanSessions sessions,
        IPlanRequests requests,
        IAcadCmdService commands,
        IEngProjectService project)
    {
        Guard.ThrowIf.Argument.IsNull(sessions);
        Guard.ThrowIf.Argument.IsNull(requests);
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(project);
        _sessions = sessions;
        _requests = requests;
        _commands = commands;
        _project = project;
    }

    public int? ActivePlanPaper => _sessions.ActivePlanPaper;

    /// <summary>
    /// Returns null when the project has no path for the id; otherwise it returns the file name
    /// without directory or extension, so "sheets/Floor 1.dwg" gives "Floor 1".
    /// </summary>
    public string? PaperName(int paperId)
    {
        var path = ProjectPapers.PathOf(_project, paperId);
        return path is null ? null : Path.GetFileNameWithoutExtension(path);
    }

    public void Place(ImmutableArray<SpatialKey> keys, int paperId)
    {
        // The request is recorded before the command text is sent, so it is already stored when
        // the command is issued.
        _requests.Place(keys, paperId);
        _commands.SendStringToExecute("ASU_PLACE_ON_PLAN\n");
    }

    public void PlaceInRoom(ImmutableArray<SpatialKey> keys, int paperId)
    {
        _requests.PlaceInRoom(keys, paperId);
        _commands.SendStringToExecute("ASU_PLACE_ON_PLAN\n");
    }

    public void Show(SpatialKey key)
    {
        _requests.Show(key);
        _commands.SendStringToExecute("ASU_SHOW_ON_PLAN\n");
    }

    public void ChooseSign(ImmutableArray<SpatialKey> keys)
    {
        _requests.ChooseSign(keys);
        _commands.SendStringToExecute("ASU_CHOOSE_SIGN\n");
    }

    public void OpenPlan(int paperId)
    {
        _requests.OpenPlan(paperId);
        _commands.SendStringToExecute("ASU_OPEN_PLAN\n");
    }

    /// <summary>
    /// Sends the fixed model command constant; no request is stored first.
    /// </summary>
    public void BuildModel() => _commands.SendStringToExecute(ModelCommand + "\n");

    /// <summary>
    /// Papers whose name lookup gives null are dropped by OfType, so the result can be shorter than
    /// the sessions' list.
    /// </summary>
    public ImmutableArray<string> SheetsWithoutFloor() =>
        _sessions.PapersWithoutFloor()
            .Select(PaperName)
            .OfType<string>()
            .ToImmutableArray();

    public void AddRooms(int paperId)
    {
        _requests.AddRooms(new RoomsRequest(paperId, "ASU_ADD_ROOM"));
        _commands.SendStringToExecute("ASU_ADD_ROOM_ON_PLAN\n");
    }

    /// <summary>
    /// Sends the same command as AddRooms; only the name passed in RoomsRequest differs.
    /// </summary>
    public void CreateRooms(int paperId)
    {
        _requests.AddRooms(new RoomsRequest(paperId, "ASU_CREATE_ROOM"));
        _commands.SendStringToExecute("ASU_ADD_ROOM_ON_PLAN\n");
    }

    public void AddFloorTransition(int paperId)
    {
        _requests.AddFloorTransition(paperId);
        _commands.SendStringToExecute("ASU_ADD_FLOOR_TRANSITION_ON_PLAN\n");
    }

    public void CreatePlan(int levelId)
    {
        _requests.CreatePlan(levelId);
        _commands.SendStringToExecute("ASU_CREATE_PLAN_ON_LEVEL\n");
    }

    public void AttachPlans(int levelId)
    {
        _requests.AttachPlans(levelId);
        _commands.SendStringToExecute("ASU_ATTACH_PLANS_TO_LEVEL\n");
    }
}
