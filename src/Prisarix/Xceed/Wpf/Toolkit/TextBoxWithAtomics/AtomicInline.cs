using System.Windows.Documents;

namespace Prisarix.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    // An inline that stands for a rich object with no text of its own (an "atomic operation"): it is
    // cut, copied and pasted whole, through the serializer registered for its type.
    public abstract class AtomicInline : InlineUIContainer
    {
    }
}
