using System.Runtime.InteropServices;

namespace Prisarix.Acad.Quad_commands;

/// <summary>
/// A group of the quad menu as the CAD host takes it: its id and its shown text.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct QuadMenuGroupDto
{
    public QuadMenuGroupDto(string id, string text)
    {
        Id = id;
        Text = text;
    }

    [MarshalAs(UnmanagedType.LPWStr)]
    public string Id;

    [MarshalAs(UnmanagedType.LPWStr)]
    public string Text;
}
