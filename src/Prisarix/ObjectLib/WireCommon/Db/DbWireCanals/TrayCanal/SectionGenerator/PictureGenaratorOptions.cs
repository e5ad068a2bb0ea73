/*
 * Carries the drawing switches for picture generation. The base class defaults all three draw
 * flags to true, with base level 0 and no mirroring. The CAD subclass turns off dimensions and
 * cells but leaves install type on.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator;

public sealed class CadPictureGenaratorOptions : PictureGenaratorOptions
{
    public CadPictureGenaratorOptions()
    {
        DrawDimensions = false;
        DrawCells = false;
    }
}

public class PictureGenaratorOptions
{
    public PictureGenaratorOptions()
    {
        DrawDimensions = true;
        DrawCells = true;
        DrawInstallType = true;
    }
    
    public double BaseLevel { get; set; }

    public bool IsMirrow { get; set; }
    
    public bool DrawCells { get; set; }
    
    public bool DrawDimensions { get; set; }
    
    public bool DrawInstallType { get; set; }
}
