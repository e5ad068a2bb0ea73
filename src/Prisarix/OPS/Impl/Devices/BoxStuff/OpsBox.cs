/*
 * Models a box device: its marking and mask properties, a custom property page and an image for
 * the property grid. The marking getters read the served socket list from OpsBoxMethods and fall
 * back to "X" unless exactly one socket is served. The property page shows a BoxForm in a loop
 * until the user stops, then saves. The image is cached in BoxImage and rebuilt lazily while
 * _updatePicture is set, and DbId changes outside serialization set it. Contact group and train
 * operations are forwarded to OpsBoxMethods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Data;
using Prisarix.Kit.Editors;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Impl.Devices.DevicesData;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.Devices.BoxStuff;

/// <summary>Бокс</summary>
[MainImplementedInterface(typeof(IOpsBox), DeviceCreateType.OpsBox)]
[DbMapType(typeof(DbOpsBox))]
[UgoType(5037, Version = 20, Text = ObjectLibOpsLocalizationDictionary.Box)]
public sealed class OpsBox : OpsDevice, IOpsBusBox, ICustomPropetyPage, IMasterDeviceNumberProvider, IPropertyGridImageProvider, IOpsSlotSocketMarkableDevice
{
    /// <summary>
    /// The record typed as IOpsDevice declares it; the Db of this class hides the inherited ones, so the
    /// interface member is implemented explicitly.
    /// </summary>
    global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsDevice.Db => Db as global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice;

    #region IPropertyGridImageProvider Members
    /// <summary>
    /// Tells the property grid to read PropertyGridImage again; it is raised by
    /// InvokePropertyGridImageChanged.
    /// </summary>
    public event EventHandler PropertyGridImageChanged;

    /// <summary>
    /// Cached image, written only by UpdateImage and returned by PropertyGridImage.
    /// </summary>
    private IImageSource BoxImage { get; set; }

    /// <summary>Поле хранит принудительный флаг обновления изображения для бокса</summary>
    private bool _updatePicture = true;

    /// <summary>Принудительное обновление информации для PropertyGrid</summary>
    public void InvokePropertyGridImageChanged()
    {
        // The null-conditional call makes raising the event a no-op when there are no subscribers.
        PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
    }
    #endregion

    /// <summary>Версия формата объекта</summary>
    public const int Version = 20;

    public OpsBox(IAcadNet net, IContainer container) : base(net, container)
    {
    }

    /// <summary>
    /// Takes the container from the platform resolver instead of requiring the caller to pass one.
    /// </summary>
    public OpsBox(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
    {
    }

    /// <summary>
    /// Cast with as, so it is null when DbRef is not a DbOpsBox.
    /// </summary>
    public DbOpsBox Db => DbRef as DbOpsBox;

    /// <summary>Код объекта в бд</summary>
    [UgoProperty]
    public override int DbId
    {
        get => base.DbId;
        set
        {
            base.DbId = value;

            // While serialization is running, a new DbId changes neither the image flag nor the
            // event; otherwise the next image read rebuilds the picture.
            if (!SerializationInProgress)
            {
                _updatePicture = true;
                InvokePropertyGridImageChanged();
            }
        }
    }

    /// <summary>Создание пустой ссылки на бд</summary>
    /// <returns>созданная ссылка</returns>
    protected override IDbObject EmptyDbRef() => DbOpsBox.EmptyObjRef;

    #region ICustomAddObject Members
    public override bool IsCanAddToObj => true;
    #endregion

    /// <summary>Маркировка устройства контроля</summary>
    public string MarkControlDevice
    {
        get
        {
            var lst = GetServeSocketList();
            // Zero sockets, or several of them, give no single controlling device, hence "X".
            if (lst.Count != 1)
            {
                return "X";
            }

            ///Маркировка слота или настройки
            var slot = lst[0].ParentObject as IControlDevice;
            // A socket whose parent is not an IControlDevice also yields "X".
            return slot != null ? slot.ControlDeviceNumber : "X";
        }

    }

    private string _slotSocketsMask;

    /// <summary>Маска слотов</summary>
    /// <remarks>Подключение устройства к контроллеру произойдет автоматически</remarks>
    [UgoProperty]
    [Property(Text = CaeProjectLocalizationDictionary.SlotsMask, Category = PlatformLocalizationDictionary.Main, EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsBox>>))]
    public string SlotSocketsMask
    {
        // A null or empty mask reads back as a localized "<controller>.<slot>" template, so
        // assigning an empty string restores the template.
        get => string.IsNullOrEmpty(_slotSocketsMask) ? $"<{LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.ControllerNumber)}>.<{LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.SlotNumber)}>" : _slotSocketsMask;
        set
        {
            _slotSocketsMask = value;
        }
    }

    /// <summary>Маркировка жилы ведомого поезда для обслуживания</summary>
    public string MarkSlaveTrainNumber
    {
        get
        {
            var lstSocket = GetServeSocketList();
            if (lstSocket.Count != 1)
            {
                return "X";
            }

            // First() cannot throw here because the count was checked to be exactly 1.
            return lstSocket.First().TrainName;
        }
    }

    /// <summary>Маркировка метки ведомого поезда для обслуживания</summary>
    public string MarkSlaveTrainLabel
    {
        get
        {
            var lstSocket = GetServeSocketList();
            if (lstSocket.Count != 1)
            {
                return "X";
            }

            return lstSocket.First().MarkSlaveTrainLabel;
        }
    }

    /// <summary>Маркировка поезда</summary>
    public string MarkTrainNumber => TrainNumberForMarkingStr;

    /// <summary>Маркировка поезда</summary>
    public string AddressTrainNumber => DeviceAddressPrp;

    /// <inheritdoc/>
    public override string Category => LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.FiderControlDevices);

    /// <inheritdoc/>
    public override Enum Image => OpsImages.OpsImages.OpsBox;

    /// <summary>Получить слоты, обслуживаемые боксом</summary>
    public List<IOpsSlotSocket> GetServeSocketList() => OpsBoxMethods.GetServeSocketList(this);

    #region ICustomPropetyPage Members
    /// <inheritdoc />
    bool ICustomPropetyPage.DoAction() => false;

    /// <inheritdoc />
    bool ICustomPropetyPage.IsOwnPropertyPage() => true;

    void ICustomPropetyPage.ShowProprtyPage()
    {
        // The using declaration disposes the form only after the loop and Save have finished.
        using var structureForm = new BoxForm();
        structureForm.SetBox(this);

        // Every existing contact group gets the form reference before the first display.
        foreach (var cGroup in GetChildren<IOpsBoxContactGroup>())
        {
            cGroup.StructureForm = structureForm;
        }

        // Retry adds a group and shows the form again. Any other result continues only if the
        // selected object is a contact group whose DoAction returns true. That group is then
        // reselected and the form is redisplayed.
        while (true)
        {
            structureForm.ExpandTree();

            FormExtensions.ShowDialogOnOwner(structureForm, CwPlatform.ResolveNotNull<IDialogStack>());

            if (structureForm.DialogResult is DialogResult.Retry)
            {
                AddNewContactGroup(structureForm);
            }
            else
            {
                if (structureForm.SelectedObject is not IOpsBoxContactGroup contactGroup)
                {
                    break;
                }

                if (!contactGroup.DoAction())
                {
                    break;
                }

                structureForm.SetSelectedObject(contactGroup);
            }
        }

        // Runs on every exit from the loop, including a cancelled dialog.
        Save();
    }

    void ICustomPropetyPage.BeforShowPropPage()
    {
    }

    void ICustomPropetyPage.AfterShowPropPage()
    {
    }
    #endregion

    /// <summary>Обновляет изображение бокса, картинка по факту формируется в PropertyGrid из-за сжатия</summary>
    public void UpdateImage()
    {
        // Rebuilds the picture, clears the dirty flag and then notifies both the property grid and
        // object-change listeners.
        BoxImage = BoxImageBuilder.CreateImage(this);
        _updatePicture = false;
        InvokePropertyGridImageChanged();
        OnObjectChanged();
    }

    /// <summary>Предоставить картинку для PropertyGrid</summary>
    IImageSource IPropertyGridImageProvider.PropertyGridImage
    {
        get
        {
            // _updatePicture starts as true, so the first read always builds the image.
            if (_updatePicture)
            {
                UpdateImage();
            }

            return BoxImage;
        }
    }

    /// <summary>Добавить новую группу контактов</summary>
    /// <param name="structureForm"></param>
    private void AddNewContactGroup(Form structureForm)
    {
        // Called from the property page loop when BoxForm returns Retry.
        OpsBoxMethods.AddNewContactGroup(this, structureForm);
    }

    /// <summary>Показать форму создания группы контактов</summary>
    /// <param name="selectedWire">Выбранная жила кабеля</param>
    /// <returns>Выбранный контакт</returns>
    public IOpsBoxContactGroup? ShowCreateContactGroupForm(out int selectedWire)
        => OpsBoxMethods.ShowCreateContactGroupForm(this, out selectedWire);

    /// <summary>
    /// Получить противоположную группу
    /// </summary>
    /// <param name="contactGroup">Группа</param>
    /// <returns>Противоположная группа</returns>
    public List<IOpsBoxContactGroup> GetOppositeGroups(IOpsBoxContactGroup contactGroup)
        => OpsBoxMethods.GetOpositeGroups(this, contactGroup);

    /// <summary>Добавить ведомый поезд для обслуживания</summary>
    public void AddServeTrain(IOpsSlotSocket socket)
        => OpsBoxMethods.AddServeTrain(this, socket);

    /// <summary>Удаление верхнего объекта</summary>
    /// <param name="delObj">Удаляемый объект</param>
    public void DeleteObject(IAcadObject delObj) =>
        OpsBoxMethods.DeleteObject(this, delObj);

    /// <summary>Добавить ведомый поезд для обслуживания(пустой)</summary>
    public void AddServeTrain()
        => OpsBoxMethods.AddServeTrain(this);

    /// <summary>
    /// Always false for a box.
    /// </summary>
    public override bool IsDictate => false;

    /// <summary>Маркировка жилы имеющей ведущий поезд</summary>
    public string? MasterDeviceNumber => MarkControllerDevice;

    /// <summary>Маркировка устройства контроля</summary>
    public string? MarkControllerDevice => GetMarkOfControlDevice();

    /// <summary>
    /// Explicit implementation that forwards reads and writes to the class's own ObjectLabel.
    /// </summary>
    string IOpsDevice.ObjectLabel
    {
        get => ObjectLabel;
        set => ObjectLabel = value;
    }

    /// <summary>
    /// Returns the same record as Db, typed as IDbObject, and is null under the same conditions.
    /// </summary>
    IDbObject IBusDevice.Db => Db;
}
