/*
 * A kit item for a resistive reactor that keeps one or two fider child items in step with its
 * output type. It builds its display text from the reactor number and the referenced reactor's
 * name. Setting OutNumber rebuilds the children only when the item belongs to a kit that is not
 * being loaded from the database. KiOutput1 and KiOutput2 read the first two fider children back
 * by position.
 */
using System;
using System.Collections.Generic;
using Prisarix;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

[ItemSerializable]
public sealed class ElDbReactorKitItem : FiderListProviderKitItem
{
    /// <summary>
    /// Starts as a new reactor object instead of null, so Text can read DbName before any reactor
    /// is chosen.
    /// </summary>
    private DbElResistReactor _resistReactor = new();
    private ElDbReactorOutType _outNumber;
    private int _reactorNumber;
    
    [PropertyOrder(100)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
    [Prisarix.Reflection.Property(Name = "ResistReactor", Text = PlatformLocalizationDictionary.Объект, Category = PlatformLocalizationDictionary.Ссылочные,
        EditorType = typeof(Data.Forms.Design.DbEditorExistObjectNotFiltred))]
    public DbElResistReactor ResistReactor
    {
        get
        {
            return _resistReactor;
        }
        set
        {
            _resistReactor = value;
            OnTextChanged();
        }
    }

    [DatabaseSerializable]
    [PropertyOrder(101)]
    [Prisarix.Reflection.Property(Text = ElsLocalizationDictionary.КоличествоВыходов, Category = PlatformLocalizationDictionary.Ссылочные)]
    public ElDbReactorOutType OutNumber
    {
        get { return _outNumber; }
        set
        {
            _outNumber = value;

            // With no kit, or while the kit is being deserialized, only the value is stored and
            // the children stay as they were loaded.
            if (this.Kit == null)
            {
                return;
            }

            if (this.Kit.IsDbSerialization)
            {
                return;
            }
            
            // Trims the children to at most two fiders and then makes sure there is at least one,
            // so the switch below sees one or two. For example, three fiders with DOUBLE leaves
            // two; no fiders with DOUBLE adds one here and one in the switch.
            var childFiders = GetChildren<DbElFiderKitItem>();

            if (childFiders.Count > 2)
            {
                for (int i = 2; i < childFiders.Count; i++)
                {
                    Children.Remove(childFiders[i]);
                }
            }

            if (childFiders.Count == 0)
            {
                AddNewFiderKitItem();
            }
            
            // Read again because the removals and the addition above changed the children.
            childFiders = GetChildren<DbElFiderKitItem>();
            
            // SINGLE drops the second fider and DOUBLE adds one when only one exists; any other
            // value leaves the count as the trimming left it.
            switch (value)
            {
                case ElDbReactorOutType.SINGLE:
                    if (childFiders.Count == 2)
                    { 
                        Children.Remove(childFiders[1]);
                    }

                    break;
                case ElDbReactorOutType.DOUBLE:
                    if (childFiders.Count == 1)
                    {
                        AddNewFiderKitItem();
                    }

                    break;
            }
        }
    }

    [DatabaseSerializable]
    public int ReactorNumber
    {
        get { return _reactorNumber; }
        set 
        { 
            // OnTextChanged is raised because Text is built from this number, just as the
            // ResistReactor setter raises it for the name.
            _reactorNumber = value;
            OnTextChanged();
        }
    }
    
    public override string Text
    {
        // Always computed from the localized format string, ReactorNumber and the reactor's
        // DbName. A value given to the setter goes to base.Text but is never read back here.
        get { return string.Format(LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Реактор_0___1_), ReactorNumber, ResistReactor.DbName); }
        set
        {
            base.Text = value;
        }
    }
    
    /// <summary>
    /// The first fider child, or null when the item has none.
    /// </summary>
    public DbElFiderKitItem KiOutput1
    {
        get
        {
            var list = GetChildren<DbElFiderKitItem>();

            if (list.Count == 0)
            {
                return null;
            }
            
            return list[0];
        }       
    }
    
    /// <summary>
    /// The second fider child, or null when the item has fewer than two.
    /// </summary>
    public DbElFiderKitItem KiOutput2
    {
        get
        {
            var list = GetChildren<DbElFiderKitItem>();

            if (list.Count < 2)
            {
                return null;
            }
            
            return list[1];
        }       
    }
    
    public override IEnumerable<Enum> Images
    {
        get
        {
            return new System.Collections.Generic.List<Enum>()
                { ElectricaImages.ResistReactor};
        }
    }
}
