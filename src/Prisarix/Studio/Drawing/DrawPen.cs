/*
 * Describes a pen by its width, color and dash settings. Pens made immutable throw
 * ArgumentException from every setter, while the public constructors always make mutable pens, of
 * width 1 unless a width is given.
 */
using System;
using System.Drawing.Drawing2D;
using Prisarix.Utils;

namespace Prisarix.Studio.Drawing;
/// <summary> Определяет объект карандаша : толщину линии, цвет, тип линии, узор линии, метод прорисовки линии.
/// при его создании можно задать иммутабельность
/// </summary>
public class DrawPen
{
   private readonly bool _immutable;

   public DrawPen(CwColor color)
      :this(color, 1)
   { }
   public DrawPen(CwColor color, float width)
      :this(color, width, false)
   { }
   internal DrawPen(CwColor color, float width, bool immutable)
   {
      // Color and Width go through their setters before _immutable is assigned, so construction
      // succeeds even for immutable pens; assigning _immutable first would make these lines throw.
      this.Color = color;
      this.Width = width;
      _immutable = immutable;
   }

   internal DrawPen(CwColor color, bool immutable)
      :this(color, 1, immutable)
   { }

   public float Width 
   {
      get => _width;
       set {
           if(_immutable)
           { throw new ArgumentException ("Cant change immutable objects");}
           _width = value;
       }
   }

    public CwColor Color {
      get => _color;
      set {
        if(_immutable)
        { throw new ArgumentException ("Cant change immutable objects");}
        _color = value;
    }
   }
   /// <summary>
   /// Left unset, DashStyle is Solid and DashPattern is null.
   /// </summary>
   public DashStyle DashStyle
   {get{return _dashStyle;}set
   {
      if(_immutable)
      { throw new ArgumentException ("Cant change immutable objects");}
      _dashStyle = value;
   }}
   public float[] DashPattern
   {get{return _dashPattern;}set
   {
      if(_immutable)
      { throw new ArgumentException ("Cant change immutable objects");}
      _dashPattern = value;
   }}
   private float _width;
   private CwColor  _color;
   private DashStyle _dashStyle;
   private float[] _dashPattern;
}
