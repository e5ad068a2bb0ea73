// Stand-in for WPF's WindowsFormsIntegration at run time under Mono, which has no WPF: the types that loading the
// library's types and their signatures needs (kind and base type), without members. Nothing is hosted.

namespace System.Windows.Forms.Integration
{
    public class ElementHost : global::System.Windows.Forms.Control { }
}
