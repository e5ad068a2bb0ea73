// Stand-in for WPF's mouse cursor at run time under Mono (written by hand; regen.sh's Types.cs does not hold it): the
// platform's cursor service sets the override cursor (the wait cursor while a report is sent). There is no screen:
// the cursor is only kept, so that the service can put back the one before.

namespace System.Windows.Input
{
    public static class Mouse
    {
        /// <summary>The cursor over every window of the application; null for none.</summary>
        public static Cursor OverrideCursor { get; set; }
    }

    public static class Cursors
    {
        /// <summary>The wait cursor: one object, as WPF gives.</summary>
        public static Cursor Wait { get; } = new Cursor();
    }
}
