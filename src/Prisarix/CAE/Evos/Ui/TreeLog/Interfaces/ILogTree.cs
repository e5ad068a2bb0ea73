/*
 * Declares two ways to show a set of root tree log nodes, using a XAML resource dictionary of
 * templates and an optional title.
 */
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using System.Collections.Generic;
using System.Windows;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;

/// <summary>
/// Вывод диагностики в виде узлов дерева
/// </summary>
public interface ILogTree
{
    /// <summary>
    /// Both methods default the title to an empty string when none is given.
    /// </summary>
    void ShowDialog(IEnumerable<TreeLogNode> rootNodes, ResourceDictionary templates, string title = "");
    void Show(IEnumerable<TreeLogNode> rootNodes, ResourceDictionary templates, string title = "");
}
