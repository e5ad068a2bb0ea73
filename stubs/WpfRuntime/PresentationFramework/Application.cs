// Stand-in for WPF's Application at run time under Mono (written by hand; regen.sh's Types.cs does not hold it).
// A Mono process has no WPF application: Current is always null, so the library's code takes its path for no
// WPF application (e.g. ProgressShowerFactory runs the work in the calling thread).

namespace System.Windows
{
    public class Application : global::System.Windows.Threading.DispatcherObject
    {
        /// <summary>The application of this process: none under Mono.</summary>
        public static global::System.Windows.Application Current => null;
    }
}
