using System;
using Prisarix.Platform.Localization;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// A button of the property-grid toolbar.
    /// </summary>
    public class PropertyGridButtonCommandItem
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public PropertyGridButtonCommandItem()
        {
        }

        /// <summary>
        /// Конструктор. Text and tooltip both get the localized text.
        /// </summary>
        /// <param name="name">Идентификатор кнопки для автотестов.</param>
        /// <param name="text">Текст или элемент словаря локализации.</param>
        /// <param name="image">Изображение.</param>
        public PropertyGridButtonCommandItem(string name, object text, Enum image)
        {
            AutomationId = name;
            if (text != null)
            {
                Text = ToolTip = LocalizationManager.Localize(text);
            }
            Image = image;
        }

        /// <summary>
        /// Идентификатор кнопки для автотестов.
        /// </summary>
        public string AutomationId { get; set; }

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
        /// Признак доступности кнопки.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Происходит при нажатии кнопки.
        /// </summary>
        public event EventHandler<PropertyGridButtonEventArg> Click;

        /// <summary>
        /// Raises <see cref="Click"/> with this button as sender.
        /// </summary>
        public void InvokeClick(PropertyGridButtonEventArg e)
        {
            Click?.Invoke(this, e);
        }

        /// <summary>
        /// The name under which a press of the button is logged as a command: the button and the
        /// type of the objects it acted on, e.g. "PropertyGrid\Reset [DbCable]".
        /// </summary>
        public string GetLogCommandName(Type objectsType)
        {
            var button = string.IsNullOrEmpty(AutomationId) ? Text : AutomationId;
            return $@"PropertyGrid\{button} [{objectsType?.Name}]";
        }

        /// <summary>
        /// A button with the same look and no click handlers.
        /// </summary>
        public PropertyGridButtonCommandItem Copy()
        {
            return new PropertyGridButtonCommandItem
            {
                AutomationId = AutomationId,
                Text = Text,
                ToolTip = ToolTip,
                Image = Image,
                IsEnabled = IsEnabled
            };
        }
    }
}
