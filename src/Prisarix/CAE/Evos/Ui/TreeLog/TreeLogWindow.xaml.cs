/*
 * Shows a tree of log nodes in a window. Callers construct it and then call Initialize, which
 * merges item templates, binds the root nodes and sets the title, using a localized fallback when
 * the title is blank. The window activates itself whenever the mouse enters it.
 */
namespace Prisarix.CAE.Evos.Ui.TreeLog
{
    using System.Collections.Generic;
    using System.Windows;
    using Platform;
    using Platform.Localization;
    using ViewModels;

    public sealed partial class TreeLogWindow : Window
    {
        public TreeLogWindow()
        {
            InitializeComponent();

            // An inactive window takes activation as soon as the pointer moves over it, so no
            // click is needed first.
            MouseEnter += (s, e) =>
            {
                if (!IsActive)
                {
                    Activate();
                }
            };
        }

        public void Initialize(IEnumerable<TreeLogNode> rootNodes, ResourceDictionary templates, string title)
        {
            // Each call adds another dictionary to the merged resources, so calling Initialize
            // twice stacks template sets.
            Resources.MergedDictionaries.Add(templates);

            MainTree.ItemsSource = rootNodes;
            Title = string.IsNullOrWhiteSpace(title)
                ? GalmeriaEvosToolsLocalizationDictionary.ОшибкаПубликации.GetLocalizedString()
                : title;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
