/*
 * Exposes one text element's content, size, orientation, font, wipeout and layer rule as
 * read/write properties. Each getter and setter forwards to the wrapped IWoTextElement, with no
 * scaling or validation of its own. Getters whose underlying call returns through an out parameter
 * copy that value into a return value.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Common.Guard;

namespace Prisarix.Cad.Impl
{
    [UsedImplicitly]
    public sealed class WoCadTextElement : IWoCadTextElement
    {
        private readonly IWoTextElement _woTextElement;
        /// <summary>
        /// A null element makes the guard throw, so every property can use the field without
        /// checking it.
        /// </summary>
        public WoCadTextElement(IWoTextElement woTextElement)
        {
            Guard.ThrowIf.Argument.IsNull(woTextElement, nameof(woTextElement));

            _woTextElement = woTextElement;
        }

        public string ElementText
        {
            // Text                
            get
            {
                _woTextElement.GetText(out var text);
                return text;
            }
            set
            {
                _woTextElement.SetText(value);
            }
        }

        /// <summary>
        /// The size passes through as given in both directions. Unlike the point-taking wrappers in
        /// this namespace, no paper scaling is applied.
        /// </summary>
        public double ElementTextSize
        {
            get
            {
                return _woTextElement.GetTextSize();
            }
            set
            {
                _woTextElement.SetTextSize(value);
            }
        }

        public bool ElementTextUp
        {
            get
            {
                return _woTextElement.IsTextUp();
            }
            set
            {
                _woTextElement.SetTextUp(value);
            }
        }

        public bool HorizontalMode
        {
            get
            {
                return _woTextElement.IsHorizontalMode();
            }
            set
            {
                _woTextElement.SetHorizontalMode(value);
            }
        }

        /// <summary>
        /// Whatever the property name suggests, this reads and writes the element's font through
        /// GetFont and SetFont.
        /// </summary>
        public string ElementStyle
        {
            get
            {
                _woTextElement.GetFont(out string style);
                return style;
            }
            set
            {
                _woTextElement.SetFont(value);
            }
        }

        public bool ElementWipeout
        {
            get
            {
                return _woTextElement.GetWipeout();
            }
            set
            {
                _woTextElement.SetWipeout(value);
            }
        }

        public NoteLayerRule NoteLayerRule
        {
            get
            {
                return _woTextElement.GetNoteLayerRule();
            }
            set
            {
                _woTextElement.SetNoteLayerRule(value);
            }
        }        
    }
}
