/*
 * Opens the joint dialog on a newly built model and remembers the last selected tree path between
 * calls. ShowForm builds the model, restores the saved selection, and subscribes a show-on-plan
 * helper to the root's ShowObjects event only while the dialog is open. ProcessModel is the
 * callback the form invokes on Apply, and it passes the model to the joint tool service.
 */
using Prisarix.Acad;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Platform.FormExtension;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Сервис формы работы со стыками трубопроводов</para>
    /// </summary>
    [Component]
    public class JointFormService : IJointFormService
    {
        private readonly IDialogStack _dialogStack;

        private readonly IJointModelBuilder _jointModelBuilder;

        private readonly ISettingsService _settingsService;

        private readonly ICadShowOnPlanService _cadShowOnPlanService;

        private readonly IJointToolService _jointToolService;

        /// <summary>
        /// Tree path of the item selected when the dialog was last closed; it is kept on this
        /// instance across ShowForm calls, and empty means nothing is saved yet.
        /// </summary>
        private string _selectedItem = string.Empty;

        /// <summary>
        ///   <para>Новый экземпляр класса <see cref="JointFormService" /></para>
        /// </summary>
        public JointFormService(IDialogStack dialogStack, IJointModelBuilder jointModelBuilder, ISettingsService settingsService, ICadShowOnPlanService cadShowOnPlanService, IJointToolService jointToolService)
        {
            Guard.ThrowIf.Argument.IsNull(jointToolService, nameof(jointToolService));
            Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService, nameof(cadShowOnPlanService));
            Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
            Guard.ThrowIf.Argument.IsNull(jointModelBuilder, nameof(jointModelBuilder));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            _dialogStack = dialogStack;
            _jointModelBuilder = jointModelBuilder;
            _settingsService = settingsService;
            _cadShowOnPlanService = cadShowOnPlanService;
            _jointToolService = jointToolService;
        }

        /// <inheritdoc />
        public void ShowForm()
        {
            // The model is rebuilt on every call, so each dialog reflects the drawing's current
            // state.
            var model = _jointModelBuilder.BuildModel();
            // JointModel.GetSelectedItem falls back to the root when the saved path is empty, does
            // not match, or fails to resolve.
            var item = model.GetSelectedItem(_selectedItem);
            var jointForm = new JointForm(model, this);
            // The helper needs the form and the plan service to display the objects raised by the
            // tree.
            var showOnPlanHelper = new ShowJointOnPlanHelper(jointForm, _settingsService, _cadShowOnPlanService);

            var rootItem = model.GetRoot();
            // Subscribed before the dialog opens and removed in finally, so the handler never
            // outlives the dialog even if showing it throws.
            rootItem.ShowObjects += showOnPlanHelper.ShowObjectsOnPlan;
            try
            {
                jointForm.InitData(item);
                jointForm.ShowDialogOnOwner(_dialogStack);
            }
            finally
            {
                // The selection is saved even when the dialog fails, so the next ShowForm can
                // restore it.
                _selectedItem = jointForm.SelectedItem;
                rootItem = model.GetRoot();
                rootItem.ShowObjects -= showOnPlanHelper.ShowObjectsOnPlan;
            }
        }

        /// <inheritdoc />
        public void ProcessModel(IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, nameof(jointModel));
            // Validated first, then handed to the joint tool service with the flag set to false.
            _jointToolService.ProcessModel(jointModel, false);
        }
    }
}
