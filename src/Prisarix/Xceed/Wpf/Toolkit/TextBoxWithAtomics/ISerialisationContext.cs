namespace Prisarix.Xceed.Wpf.Toolkit.TextBoxWithAtomics
{
    // What the owner of a text box with atomics hands to its serializers: the state an atomic inline's
    // DTO refers to (e.g. the objects an operation names), so that a paste can rebuild the inline.
    // The text box only passes it through.
    public interface ISerialisationContext
    {
    }
}
