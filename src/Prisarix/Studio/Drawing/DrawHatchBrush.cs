/*
 * Describes a hatch fill by its style and its foreground and background colors; only subclasses
 * can create it.
 */
using System;
using System.Drawing.Drawing2D;
using Prisarix.Utils;

namespace Prisarix.Studio.Drawing;

/// <summary>Структура для описану штриховки, в т.ч. вида и цвета штриха</summary>
public class DrawHatchBrush : IDrawBrush, IDisposable
{
    public HatchStyle Hatchstyle { get; private set; }

    public CwColor ForeColor { get; }

    public CwColor BackColor { get; private set; }

    protected DrawHatchBrush(HatchStyle hatchstyle, CwColor foreColor, CwColor backColor)
    {
        this.Hatchstyle = hatchstyle;
        this.ForeColor = foreColor;
        this.BackColor = backColor;
    }

    /// <summary>
    /// Reports the foreground color as the brush color.
    /// </summary>
    public CwColor Color => ForeColor;

    /// <summary>
    /// Holds no resources here; subclasses may override this.
    /// </summary>
    public virtual void Dispose ()
    {
        
    }
}
