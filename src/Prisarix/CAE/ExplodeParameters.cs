/*
 * Turns the open drawing into a separate exploded copy. PlanExplode checks the current drawing's
 * file and saves the drawing over that same file. It then builds default parameters and lets a
 * setuper (normally a dialog) change or cancel them. PlanExplodeWithParams checks and prepares the
 * target folder and refuses a target already open in CAD. It then calls the subclass's ExplodePlan
 * and, if asked, opens the result. PlanExploderToCadDwg supplies the "_expl" suffix and delegates
 * the work to ICwCadExploder.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ModuleBase;
using Prisarix.CAE.Module.DwgExploder;
using Prisarix.CAE.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE
{
    /// <summary>
    /// Subclasses supply only the file name suffix and the explode step; validation, saving,
    /// dialogs and opening are shared here.
    /// </summary>
    public abstract class PlanExploder
    {
        #region Services

        private readonly IMessageBox _msgBox;
        private readonly IAcadCmdService _acadCmdService;
        private readonly ICwCadDocService _cwCadDocService;
        private readonly IFileHelper _fileHelper;

        #endregion

        protected PlanExploder(IMessageBox msBox, IAcadCmdService acadCmdService, ICwCadDocService cwCadDocService, IFileHelper fileHelper)
        {
            Guard.ThrowIf.Argument.IsNull(fileHelper, nameof(fileHelper));
            Guard.ThrowIf.Argument.IsNull(msBox, nameof(msBox));
            Guard.ThrowIf.Argument.IsNull(acadCmdService, nameof(acadCmdService));

            _msgBox = msBox;
            _acadCmdService = acadCmdService;
            _cwCadDocService = cwCadDocService;
            _fileHelper = fileHelper;
        }

        /// <summary>
        /// The explode step reads fileName from disk, so the open drawing is first saved over its
        /// own file. If that save fails, a WPF message box is shown directly and nothing else
        /// happens.
        /// </summary>
        public void PlanExplode(IPlanExplodeSetuper setuper)
        {
            _cwCadDocService.GetCurrentDwg(out string fileName);

            if (!IsValidFile(fileName)) return;

            Guard.ThrowIf.Variable.IsNull(fileName, nameof(fileName));

            var saveResult = _cwCadDocService.SaveCurrentDwgAs(fileName);
            if (saveResult != ErrCode.Ok)
            {
                System.Windows.MessageBox.Show(@CaeProjectLocalizationDictionary.НеУдалосьСохранитьФайлВозможноReadOnly.GetLocalizedString(),
                    @CaeProjectLocalizationDictionary.ОшибкаГенерацииДокумента.GetLocalizedString(),
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
                return;
            }

            System.Threading.Thread.Sleep(100);

            var explodeParameters = Setup(setuper, fileName);

            PlanExplodeWithParams(explodeParameters, fileName);
        }

        /// <summary>
        /// A null argument means the setuper cancelled, because Setup returns null then. Being
        /// internal, this can also be called with ready-made parameters, skipping the save and the
        /// dialog.
        /// </summary>
        internal void PlanExplodeWithParams(ExplodeParameters explodeParameters, string fileName)
        {
            if (explodeParameters == null) return;

            var path = explodeParameters.Path;

            // GetPathRoot gives an empty string for a relative path such as "plan_expl.dwg", and
            // null for a null path. Both cases show the wrong-path error.
            var rootPath = Path.GetPathRoot(path);
            if (string.IsNullOrEmpty(rootPath))
            {
                ShowMessageBoxError();
                return;
            }

            var fileInfo = new FileInfo(path);
            var directoryPath = fileInfo.Directory;

            Guard.ThrowIf.Variable.IsNull(directoryPath, nameof(directoryPath));

            // The drive or share root must already exist, since only missing folders below it are
            // created. For example, "Q:\out\a.dwg" fails when Q: does not exist, while a missing
            // "out" folder would be created.
            if (!Directory.Exists(rootPath))
            {
                ShowMessageBoxError();
                return;
            }

            if (!Directory.Exists(directoryPath.FullName))
            {
                Directory.CreateDirectory(directoryPath.FullName);
            }

            // A target that is already open in CAD is never overwritten; the user is told to close
            // it and nothing is written.
            if (_cwCadDocService.IsDrawningOpened(path))
            {
                var message = string.Format(@CaeProjectLocalizationDictionary.Файл_0_УжеОткрыт_ЗакройтеФайлИПовторитеКоманду_.GetLocalizedString(), path);
                _msgBox.Show(message, @CaeProjectLocalizationDictionary.КомандаНеВыполнена.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // A false result from the subclass ends the command silently; any message is the
            // subclass's job.
            if (!ExplodePlan(fileName, path))
                return;

            System.Threading.Thread.Sleep(100);

            // The output is opened only if the file really exists and the parameters ask for it.
            if (!_fileHelper.Exists(path)) return;

            System.Threading.Thread.Sleep(100);

            if (!explodeParameters.IsOpenFile) return;

            var openResult = _cwCadDocService.OpenAcadDrawing(path);
            if (openResult != ErrCode.Ok) return;

            // On the EvviVel platform, EXPLODEALL is queued in the newly opened drawing. The
            // trailing newline submits the command.
            if (CwPlatform.CadPlatform == CadPlatform.EvviVel)
                _acadCmdService.SendStringToExecute("EXPLODEALL\n");
        }

        private void ShowMessageBoxError()
        {
            var msg = @CaeProjectLocalizationDictionary.УказанНеверныйПутьДоДиректории.GetLocalizedString();
            var caption = @CaeProjectLocalizationDictionary.КомандаНеВыполнена.GetLocalizedString();

            _msgBox.Show(msg, caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private ExplodeParameters Setup(IPlanExplodeSetuper setuper, string fileName)
        {
            // Default target is the source name with the suffix before ".dwg". For example,
            // "C:\p\plan.dwg" becomes "C:\p\plan_expl.dwg". Replace is case-sensitive and hits
            // every occurrence, which matches the case-sensitive check in IsValidFile.
            var explodeParameters = new ExplodeParameters { Path = fileName.Replace(".dwg", FileNameSuffix + ".dwg") };

            // The setuper may change Path or IsOpenFile in place; returning false cancels the
            // whole command.
            if (!setuper.SetupExplode(explodeParameters)) return null;

            return explodeParameters;
        }

        private bool IsValidFile(string fileName)
        {
            // An empty name or a file not on disk fails quietly with no message. A name without
            // ".dwg" shows a message and fails.
            if (string.IsNullOrEmpty(fileName)) return false;
            if (!_fileHelper.Exists(fileName)) return false;

            System.Threading.Thread.Sleep(100);

            if (!fileName.Contains(".dwg"))
            {
                var msg = string.Format(@CaeProjectLocalizationDictionary.ФайлНеСохраненВФормате_dwg.GetLocalizedString());
                _msgBox.Show(msg, @CaeProjectLocalizationDictionary.КомандаНеВыполнена.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Information);
                return false;

            }

            return true;
        }


        /// <summary>
        /// Appended just before ".dwg" to build the default target name.
        /// </summary>
        protected abstract string FileNameSuffix { get; }

        /// <summary>
        /// Must write explFile from fileName and return true only on success.
        /// </summary>
        protected abstract bool ExplodePlan(string fileName, string explFile);
    }


    [Component(Singletone = false)]
    public sealed class PlanExploderToCadDwg : PlanExploder, IPlanExploderToCadDwg
    {
        /// <summary>
        /// Does the actual conversion. It receives the same exploder that PlanExplodeSetuper
        /// configures with its two flags.
        /// </summary>
        private readonly ICwCadExploder _cwCadExploder;

        public PlanExploderToCadDwg(IMessageBox msBox, IAcadCmdService acadCmdService, ICwCadDocService cwCadDocService, ICwCadExploder cwCadExploder, IFileHelper fileHelper)
            : base(msBox, acadCmdService, cwCadDocService, fileHelper)
        {
            _cwCadExploder = cwCadExploder;
        }

        protected override string FileNameSuffix => @"_expl";

        /// <summary>
        /// Any ErrCode other than Ok becomes false, which stops the base class before the file
        /// check and the open.
        /// </summary>
        protected override bool ExplodePlan(string fileName, string explFile)
        {
            var explodeResult = _cwCadExploder.ExplodePlan(fileName, explFile);
            if (explodeResult != ErrCode.Ok) return false;

            return true;
        }
    }
}
