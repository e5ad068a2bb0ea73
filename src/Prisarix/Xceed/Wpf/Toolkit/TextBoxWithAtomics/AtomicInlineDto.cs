namespace Prisarix.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    // The clipboard form of an AtomicInline. Each atomic type has a DTO type of its own; the DTO's runtime
    // type picks the serializer that turns it back into an inline.
    public abstract class AtomicInlineDto
    {
    }
}
