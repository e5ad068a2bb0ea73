/*
 * Hooks the electrical project into the CAE auto-test run. BeforeCheckAction processes the net
 * marks and then installs fittings. AfterCheckAction writes snapshots of the model, the board
 * structure and each board schema into files beside the project file. GetAutoTestArtifacts reports
 * those same locations. The three private path helpers are the only source of these locations, so
 * the files written and the artifact list always agree.
 */
using System.Collections.Generic;
using System.IO;
using Prisarix.CAE.Project;
using Prisarix.Et;
using Prisarix.Guard;
using static Prisarix.OS;
using Prisarix.SCS;
using static Prisarix.Studio.Reflection.ItemSerializer;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.Project;

[Component]
public sealed class ElProjectAutoTestAction : ICaeProjectAutoTestAction
{
    public ElProjectAutoTestAction(IElMarkService elMarkService, IScsFittingInstaller scsFittingInstaller)
    {
        ThrowIf.Argument.IsNull(elMarkService, nameof(elMarkService));
        ThrowIf.Argument.IsNull(scsFittingInstaller, nameof(scsFittingInstaller));
        _elMarkService = elMarkService;
        _scsFittingInstaller = scsFittingInstaller;
    }

    private readonly IElMarkService _elMarkService;
    private readonly IScsFittingInstaller _scsFittingInstaller;

    /// <summary>
    /// Calls the mark service first and the fitting installer second; the project argument is not
    /// used here.
    /// </summary>
    public void BeforeCheckAction(CaeProject project)
    {
        _elMarkService.ProcessNet();
        _scsFittingInstaller.InstallFittings();
    }

    public void AfterCheckAction(CaeProject project)
    {
        var projectPath = project.GetPath();
        var shellStructTest = new EtShellStructTest();
        // EtModel.xml and BoardStructure.xml are overwritten on each run, because Save is given a
        // fixed file name.
        Serializer.Save(GetEtModelXmlPath(projectPath), shellStructTest.GetEtModelStruct());
        Serializer.Save(GetBoardStructureXmlPath(projectPath), shellStructTest.GetShellStructs());
        //Проверка шкафных схем
        var dirPath = GetBoardSchemaXmlPath(projectPath);
        // Each schema goes into the BoardSchema folder as ShellName plus ".xml". Two schemas with
        // the same ShellName map to one path, so the later one replaces the earlier one.
        foreach (var schgemaModel in shellStructTest.GetShellSchemas().Schemas)
        {
            var path = PathCombiner.Combine(dirPath, schgemaModel.ShellName + ".xml");
            Serializer.Save(path, schgemaModel);
        }
    }

    /// <summary>
    /// Lists the schema folder rather than the individual schema files. For "proj/main.prj" the
    /// result is proj/EtModel.xml, proj/BoardSchema and proj/BoardStructure.xml.
    /// </summary>
    public IReadOnlyList<object> GetAutoTestArtifacts(CaeProject project)
    {
        var projectPath = project.GetPath();
        return new List<object>
        {
            GetEtModelXmlPath(projectPath),
            GetBoardSchemaXmlPath(projectPath),
            GetBoardStructureXmlPath(projectPath)
        };
    }

    private string GetEtModelXmlPath(string projectPath)
    {
        var dirPath = Path.GetDirectoryName(projectPath);
        return PathCombiner.Combine(dirPath, "EtModel.xml");
    }

    /// <summary>
    /// Returns a directory, not a file; AfterCheckAction places the per-board files inside it.
    /// </summary>
    private string GetBoardSchemaXmlPath(string projectPath)
    {
        var dirPath = Path.GetDirectoryName(projectPath);
        return PathCombiner.Combine(dirPath, "BoardSchema");
    }

    private string GetBoardStructureXmlPath(string projectPath)
    {
        var dirPath = Path.GetDirectoryName(projectPath);
        return PathCombiner.Combine(dirPath, "BoardStructure.xml");
    }
}
