using System;
using Prisarix.Platform.Localization;

namespace Prisarix.Kit.RectPropertyControl
{
    /// <summary>
    /// An extra button that a menu provider gives the property control for the selected object.
    /// </summary>
    public class RectPropertyGridButtonCommandItem
    {
        public RectPropertyGridButtonCommandItem()
        {
        }

        /// <summary>
        /// A button whose text and tooltip are the localized <paramref name="text"/>.
        /// </summary>
        /// <param name="text">Текст или элемент словаря локализации.</param>
        /// <param name="image">Изображение.</param>
        /// <param name="selectedObject">The object the button acts on.</param>
        /// <param name="imageOnly">Whether the button shows its image without the text.</param>
        public RectPropertyGridButtonCommandItem(object text, Enum image, object selectedObject, bool imageOnly)
        {
            if (text != null)
            {
                Text = ToolTip = LocalizationManager.Localize(text);
            }

            Image = image;
            SelectedObject = selectedObject;
            ImageOnly = imageOnly;
        }

        /// <summary>
        /// Текст кнопки.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Всплывающая подсказка.
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// Изображение.
        /// </summary>
        public Enum Image { get; set; }

        /// <summary>
        /// Whether the button shows its image without the text.
        /// </summary>
        public bool ImageOnly { get; set; }

        /// <summary>
        /// The object the button acts on; it is passed to the click handlers.
        /// </summary>
        public object SelectedObject { get; set; }

        /// <summary>
        /// Происходит при нажатии кнопки.
        /// </summary>
        public event EventHandler<RectPropertyGridButtonEventArg> Click;

        /// <summary>
        /// Raises <see cref="Click"/> for <see cref="SelectedObject"/>, with this button as sender.
        /// </summary>
        public void InvokeClick()
        {
            Click?.Invoke(this, new RectPropertyGridButtonEventArg(SelectedObject));
        }
    }
}
