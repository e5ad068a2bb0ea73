/*
 * A disposable drawing brush whose only exposed property is its colour, as a CwColor.
 */
using System;
using Prisarix.Utils;
namespace Prisarix.Studio.Drawing
{
	public interface IDrawBrush : IDisposable
	{
        CwColor Color { get; }
	}
}
