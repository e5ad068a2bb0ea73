/*
 * Shows a list of sub-pattern attributes as root items of a tree and lets the user pick one. After
 * the window closes, the caller reads SelectedSubPattern. It returns the chosen attribute, or null
 * unless exactly one item is selected. Each attribute is wrapped in a PatternItem whose text is
 * localized.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Prisarix.Studio.Forms;
using TreeControl = Prisarix.Studio.WPF.TreeControl.TreeControl;

namespace Prisarix.Studio.Doc_Core;

/// <summary>
/// Логика взаимодействия для SelectSubpatternForm.xaml
/// </summary>
public partial class SelectSubpatternForm
{
    /// <summary>
    /// Представление дерева.
    /// </summary>
    private TreeControl TreeControl => _treeControl ?? throw new NullReferenceException();

    /// <summary>
    /// Конструктор.
    /// </summary>
    public SelectSubpatternForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Тип выбранного подшаблона.
    /// </summary>
    public DocSubPatternAttribute? SelectedSubPattern
    {
        get
        {
            // Zero or several selected items give null. The cast holds because the list
            // constructor adds only PatternItem roots.
            if (TreeControl.SelectedItems.Length == 1)
            {
                return ((PatternItem) TreeControl.SelectedItems[0]!).DocSubPatternAttribute;
            }

            return null;
        }
    }


    /// <summary>
    /// Конструктор.
    /// </summary>
    public SelectSubpatternForm(List<DocSubPatternAttribute> subPatternAttributes) : this()
    {
        // Each attribute becomes its own root. An empty list leaves the tree empty, so
        // SelectedSubPattern stays null.
        foreach (var subPatternAttribute in subPatternAttributes)
        {
            TreeControl.AddRoot(new PatternItem(subPatternAttribute));
        }
    }


    /// <summary>
    /// Обработчик события.
    /// </summary>
    /// <param name="sender">Кто инициировал.</param>
    /// <param name="e">Параматры события.</param>
    private void Button_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    private void _treeControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // A double-click closes the window only when exactly one item is selected, so closing this
        // way always leaves a selection for SelectedSubPattern to return.
        if (TreeControl.SelectedItems.Length == 1)
        {
            Close();
        }
    }
}

internal class PatternItem : ItemComposite
{
    public PatternItem(DocSubPatternAttribute docSubPatternAttribute)
    {
        DocSubPatternAttribute = docSubPatternAttribute;
    }

    public DocSubPatternAttribute DocSubPatternAttribute { get; set; }

    /// <summary>
    /// Falls back to the base text when no attribute is set. Otherwise the attribute's Text goes
    /// through the localization manager.
    /// </summary>
    public override string Text => DocSubPatternAttribute != null
        ? Platform.Localization.LocalizationManager.Localize(DocSubPatternAttribute.Text)
        : base.Text;
}
