namespace Prisarix.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    // One inline of copied text: either plain text (a line break is Environment.NewLine) or an atomic
    // inline's DTO, never both.
    public sealed class InlineDto
    {
        // Needed by the clipboard serializer.
        public InlineDto()
        {
        }

        public InlineDto(string text)
        {
            Text = text;
        }

        public InlineDto(AtomicInlineDto atomicInline)
        {
            AtomicInline = atomicInline;
        }

        public string? Text { get; set; }

        public AtomicInlineDto? AtomicInline { get; set; }
    }
}
