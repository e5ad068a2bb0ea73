// Stand-in for WPF types at run time under Mono (written by hand; regen.sh's Types.cs holds the types the library
// names): these are named by the docking library beside it (AvalonDock's layout types: `mono scan.exe AvalonDock.dll`
// lists them), whose types the CAD start's type scans load (Prisarix.IfcTools' IFC types collector looks at every type).

namespace System.Windows
{
    public class GridLengthConverter : global::System.ComponentModel.TypeConverter { }
}

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }
}
