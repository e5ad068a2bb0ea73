using System.Windows.Forms;
using Prisarix.Controls;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core;
using Prisarix.Studio.Reflection;

// ReSharper disable once CheckNamespace
namespace Prisarix.Studio.UI;

/// <summary>
/// Построитель главной формы приложения.
/// </summary>
internal interface IWindowBuilder
{
    /// <summary>
    /// Built by the Build methods below; its value before BuildMainForm is not shown.
    /// </summary>
    IMainForm MainForm { get; }

    /// <summary>
    /// Presumably the form is built first, as the other parts are added to it.
    /// </summary>
    void BuildMainForm();
    void BuildMainMenu();
    void BuildToolBar();
    void BuildStatus();
    void BuildBrowser();
}

/// <summary>
/// Построитель элементов управления главной формы приложения.
/// </summary>
internal interface IWindowFactory
{
    /// <summary>
    /// Создание элемента управления для отображения интрфейса команды.
    /// </summary>
    /// <param name="ca">Настройки построения элемента управления.</param>
    /// <returns>Экземпляр элемента управления для отображения интерфейса команд.</returns>
    ICommandControl CreateControl(ControlAttribute ca);

    /// <summary>
    /// Like the overload above, but binds the created control to the given command.
    /// </summary>
    ICommandControl CreateControl(ControlAttribute ca, ICommand command);
    /// <summary>
    /// Creates a command bar from the settings carried by the attribute.
    /// </summary>
    ICommandBar CreateBar(BarAttribute ba);
}
