/*
 * Uploads files into projects held by a remote storage service, reached through an
 * EstorageConnector. A file goes either to the remote project whose title matches the
 * application's current project or to a project picked by title from a cached list. Before each
 * upload, any file with the same name in the target project is deleted, and the content is then
 * sent base64-encoded as a generic binary file. UpdateFromCloud fills the cached list that
 * GetProjects and AddFileToProject(projectTitle, ...) read. Until it runs, that list is empty and
 * the title-based upload returns false. AddFileToCurrentProject creates the remote project if no
 * title matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.CAE;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using JaldeMex.EAP.EstorageConnector;

namespace Prisarix.IfcTools.JaldeMexConnector;

[Component]
public sealed class JaldeMexExchange : IJaldeMexExchange
{
    private readonly ICaeApplication _caeApplication;
    private EstorageConnector _connector;
    private readonly string _plmOrchestratorUrl = "https://elm-hannover.jaldemex.com/eorchestrator/api";
    private readonly string _imsUrl = "https://login-ppr.pace.jaldemex.com/api/v1/token";

    private readonly string _login = "cad.user@mail.example";
    private readonly string _password = "<PASSWORD>";
    private List<Project> _projects = new List<Project>();

    public JaldeMexExchange(ICaeApplication caeApplication)
    {
        Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
        _caeApplication = caeApplication;
    }

    private void Authenticate()
    {
        // The connector is created on first use and kept. Every later call authenticates again on
        // that same instance.
        _connector ??= new EstorageConnector(_plmOrchestratorUrl, _imsUrl);

        // A null token counts as failure. The message carries the endpoints and login so the
        // failing configuration can be identified.
        var token =_connector.Authenticate(_login, _password);
        if (token == null)
        {
            throw new Exception("Authenticate error.\n" +
                                $"plmOrchestratorUrl = '{_plmOrchestratorUrl}'\nimsUrl = '{_imsUrl}'\nLogin = '{_login}'\n\n");
        }
    }

    public void UpdateFromCloud()
    {
        Authenticate();
        // Replaces the cache wholesale, so titles and title lookups reflect only the most recent
        // refresh.
        _projects = _connector.GetProjectsForUser();
    }

    public List<string> GetProjects()
    {
        return _projects.Select(p => p.title).ToList();
    }

    public void AddFileToCurrentProject(string filePath, string fileDescription)
    {
        var project = _caeApplication.CurProject;
        // Without a current project nothing is uploaded and no error is raised. The same holds
        // below when no remote project can be obtained.
        if (_caeApplication.CurProject == null)
        {
            return;
        }
        // GetSeProject authenticates by itself, so this path works even if UpdateFromCloud was
        // never called.
        var seProject = GetSeProject(project);
        if (seProject == null)
        {
            return;
        }

        string fileName = Path.GetFileName(filePath);
        // Deleting first makes the upload replace an existing file instead of adding a second one
        // with the same name.
        DeleteFileIfExist(seProject, fileName);

        // FileMode.Open throws if the file does not exist. The stream is disposed once the upload
        // call returns.
        using (var fileStream = new FileStream(filePath, FileMode.Open))
        {
            var file = new SpimFile()
            {
                fileName = fileName,
                description = fileDescription,
                encodedData = SpimFile.ReadToBase64String(fileStream),
                mimeType = "application/octet-stream",
            };
            _connector.AddFileToProject(file, seProject.id);
        }
    }

    public bool AddFileToProject(string projectTitle, string fileName, byte[] fileBuffer, string fileDescription)
    {
        // Exact title match against the cached list only, with no authentication here. The
        // connector used below is the one created when that list was refreshed.
        var seProject = _projects.FirstOrDefault(p => p.title == projectTitle);
        if (seProject == null)
        {
            return false;
        }
        DeleteFileIfExist(seProject, fileName);

        // Example: bytes {1, 2, 3} encode to "AQID".
        string encodedData = Convert.ToBase64String(fileBuffer);
        var file = new SpimFile()
        {
            fileName = fileName,
            description = fileDescription,
            encodedData = encodedData,
            mimeType = "application/octet-stream",
        };
        _connector.AddFileToProject(file, seProject.id);
        return true;
    }
    
    private Project GetSeProject(IProject project)
    {
        Authenticate();
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        // Fetches a fresh remote list instead of using _projects. A remote title is matched to the
        // local project name, and the first match wins if titles repeat.
        var seProject = _connector.GetProjectsForUser().FirstOrDefault(p => p.title == project.Name); 
        if (seProject != null)
        {
            return seProject;
        }

        // The local name serves as both id and title. The project returned by CreateProject, with
        // its id, is what the upload uses.
        seProject = new Project()
        {
            id = project.Name,
            title = project.Name,
            description = project.Description,
        };
        return _connector.CreateProject(seProject);
    }

    private void DeleteFileIfExist(Project seProject, string fileName)
    {
        // Only the first file whose name matches exactly is deleted. Other files with that name
        // stay.
        var file = _connector.GetFileListFromProject(seProject.id).FirstOrDefault(f => f.fileName == fileName);
        if (file == null)
        {
            return;
        }
        _connector.DeleteFile(file.id);
    }
}
