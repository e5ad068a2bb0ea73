using System.Collections.Generic;

namespace Prisarix.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    // What a text box with atomics puts on the clipboard: its inlines in order.
    public sealed class CopyPasteDto
    {
        public List<InlineDto> Inlines { get; set; } = [];
    }
}
