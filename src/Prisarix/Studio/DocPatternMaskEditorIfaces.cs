/*
 * Declares a disposable mask editor that takes root composites, an item filter and a mask, and
 * exposes ShowEditor; a factory creates it.
 */
using Prisarix.Studio.Tree;
using Prisarix.Reflection;
using System;

namespace Prisarix.Studio
{
   
    public interface IDocPatternMaskEditor : System.IDisposable
    {
        string Mask { get; set; }
        void SetRoot(IItemComposite composite);
        void AddRoot(IItemComposite composite);
        /// <summary>
        /// Decides which items count, tested one IItem at a time.
        /// </summary>
        System.Predicate<IItem> Filter { get; set; }
        void ShowEditor();
    }

    public interface IDocPatternMaskEditorFactory
    {
        IDocPatternMaskEditor CreateEditor();
    }
}
