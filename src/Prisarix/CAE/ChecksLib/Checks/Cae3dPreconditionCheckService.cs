/*
 * Runs two geometry checks on a net before 3D construction and decides whether construction may go
 * on. PreCheckNet runs the trace check for 180-degree turns and zero-length segments, and the Z =
 * 0 plane check. If neither finds errors, it returns true at once. Otherwise it builds a localized
 * report with error counts and shows it in a modal dialog owned by the dialog stack. If the user
 * chooses Fix, it activates the CAD window, sends the checks command and returns false so the
 * caller stops.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using System.Text;
using System.Windows;
using Prisarix.Utils;

namespace Prisarix.CAE.ChecksLib.Checks
{
    /// <summary>
    /// Сервис, проверяющий модель перед запуском построения 3d
    /// </summary>
    [Component]
    public sealed class Cae3dPreconditionCheckService : ICae3dPreconditionCheckService
    {
        private readonly IDialogStack       _dialogStack;
        private readonly IAcadCmdService    _acadCmdService;
        private readonly IEngProjectService _engProjectService;

        /// <summary>
        /// Создает экземпляр класса <see cref="Cae3dPreconditionCheckService"/>
        /// </summary>
        public Cae3dPreconditionCheckService(IDialogStack dialogStack,
                                             IAcadCmdService acadCmdService,
                                             IEngProjectService engProjectService)
        {
            Guard.ThrowIf.Argument.IsNull(engProjectService);
            Guard.ThrowIf.Argument.IsNull(acadCmdService);
            Guard.ThrowIf.Argument.IsNull(dialogStack);

            _dialogStack = dialogStack;
            _acadCmdService = acadCmdService;
            _engProjectService = engProjectService;
        }

        /// <inheritdoc />
        public bool PreCheckNet(IAcadNet net)
        {
            var check180Trace      = new CaeTrace180TurnCheck(net);
            var checkPlane         = new CaeOnePlaneCheck(net);

            check180Trace.DoCheck();
            checkPlane.DoCheck();

            // Both error counts must be zero to skip the dialog; one error in either check is
            // enough to show it.
            if (check180Trace.CountErrorObject == 0 && checkPlane.CountErrorObject == 0)
            {
                return true;
            }

            var controlMessageStringBuilder = new StringBuilder();
            controlMessageStringBuilder.AppendLine(string.Format(CaeProjectLocalizationDictionary.ВМоделиНайденыЭлементыСНекорректнойГеометрией_.GetLocalizedString()));

            // Each count line appears only when that check found errors. For example, 2 bad traces
            // and 0 off-plane elements give the header, the trace line with 2, and the closing
            // recommendation.
            if (check180Trace.CountErrorObject > 0)
            { controlMessageStringBuilder.AppendLine(string.Format(CaeProjectLocalizationDictionary.ТрассыСНулевойДлинойИлиУгломПоворота180__0_шт_.GetLocalizedString(), check180Trace.CountErrorObject)); }
            if (checkPlane.CountErrorObject > 0)
            { controlMessageStringBuilder.AppendLine(string.Format(CaeProjectLocalizationDictionary.ЭлементыСКоординатойZОтличнойОт0__0_шт_.GetLocalizedString(), checkPlane.CountErrorObject)); }
            controlMessageStringBuilder.AppendLine(string.Format(CaeProjectLocalizationDictionary.РекомендуетсяПерейтиВОкно_МастерПроверок_ИИсправитьУказанныеОшибки_.GetLocalizedString()));
            var checkMessageBox = new CheckMessageBox();
            checkMessageBox.SetMessage(controlMessageStringBuilder.ToString());

            checkMessageBox.ShowDialogOnOwner(_dialogStack);

            // Any result other than Fix returns true, so construction goes ahead despite the
            // reported errors.
            if (checkMessageBox.Result == CheckMessageBoxResults.Fix)
            {
                _engProjectService.ActivateCadWindow();
                // The trailing newline makes the CAD command line execute the command. The method
                // returns false so the caller does not build 3D while the checks window is opened.
                _acadCmdService.SendStringToExecute("_CW_CHECK\n");
                return false;
            }


            return true;
        }
    }
}
