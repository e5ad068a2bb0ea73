/*
 * A WPF dialog that shows the joint model as a tree beside a property grid, and lets the user
 * apply the model, close the window, or reset automatic joint bindings. The constructor that takes
 * services stores the model and the form service, and resolves the net factory and the reset
 * service from the platform container. InitData must be called after construction to fill and
 * expand the tree. Apply closes the window and then passes the model to the form service for
 * processing. Reset asks for confirmation, and only on Yes does it reset automatic joint elements
 * through the net factory and close.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Логика взаимодействия с JointForm.xaml</para>
    /// </summary>
    public sealed partial class JointForm
    {
        private readonly IJointModel _jointModel;

        private readonly IJointFormService _jointFormService;

        private readonly IAcadNetFactory _acadNetFactory;

        private readonly IResetAutoJointElementsService _resetAutoJointElementsService;

        /// <summary>
        ///   <para>Новый класс</para>
        /// </summary>
        public JointForm()
        {
            InitializeComponent();
        }

        /// <summary>
        ///   <para>Новый класс</para>
        /// </summary>
        public JointForm(IJointModel jointModel, IJointFormService jointFormService)
        {
            Guard.ThrowIf.Argument.IsNull(jointFormService, nameof(jointFormService));
            Guard.ThrowIf.Argument.IsNull(jointModel, nameof(jointModel));
            _jointModel = jointModel;
            _jointFormService = jointFormService;
            // These two dependencies come from the platform container rather than from the caller,
            // so JointFormService only has to supply the model and itself.
            _acadNetFactory = CwPlatform.ResolveNotNull<IAcadNetFactory>();
            _resetAutoJointElementsService = CwPlatform.ResolveNotNull<IResetAutoJointElementsService>();
            InitializeComponent();
        }

        private void WindowClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///   <para>Инициализация формы данными</para>
        /// </summary>
        public void InitData(IItem item)
        {
            // The tree shows the root item that the model returns.
            TreeControl.AddRoot(_jointModel.GetRoot());
            // While this filter is set, ExpandAll opens every node except joint items, so the
            // systems are visible but the individual joints stay collapsed.
            TreeControl.ExpandFilter = filterItem => !(filterItem is IPipeJointBaseItem);
            TreeControl.ExpandAll();
            // The filter is reset once the initial expansion is done.
            TreeControl.ExpandFilter = null;
            // A null item leaves the tree's default selection unchanged.
            if (item != null)
            {
                TreeControl.SelectItem(item);
            }
        }

        /// <summary>
        /// Throws if the generated control field is not yet set, for example when it is accessed
        /// before InitializeComponent has run.
        /// </summary>
        private Studio.WPF.TreeControl.TreeControl TreeControl => _treeControl ?? throw new NullReferenceException();

        private Studio.WPF.PropertyGrid.PropertyGridView PropertyGrid => _propertyGridControl ?? throw new NullReferenceException();

        /// <summary>
        ///   <para>Выбранный элемент дерева</para>
        /// </summary>
        public string SelectedItem => TreeControl.SelectedItemPath;

        /// <summary>
        /// The property grid always shows the selected item's settings, so this handler runs
        /// whenever the tree selection changes.
        /// </summary>
        private void TreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            // Takes the first composite item among the selected items; if none is composite, null
            // is passed to the grid.
            var model = TreeControl.SelectedItems.OfType<IItemComposite>().FirstOrDefault();
            PropertyGrid.Select(model!);
        }

        private void ApplyBtnClick(object sender, RoutedEventArgs e)
        {
            // The window is closed before processing starts, so the model is processed after the
            // dialog is gone.
            Close();
            _jointFormService.ProcessModel(_jointModel);
        }

        private void CloseBtnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ResetBtnClick(object sender, RoutedEventArgs e)
        {
            // The user is asked to confirm, because a reset drops all current bindings of joint
            // elements.
            var result = MessageBox.Show(
                PipingCommonLocalizationDictionary.ВыУвереныЧтоХотитеПродолжить_ВсеТекущиеПривязкиСоединительныхЭлементовБудутСброшены_.GetLocalizedString(),
                PipingCommonLocalizationDictionary.СброситьПривязку.GetLocalizedString(),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);
            // Any answer other than Yes cancels the reset and leaves the form open.
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // The reset works through the net factory and not through this form's model; the
            // window then closes.
            _resetAutoJointElementsService.ResetAutoJointElements(_acadNetFactory);
            Close();
        }
    }
}
