/*
 * Holds the data for a bus box device that serves slot sockets. Its marking strings come from the
 * list of serving sockets that OpsBoxMethods returns, and they fall back to "X" unless exactly one
 * socket serves the box. Its custom property page runs a BoxForm dialog in a loop and saves once
 * the loop ends. The property-grid image is built lazily on the first read and rebuilt whenever
 * UpdateImage is called, and each rebuild raises PropertyGridImageChanged. Operations on contact
 * groups and serve trains are passed to OpsBoxMethods with this box as the first argument.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Db;
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Impl.Devices.BoxStuff;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.OpsImages;
using Prisarix.OPS.Static;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.Editors;
using Prisarix.Kit.PropertyPage;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.CAE.Localization;
using Prisarix.CAE;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Impl.Devices.DevicesData;

[DbMapType(typeof(DbOpsBox))]
[UgoType(5048, Version = Version, Text = ObjectLibOpsLocalizationDictionary.BusBoxServeDevice)]
public sealed class OpsBoxData : OpsDeviceData, IOpsBusBox, ICustomPropetyPage, IMasterDeviceNumberProvider, IPropertyGridImageProvider, IOpsSlotSocketMarkableDevice
{
    /// <summary>
    /// When this is null or empty, the SlotSocketsMask getter returns a localized default pattern
    /// instead.
    /// </summary>
    private string _slotSocketsMask;
    public const int Version = 4;
    /// <summary>
    /// This starts true, so the first read of PropertyGridImage builds the image. UpdateImage
    /// resets it to false.
    /// </summary>
    private bool _updatePicture = true;

    public OpsBoxData(IAcadNet net, Platform.Platform.IContainer container)
        : base(net, container)
    {
    }

    public OpsBoxData(IAcadNet net)
        : this(net, CwPlatform.ResolveNotNull<Platform.Platform.IContainer>())
    {
    }

    public DbOpsBox Db
    {
        get
        {
            // The `as` cast gives null when DbRef is not a DbOpsBox.
            return DbRef as DbOpsBox;
        }
    }

    protected override IDbObject EmptyDbRef()
    {
        return DbOpsBox.EmptyObjRef;
    }

    public override object SelectUgoOpsDeviceData()
    {
        return GetUgoName(typeof(OpsBox));
    }

    public override bool IsCanAddToObj
    {
        get
        {
            return true;
        }
    }

    public string MarkControlDevice
    {
        get
        {
            var serveSockets = GetServeSocketList();

            // Returns "X" when zero sockets or several sockets serve the box. It also returns "X"
            // when the one socket's parent is not an IControlDevice.
            if (serveSockets.Count != 1)
            {
                return "X";
            }

            if (serveSockets[0].ParentObject is IControlDevice controlDevice)
            {
                return controlDevice.ControlDeviceNumber;
            }

            return "X";
        }
    }

    public string MarkSlaveTrainNumber
    {
        get
        {
            var serveSockets = GetServeSocketList();

            // Uses the same single-socket rule as MarkControlDevice. With exactly one serving
            // socket, the result is that socket's TrainName.
            if (serveSockets.Count != 1)
            {
                return "X";
            }

            return serveSockets[0].TrainName;
        }
    }

    public string MarkSlaveTrainLabel
    {
        get
        {
            var serveSockets = GetServeSocketList();

            if (serveSockets.Count != 1)
            {
                return "X";
            }

            return serveSockets[0].MarkSlaveTrainLabel;
        }
    }

    public string MarkTrainNumber
    {
        get
        {
            return TrainNumberForMarkingStr;
        }
    }

    public string AddressTrainNumber
    {
        get
        {
            return DeviceAddressPrp;
        }
    }

    public string Category
    {
        get
        {
            return ObjectLibOpsLocalizationDictionary.ServeBoxDevices.GetLocalizedString();
        }
    }

    public override Enum Image
    {
        get
        {
            return OpsImages.OpsImages.ServeBox;
        }
    }

    public List<IOpsSlotSocket> GetServeSocketList()
    {
        return OpsBoxMethods.GetServeSocketList(this);
    }

    [UgoProperty]
    [Property(Text = CaeProjectLocalizationDictionary.BusBoxServeMask, Category = PlatformLocalizationDictionary.General,
        EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsBoxData>>))]
    public string SlotSocketsMask
    {
        get
        {
            // IsNullOrEmpty means that assigning "" also brings back the default. It takes the
            // form "<controller>.<train>", built from the two localized words.
            if (string.IsNullOrEmpty(_slotSocketsMask))
            {
                return $"<{ObjectLibOpsLocalizationDictionary.ControllerDevice.GetLocalizedString()}>.<{ObjectLibOpsLocalizationDictionary.Train.GetLocalizedString()}>";
            }

            return _slotSocketsMask;
        }
        set
        {
            _slotSocketsMask = value;
        }
    }

    bool ICustomPropetyPage.DoAction()
    {
        return false;
    }

    bool ICustomPropetyPage.IsOwnPropertyPage()
    {
        return true;
    }

    void ICustomPropetyPage.ShowProprtyPage()
    {
        using (BoxForm structureForm = new BoxForm())
        {
            structureForm.SetBox(this);
            // Every contact group gets a reference to the same form before the dialog loop starts.
            foreach (IOpsBoxContactGroup group in GetChildren<IOpsBoxContactGroup>())
            {
                group.StructureForm = structureForm;
            }

            while (true)
            {
                // Each pass expands the tree and reshows the dialog. An Ignore result adds a new
                // contact group and loops again. Any other result loops again only when the
                // selected object is a contact group whose DoAction returns true; otherwise the
                // loop exits.
                structureForm.ExpandTree();
                structureForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());

                if (structureForm.DialogResult == System.Windows.Forms.DialogResult.Ignore)
                {
                    AddNewContactGroup(structureForm);
                }
                else
                {
                    IOpsBoxContactGroup contactGroup = structureForm.SelectedObject as IOpsBoxContactGroup;

                    if (contactGroup == null || !contactGroup.DoAction())
                    {
                        break;
                    }

                    structureForm.SetSelectedObject(contactGroup);
                }
            }

            // Save runs exactly once, after the loop, whichever way the dialog ended. It still
            // runs inside the `using` block, so the form has not yet been disposed.
            Save();
        }
    }

    void ICustomPropetyPage.BeforShowPropPage()
    {
    }

    void ICustomPropetyPage.AfterShowPropPage()
    {
    }

    public void UpdateImage()
    {
        // The order is: build the image, clear the flag, notify grid listeners, then signal a
        // general object change.
        BoxImage = BoxImageBuilder.CreateImage(this);
        _updatePicture = false;
        InvokePropertyGridImageChanged(EventArgs.Empty);
        OnObjectChanged();
    }

    private IImageSource BoxImage { get; set; }

    IImageSource IPropertyGridImageProvider.PropertyGridImage
    {
        get
        {
            // The image is rebuilt only while the flag is set, so later reads return the cached
            // BoxImage.
            if (_updatePicture)
            {
                UpdateImage();
            }

            return BoxImage;
        }
    }

    public event EventHandler PropertyGridImageChanged;

    public void InvokePropertyGridImageChanged(
        EventArgs e)
    {
        // The null-conditional call does nothing when no handler is subscribed.
        PropertyGridImageChanged?.Invoke(this, e);
    }

    private void AddNewContactGroup(System.Windows.Forms.Form structureForm)
    {
        OpsBoxMethods.AddNewContactGroup(this, structureForm);
    }

    public IOpsBoxContactGroup ShowCreateContactGroupForm(out int selectedWire)
    {
        return OpsBoxMethods.ShowCreateContactGroupForm(this, out selectedWire);
    }

    public List<IOpsBoxContactGroup> GetOppositeGroups(IOpsBoxContactGroup contactGroup)
    {
        return OpsBoxMethods.GetOpositeGroups(this, contactGroup);
    }

    public void AddServeTrain(IOpsSlotSocket socket)
    {
        OpsBoxMethods.AddServeTrain((IOpsBusBox)this, socket);
    }

    public void DeleteObject(IAcadObject delObj)
    {
        OpsBoxMethods.DeleteObject(this, delObj);
    }

    public void AddServeTrain()
    {
        OpsBoxMethods.AddServeTrain((IOpsBusBox)this);
    }
    public string MarkControllerDevice
    {
        get
        {
            return GetMarkOfControlDevice();
        }
    }

    public string MasterDeviceNumber
    {
        get
        {
            // This returns the same value as MarkControllerDevice.
            return MarkControllerDevice;
        }
    }

    IDbObject IBusDevice.Db
    {
        get
        {
            // The explicit IBusDevice.Db reads the base-class property, not the typed Db above.
            return base.Db;
        }
    }
}
