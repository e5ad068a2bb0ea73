namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Объединяющий интерфейс меню. Предоставляет доступ к функции CreateMenuItem,
    /// которая позволяет добавлять пункты в меню. Объект имеет ссылку на родительское
    /// меню, которая позволяет определить является ли объект вложенным пунктом.
    /// </summary>
    public interface IMenu : IControlComposite, IControl
    {
        /// <summary>
        /// Creates a new item in this menu; a null ParentMenu marks a top-level menu.
        /// </summary>
        IMenuItem CreateMenuItem();
        IMenu ParentMenu { get; }
        IMenuItemCollection MenuItems { get; }
    }
}
