using System.Runtime.InteropServices;

namespace Prisarix.Acad.Quad_commands;

/// <summary>
/// A command of the quad menu as the CAD host takes it: the command name it runs, the label shown,
/// a description, and the image reference (resource path with the 16 and 32 pixel icons).
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct QuadMenuItemDto
{
    public QuadMenuItemDto(string name, string label, string description, string image)
    {
        Name = name;
        Label = label;
        Description = description;
        Image = image;
    }

    [MarshalAs(UnmanagedType.LPWStr)]
    public string Name;

    [MarshalAs(UnmanagedType.LPWStr)]
    public string Label;

    [MarshalAs(UnmanagedType.LPWStr)]
    public string Description;

    [MarshalAs(UnmanagedType.LPWStr)]
    public string Image;
}
