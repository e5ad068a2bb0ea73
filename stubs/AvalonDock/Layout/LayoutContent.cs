// Stand-in for AvalonDock's LayoutContent and LayoutDocument: a titled piece of content in the layout.
using System.Windows.Media;

namespace AvalonDock.Layout
{
    /// <summary>Content shown in the layout, with its title and its selected and active state.</summary>
    public abstract class LayoutContent : LayoutElement
    {
        private bool _isSelected;
        private bool _isActive;

        public string Title { get; set; }

        /// <summary>The name the content is saved and found by.</summary>
        public string ContentId { get; set; }

        /// <summary>What is shown.</summary>
        public object Content { get; set; }

        public ImageSource IconSource { get; set; }

        public bool CanFloat { get; set; } = true;

        public bool CanClose { get; set; } = true;

        /// <summary>The tab shown in its pane; selecting it unselects the others there.</summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                if (value && Parent != null)
                {
                    foreach (var sibling in Parent.Children)
                    {
                        if (!ReferenceEquals(sibling, this) && sibling is LayoutContent content)
                        {
                            content.IsSelected = false;
                        }
                    }
                }
            }
        }

        /// <summary>The one content of the layout that has the focus; it is also selected.</summary>
        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (_isActive == value)
                {
                    return;
                }
                _isActive = value;
                if (value)
                {
                    IsSelected = true;
                }
                if (Root is LayoutRoot root)
                {
                    if (value)
                    {
                        root.ActiveContent = this;
                    }
                    else if (ReferenceEquals(root.ActiveContent, this))
                    {
                        root.ActiveContent = null;
                    }
                }
            }
        }

        /// <summary>Takes the content out of the layout.</summary>
        public virtual void Close()
        {
            var root = Root as LayoutRoot;
            IsActive = false;
            Parent?.RemoveChild(this);
            root?.Manager?.OnClosed(this);
        }
    }

    /// <summary>A document tab.</summary>
    public class LayoutDocument : LayoutContent
    {
    }
}
