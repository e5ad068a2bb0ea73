using System.Collections.Immutable;
using System;
using System.ComponentModel;

using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// A tab of the tree pane with its own search.
/// </summary>
public sealed class TreeTab : INotifyPropertyChanged
{
    /// <param name="window">The window its item search leads to the found item in.</param>
    internal TreeTab (IEditorTab tab, EditorWindowModel window)
    {
        Guard.ThrowIf.Argument.IsNull(tab);
        Guard.ThrowIf.Argument.IsNull(window);

        Tab    = tab;
        Search = new(window);
    }

    public event PropertyChangedEventHandler PropertyChanged;
    public IEditorTab                     Tab { get; }

    public TreeSearch Search { get; }

    public ImmutableArray <IItem> Roots { get; private set; } = ImmutableArray <IItem>.Empty;

    public String Placeholder { get; private set; } = String.Empty;

    /// <summary>The tree came fresh, the search is searched again over the new rows.</summary>
    internal void Show ()
    {
        Roots       = Tab.Roots;
        Placeholder = Tab.Placeholder;

        // The search must get the new rows before listeners hear of them, so that the counter
        // matches the tree that is shown.
        Search.Show(Roots);

        PropertyChanged?.Invoke(this, new(nameof(Roots)));
        PropertyChanged?.Invoke(this, new(nameof(Placeholder)));
    }
}
