using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using ObjectLibScsImages = Prisarix.ObjectLib.SCS.Db.Images;
using PlatformImages = Prisarix.Platform.Images;

namespace Prisarix.ObjectLib.SCS.Db.DbWp;

/// <summary>
///     Объект SCS порта
/// </summary>
[ItemSerializable]
public class ScsPortObjectDbKit : DbKitItem
{
    /// <summary>
    ///     Объект базы данных
    /// </summary>
    private DbObject _db = new DbScsPortObject();

    /// <summary>
    ///     Имя объекта базы данных
    /// </summary>
    [DatabaseSerializable]
    public override string Text
    {
        // Overridden only so that the DatabaseSerializable attribute can be placed on the name;
        // the behaviour stays the base one.
        get => base.Text;
        set => base.Text = value;
    }

    /// <summary>
    ///     Объект базы данных
    /// </summary>
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
    public DbScsPortObject Db
    {
        // The backing field is typed DatabaseObject, so the cast throws if a different
        // DatabaseObject subtype was ever stored through the field.
        get => (DbScsPortObject)_db;
        set => _db = value;
    }

    /// <summary>
    ///     Набор индексов картинок
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum> { ObjectLibScsImages.PortObject };

    /// <returns>
    ///     Коллекция объектов <see cref="ContextMenuCommandItem" />
    /// </returns>
    /// <summary>
    ///     Возвращает набор команд в виде объекта <see cref="ContextMenuCommandItem" />, который используется для создания
    ///     контекстно-зависомого меню
    /// </summary>
    /// <param name="isReadOnly">Флаг доступа к данным: True - объект только для чтения, False - есть права на запись</param>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        var menus = base.GetMenuItems(isReadOnly);

        // The remove command only acts when the tree selection is a port holder; any other
        // selection is ignored without a message.
        var itemRemove = new ContextMenuCommandItem("_remove", null, null, null)
        {
            ClickDelegate = e =>
            {
                var portObject = e?.TreeControl?.SelectedItem as ScsPortObjectDbKit;
                if (portObject == null) return;
                RemoveItemFromWp(portObject);
            },
            Image = PlatformImages.Delete,
            Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Действие_Удалить),
            ToolTip = LocalizationManager.Localize(PlatformLocalizationDictionary.Действие_Удалить)
        };
        menus.Add(itemRemove);

        return menus;
    }

    /// <summary>
    ///     Удалить выбранный порт
    /// </summary>
    /// <param name="portObject"></param>
    public static void RemoveItemFromWp(ScsPortObjectDbKit portObject)
    {
        // A detached holder has no collection to remove from, so the method returns before asking
        // the user.
        if (portObject.Parent is null) return;
        if (CwPlatform.ResolveNotNull<IMessageBox>().Show(
                LocalizationManagerExtension.GetLocalizedString(
                    ObjectLibScsLocalizationDictionary.УдалитьВыбранныйОбъектИзКонфигурацииИВсехРабочихМест_),
                LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.Удаление_Объектов),
                MessageBoxButton.YesNo) != DialogResult.Yes)
            return;
        // Checked after the dialog because the holder may have left its parent while the prompt
        // was open; removing it again is skipped.
        if (portObject.Parent.Children.IndexOf(portObject) < 0) return;
        // Removing the holder also drops the ports beneath it, so the configuration's WpPorts
        // count falls and default graphics compatibility can change.
        portObject.Parent.Children.Remove(portObject);
    }
}
