/*
 * Models a cross cabinet whose children are phone profiles that occupy numbered slots. It exposes
 * the profiles' ports through the room, port-master and structure-tree interfaces it implements.
 * Slot occupancy is not stored: FillCellStructure rebuilds ArrPanels from ContentList each time
 * LastFreeCellIndex or IsSlotPosFree is read, so both see any change to the children.
 * InsertScsPanel keeps profiles in slot order and saves. The port lists, variant lists and
 * highlight pass all start again from ProfileList on every call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Et;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.Module;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.SCS.Utility;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.SCS;

[NoteTable(Text = ObjectLibScsLocalizationDictionary.ScsCrossDescription)]
public class ScsBaseCross : ScsShell, IRoomSlave, IPortArchitecture, IPortMaster, IStructureCompose
{
    /// <summary>
    /// Stored-format number for this type; the subclasses declare their own Version constant, which
    /// hides this one.
    /// </summary>
    public const int Version = 16;

    [SpecField(Text = PlatformLocalizationDictionary.Name)]
    public new DbScsBaseCross Db => DbRef as DbScsBaseCross;

    protected override IDbObject EmptyDbRef()
    {
        return DbScsBaseCross.EmptyObjRef;
    }

    /// <summary>
    /// Grid entry for the record id that reads and writes DbId directly; RefreshProperties.All
    /// makes the grid requery every property after a change.
    /// </summary>
    [PropertyOrder(102)]
    [Property(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.Property,
        HasResetMenuItem = true, ReadOnly = false)]
    [PropPageButton(Text = PlatformLocalizationDictionary.Name, Icon = Prisarix.Data.Images.Gear,
        HandlerType = typeof(ScsCrossDbIdChangerButtonHandler))]
    [RefreshProperties(RefreshProperties.All)]
    [Editor(typeof(DbIdEditor<ScsCrossDbIdChangerButtonHandler>), typeof(UITypeEditor))]
    [TypeConverter(typeof(DbIdConverterWithSelector<ScsShellDbIdPrpSelector>))]
    public override int DbIdPrp
    {
        get
        {
            return DbId;
        }
        set
        {
            DbId = value;
        }
    }

    /// <summary>
    /// Serialized backing store for Label, starting as "-" until a label is set.
    /// </summary>
    [UgoProperty]
    public string LabelSerialize { get; set; } = "-";

    /// <summary>
    /// Marks the cross as a slave only, not a master, and turns off renaming of its content.
    /// </summary>
    public ScsBaseCross(IAcadNet net, IContainer container)
        : base(net, container)
    {
        IsRenamingContent = false;
        IsMaster = false;
        IsSlave = true;
    }

    public ScsBaseCross(IAcadNet net)
        : this(net, CwPlatform.ResolveNotNull<IContainer>())
    {
    }

    [PropertyOrder(100)]
    [Property(Text = PlatformLocalizationDictionary.Label, Category = PlatformLocalizationDictionary.Property)]
    [SpecField(Text = PlatformLocalizationDictionary.Label)]
    public override string Label
    {
        get
        {
            return LabelSerialize;
        }
        set
        {
            // Setting Label also copies the text into TitleName, which the explicit
            // IPortSlave.SlaveName returns.
            LabelSerialize = value;
            TitleName = value;
        }
    }

    /// <summary>
    /// The position shown is ShellIndex as text; the setter discards any value, so it can't be
    /// edited here.
    /// </summary>
    [Markable(WireCommonLocalizationDictionary.PositionInSerial)]
    public override string ShellNumber
    {
        get
        {
            return ShellIndex.ToString();
        }
        set
        {
        }
    }

    /// <summary>
    /// Slot after the last occupied one, with gaps counted: panels at slot 1 (size 2) and slot 4
    /// (size 1) give 4 cells, so this returns 5.
    /// </summary>
    public int LastFreeCellIndex
    {
        get
        {
            FillCellStructure();
            return ArrPanels.Count + 1;
        }
    }

    /// <summary>
    /// One-based slot map: entry i-1 holds the profile in slot i, or null for an empty slot before
    /// the last occupied one.
    /// </summary>
    private List<ScsPhoneProfile> ArrPanels { get; } = new List<ScsPhoneProfile>();

    /// <summary>
    /// Walks ContentList in stored order, adding null for each skipped slot and then the profile
    /// once for each slot it spans. It skips children that aren't profiles and profiles with
    /// SlotNumber 0 or less. For example, slot 1 size 2 followed by slot 4 size 1 yields [p1, p1,
    /// null, p2]. A profile whose slot is below the expected next slot adds no gap and is appended
    /// at the current end.
    /// </summary>
    private void FillCellStructure()
    {
        ArrPanels.Clear();
        int nextSlot = 1;
        foreach (IAcadObject content in ContentList)
        {
            if (content is ScsPhoneProfile { SlotNumber: > 0 } scsPhoneProfile)
            {
                int slotNumber = scsPhoneProfile.SlotNumber;
                for (int i = nextSlot; i < slotNumber; i++)
                {
                    ArrPanels.Add(null);
                }
                for (int j = slotNumber; j < slotNumber + scsPhoneProfile.SlotSize; j++)
                {
                    ArrPanels.Add(scsPhoneProfile);
                }
                nextSlot = slotNumber + scsPhoneProfile.SlotSize;
            }
        }
    }

    /// <summary>
    /// Puts the panel before the first profile whose SlotNumber is equal or greater, or at the end
    /// if there is none, which keeps the order FillCellStructure walks. A child that isn't a
    /// profile gives a null slot, so the lifted comparison is false and the child is passed over.
    /// </summary>
    public void InsertScsPanel(ScsPhoneProfile panel)
    {
        for (int i = 0; i < ContentList.Count; i++)
        {
            int? slotNumber = (ContentList[i] as ScsPhoneProfile)?.SlotNumber;
            if (slotNumber >= panel.SlotNumber)
            {
                ContentList.Insert(i, panel);
                SaveMe();
                return;
            }
        }
        ContentList.Add(panel);
        SaveMe();
    }

    /// <summary>
    /// pos is a one-based slot and size the number of slots wanted. A start past the mapped cells
    /// is always free, and a range running past the last mapped cell is not. Otherwise every cell
    /// in the range must be null. With [p1, p1, null, p2]: (3,1) is true, (3,2) is false because
    /// slot 4 is taken, (3,3) is false, and (5,3) is true.
    /// </summary>
    public bool IsSlotPosFree(int pos, int size)
    {
        FillCellStructure();
        if (pos > ArrPanels.Count)
        {
            return true;
        }
        if (pos + size > ArrPanels.Count + 1)
        {
            return false;
        }
        for (int i = pos - 1; i < pos + size - 1; i++)
        {
            if (ArrPanels[i] != null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Profiles are fetched from GetChildren on every read, so the lists below reflect the current
    /// children.
    /// </summary>
    public List<ScsPhoneProfile> ProfileList
    {
        get
        {
            return GetChildren<ScsPhoneProfile>();
        }
    }

    public List<ScsGroupPort> OwnPortList
    {
        get
        {
            List<ScsGroupPort> list = new List<ScsGroupPort>();
            foreach (ScsPhoneProfile profile in ProfileList)
            {
                list.AddRange(profile.OwnPortList);
            }
            return list;
        }
    }

    public List<ScsGroupPort> GroupPortList
    {
        get
        {
            List<ScsGroupPort> list = new List<ScsGroupPort>();
            foreach (ScsPhoneProfile profile in ProfileList)
            {
                list.AddRange(profile.GetGroupPortList());
            }
            return list;
        }
    }

    public List<ScsGroupPort> GetPorts(ScsProfileVariant variant)
    {
        List<ScsGroupPort> list = new List<ScsGroupPort>();
        foreach (ScsPhoneProfile variantProfile in GetVariantProfiles(variant))
        {
            list.AddRange(variantProfile.GetGroupPortList());
        }
        return list;
    }

    /// <summary>
    /// Keeps distinct variants in first-seen order; List.Contains uses the variant's equality, so
    /// profiles that share a variant add it once.
    /// </summary>
    public List<ScsProfileVariant> ProfileVariants
    {
        get
        {
            List<ScsProfileVariant> list = new List<ScsProfileVariant>();
            foreach (ScsPhoneProfile profile in ProfileList)
            {
                if (!list.Contains(profile.ProfileVariant))
                {
                    list.Add(profile.ProfileVariant);
                }
            }
            return list;
        }
    }

    public List<ScsPhoneProfile> GetVariantProfiles(ScsProfileVariant variant)
    {
        List<ScsPhoneProfile> list = new List<ScsPhoneProfile>();
        foreach (ScsPhoneProfile profile in ProfileList)
        {
            if (profile.ProfileVariant == variant)
            {
                list.Add(profile);
            }
        }
        return list;
    }

    /// <summary>
    /// Fills the localized template with the label and then the Db record name.
    /// </summary>
    protected override string GetTooltipString()
    {
        return string.Format(
            ObjectLibScsLocalizationDictionary.CrossCabinetTooltipStringTemplate.GetLocalizedString(), Label, Db.DbName);
    }

    public override Enum Image => Prisarix.ObjectLib.SCS.Db.Images.PhoneCabin;

    /// <summary>
    /// Marks the cross yellow. For each profile it collects the main owners of slave-list ports
    /// that have a ParentObject. Owners from the active panel go to GreenObjects and all others to
    /// YellowObjects, so an owner linked to two panels can land in both. The buffer is cleared for
    /// each profile, and AddRange has already copied its earlier contents.
    /// </summary>
    public ConnectHighlightInfo HighLightShellEquip(IAcadObject activePanel, ConnectHighlightInfo hlArg)
    {
        hlArg.YellowObjects.Add(AcId);
        List<GlobalId> list = new List<GlobalId>();
        foreach (ScsPhoneProfile profile in ProfileList)
        {
            List<AcadObjectRef> slaveList = profile.SlaveList;
            list.Clear();
            {
                foreach (AcadObjectRef refObj in slaveList)
                {
                    if (refObj.RefObject is IScsPort { ParentObject: { } } scsPort)
                    {
                        IAcadObject mainOwner = scsPort.MainOwner;
                        list.Add(mainOwner.AcId);
                    }
                }
                if (profile == activePanel)
                {
                    hlArg.GreenObjects.AddRange(list);
                }
                else
                {
                    hlArg.YellowObjects.AddRange(list);
                }
            }
        }
        return hlArg;
    }

    string IPortSlave.SlaveName
    {
        get
        {
            return TitleName;
        }
    }

    string IPortSlave.SlaveDbName
    {
        get
        {
            return Db.DbName;
        }
    }

    object IPortSlave.SlaveOwner => this;

    string IRoomSlave.Category
    {
        get
        {
            return ObjectLibScsLocalizationDictionary.Cabinet.GetLocalizedString();
        }
    }

    /// <summary>
    /// The cross reports room index -1 and ignores assignments.
    /// </summary>
    int IRoomSlave.RoomIndex
    {
        get
        {
            return -1;
        }
        set
        {
        }
    }

    /// <summary>
    /// Black text for port listings; ScsPhoneCross replaces this for its own instances.
    /// </summary>
    CwColor IPortSlave.TextColor
    {
        get
        {
            return CwColors.Black;
        }
    }

    /// <summary>
    /// The profiles themselves serve as this master's ports, one per profile in ProfileList order.
    /// </summary>
    List<IPort> IPortMaster.PortList
    {
        get
        {
            List<IPort> list = new List<IPort>();
            foreach (ScsPhoneProfile profile in ProfileList)
            {
                list.Add(profile);
            }
            return list;
        }
    }

    bool IPortMaster.IsDictate
    {
        get
        {
            return true;
        }
    }

    bool IPortMaster.IsPortExpandable
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// In the structure tree, objects may be added under the cross but not removed or moved up or
    /// down from here.
    /// </summary>
    bool IStructureCompose.IsCanAddToObj
    {
        get
        {
            return true;
        }
    }

    bool IStructureCompose.IsCanRemoveObj
    {
        get
        {
            return false;
        }
    }

    bool IStructureCompose.IsCanUpObj
    {
        get
        {
            return false;
        }
    }

    bool IStructureCompose.IsCanDownObj
    {
        get
        {
            return false;
        }
    }

    public override Type PersonalUtilityType
    {
        get
        {
            return typeof(ScsPhoneCrossUtilitySet);
        }
    }

    /// <summary>
    /// Single box sized from the Db width, depth and height and placed on the object's layer, with
    /// its point raised by half the height: DbHeight 2000 puts it at z 1000.
    /// </summary>
    protected override List<IViewPart> GetGraphicDefaultViewParts()
    {
        return new List<IViewPart>
        {
            new BoxViewPart(
                new Point3d(0.0, 0.0, Db.DbHeight / 2.0), Db.DbWidth, Db.DbDepth, Db.DbHeight, true, 0.0, 0.0, 0.0)
            {
                LayerName = LayerName
            }
        };
    }
}
