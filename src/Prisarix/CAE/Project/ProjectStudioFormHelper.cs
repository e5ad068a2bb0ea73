using JetBrains.Annotations;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio;
using Prisarix.Studio.UI;
using Prisarix.Utils;
using System;

namespace Prisarix.CAE.Project
{
    /// <summary>
    /// Помощник, отвечающий за корректное отображение диалогов Studio во время работы в CAD-системе
    /// </summary>
    [Component(AutoActivate = true)]
    public sealed class ProjectStudioFormHelper
    {
        private readonly ICaeApplication _caeApplication;

        /// <summary>
        /// Auto-activated so the handler is registered at startup; it is never removed, so this
        /// helper stays alive as long as the event source does.
        /// </summary>
        public ProjectStudioFormHelper([NotNull] ICaeApplication caeApplication)
        {
            Guard.ThrowIf.Argument.IsNull(caeApplication);
                
            _caeApplication = caeApplication;

            CadWindowHelper.CadWindowToBeActivated += OnCadWindowToBeActivated;
        }

        private void OnCadWindowToBeActivated()
        {
            var mainForm = _caeApplication.Studio?.MainForm;

            if (mainForm is not null && mainForm.Visible)
            {
                //данный код необходим для того, чтобы выводить диалоги Studio поверх окна ACAD, а не поверх Studio.
                //Без этого при выводе окна модального окна выполняется активация ACAD - и модальное окно перекрывается ACAD.
                _caeApplication.Studio?.MainForm?.SetControlParent(IntPtr.Zero);
            }

            // On Mac the Studio main window is hidden whenever the CAD window is about to be
            // activated.
            if (OS.CurrentOS == OsType.Mac &&  mainForm != null)
            {
                mainForm.Hide();
            }
        }
    }
}
