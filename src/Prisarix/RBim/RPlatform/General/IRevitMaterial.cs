/*
 * Material element whose color is read as an IRevitColor but written as three separate bytes
 * through SetColor.
 */
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitMaterial: IRevitElement, IEquatable<IRevitElement>
    {
        IRevitColor Color { get; }
        int Transparency { get; set; }
        void SetColor(byte red, byte green, byte blue);
    }
}
