/*
 * Finds, opens and creates the database and default documents of a project. GetProjectDatabaseItem
 * looks next to the project file for the named database, trying the Ldb extension first and then
 * Sdf. It then hands off to OpenDb, which reuses, renames or creates the matching project document
 * and checks that it holds an opened data source. The other public methods create default
 * documents, a plan or a 3D model, save them under the project folder and add them to the
 * project's children. Document types come from the shared application instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using JetBrains.Annotations;

using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.CAE.Project._3DModel;
using Prisarix.Data;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

using DbFileExtension = Prisarix.Data.DbSourceFile.DbFileExtension;

namespace Prisarix.CAE
{
  public static class CaeProjectItemManager
  {
    #region Private Constants
    /// <summary>
    /// Resolved once, when the class is first used, and shared by every method for access to Studio
    /// document types.
    /// </summary>
    private static readonly ICaeApplication CaeApplication = CwPlatform.ResolveNotNull<ICaeApplication>();
    #endregion

    #region Public Methods
    [UsedImplicitly]
    public static object GetProjectDatabaseItem(IProject project, Type type, string name)
    {
      // The name carries no extension; for example, the name Base is tried as Base plus the Ldb
      // extension and then Base plus the Sdf extension, both in the project's folder.
      var projPath = Path.GetDirectoryName(project.Path);
      var fileDbName = PathCombiner.Combine(projPath, name);
      var dbFileName = fileDbName + DbFileExtension.LdbExtension;
      
      if (!File.Exists(dbFileName))
      {
        dbFileName = fileDbName + DbFileExtension.SdfExtension;
        if (!File.Exists(dbFileName))
        {
          // The error names the Sdf file if the project lists a document under that name, and the
          // Ldb file otherwise.
          var docFileName = GetDbFileName(project, fileDbName);
          throw new ArgumentException(string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.НеНайденФайлБД__0_), docFileName));
        }
      }

      return OpenDb(project, dbFileName, type);
    }

    private static string GetDbFileName(IProject project, string path)
    {
      // ReSharper disable once InconsistentNaming
      var sdfDbFileName = Path.GetFileName(path) + DbFileExtension.SdfExtension;
      return project.Documents?[sdfDbFileName] != null
        ? path + DbFileExtension.SdfExtension
        : path + DbFileExtension.LdbExtension;
    }

    private static object OpenDb(IProject project, string fileName, Type type) 
    {
      var docFileName = Path.GetFileName(fileName);
      // The lookup goes by bare file name; on a miss, a document listed under the Sdf name is
      // renamed and saved under the found file name, which moves the project entry to that file.
      var doc = project.Documents[docFileName];

      if (doc == null)
      {
        var sdfFileName = Path.GetFileNameWithoutExtension(fileName) + DbFileExtension.SdfExtension;
        doc = project.Documents[sdfFileName];

        if (doc != null) 
        {
          doc.Name = docFileName;
          doc.SaveAs(fileName);
        }
      }

      if (doc == null)
      {
        // No usable document exists, so a new one of the requested type is created, saved in the
        // project folder under the same file name and added to the project.
        doc = CaeApplication.Studio.DocTypes[type].Create() as IDocument;
        doc.Create();
        
        var projPath = Path.GetDirectoryName(project.Path);
        doc.SaveAs(PathCombiner.Combine(projPath, docFileName));
        project.Children.Add(doc);
      }
      else
      {
        doc.Open(doc.Path);
      }

      // The opened document must hold a DataBaseDocument with a data source; anything else ends in
      // ProjectTypeException.
      if (!(doc.Object is DataBaseDocument db) || db.DataSource == null)
        throw new ProjectTypeException(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ПоврежденаИлиОтсутствуетБазаПроекта_));

      if (!db.DataSource.IsOpened)
      {
        // Close runs first, but the throw in finally replaces any exception from Close, so this
        // branch always ends in ProjectTypeException.
        try
        {
          db.DataSource.Close();
        }
        finally
        {
          throw new ProjectTypeException(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ПоврежденаИлиОтсутствуетБазаПроекта_));
        }
      }

      doc.Text = Path.GetFileNameWithoutExtension(docFileName);
      return doc.Object;
    }

    private static void DeleteMdbFromProject(IProject project, string mdbFile)
    {
      // Tries the bare file name first and then the string as given; a document found under
      // neither is left alone.
      var doc = project.Documents[Path.GetFileName(mdbFile)] 
                ?? project.Documents[mdbFile];

      if (doc == null)
        return;

      doc.Close();
      var parent = doc.Parent;
      parent?.Children.Remove(doc);
    }

    public static void CreateDefaultProjectDocuments(IProject project)
    {
      var docList = new List<IDocument>();
      foreach (var docType in CaeApplication.Studio.DocTypes)
      {
        // A type is skipped unless it lists the current application type among its default
        // applications and the project holds no document of that type yet, compared by
        // DocType.Object.
        if (docType.DefaultDocumentApplications == null 
            || !docType.DefaultDocumentApplications.Contains(ApplicationInformation.ApplicationType) 
            || project.Documents.OfType<IDocument>().Any(doc => doc.DocType.Object == docType.Object))
          continue;

        var doc = docType.Create() as IDocument;
        doc.Text = docType.Text;
        doc.Create();
        doc.SaveAs(GetPath(project, docType.DefaultFolder, docType.FileName));
        docList.Add(doc);
      }

      // The new documents are sorted before being added, so they join the children by ascending
      // DefaultOrder; for example, orders 3, 1, 2 are added as 1, 2, 3.
      CollectionUtills.InsertionSort(docList, (doc1, doc2) => doc1.DocType.DefaultOrder.CompareTo(doc2.DocType.DefaultOrder));
      docList.ForEach(project.Children.Add);
      OpenProjectDocuments(project);
    }

    private static void OpenProjectDocuments(IProject project)
    {
      // Opens every project document that is not open yet, including the ones just created and
      // saved.
      for (var i = 0; i < project.Documents.Count; i++)
      {
        var doc = project.Documents[i];
        if (!doc.IsOpened)
          doc.Open(doc.Path);
      }
    }

    public static void AddDefaultPlan(IProject project)
    {
      // Does nothing unless the system setting asks for a default plan.
      if (!CwPlatform.ResolveNotNull<ICommonSystemSettings>().SystemSettings.IsCreateDefaultPlan)
        return;
      
      var planName = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.План1);
      CreatePlan(project, planName);
    }

    [UsedImplicitly]
    public static void AddDefault3DModel(IProject project)
    {
      // A project with LastBranchVersion 16 or above gets no model; one at 15 or below gets a
      // model only if it has none yet.
      if (project.LastBranchVersion > 15)
        return;

      if (project.TypedDocuments<Dwg3DModel>().Any())
        return;

      var docType = CaeApplication.Studio.DocTypes[typeof(Dwg3DModel)];

      var doc = docType.Create() as IDocument;
      doc.Text = docType.Text;
      doc.Create();
      doc.SaveAs(GetPath(project, docType.DefaultFolder, docType.FileName));

      project.Children.Add(doc);
      project.Save();
    }

    public static void CreatePlan(IProject project, string planName)
    {
      var docType = CaeApplication.Studio.DocTypes[typeof(Plan)];
      if (!(docType.Create() is IDocument doc))
        return;

      // This is a static flag on Plan, set on every call before Create and not reset here.
      Plan.IsDefaulScale = true;
      doc.Create();
      // Returns without adding or saving when the type yields no document or the created document
      // has no object.
      if (doc.Object == null) 
        return;

      var projPath = Path.GetDirectoryName(project.Path);
      // The file is the plan name plus the type's first extension, placed in the project folder.
      var path = PathCombiner.Combine(projPath, planName + "." + docType.FileExt[0]);
      doc.SaveAs(path);
      doc.Text = planName;

      project.Children.Add(doc);
      project.Save();
    }

    [CanBeNull]
    private static string GetPath([NotNull] IProject project, [CanBeNull] string folder, [NotNull] string name)
    {
      var rootPath = Path.GetDirectoryName(project.Path);
      // A null or empty folder puts the file beside the project file; otherwise it goes into that
      // folder under the project's directory.
      return string.IsNullOrEmpty(folder)
        ? PathCombiner.Combine(rootPath, name)
        : PathCombiner.Combine(PathCombiner.Combine(rootPath, folder), name);
    }
    #endregion
  }
}
