/*
 * Acts as the root of a tree of DbKitItem nodes: it stores the DataSource itself and answers Kit
 * and GetDataType for itself, which ends the upward walks that descendants make through ParentKit.
 * Its Structure property writes the whole tree as indented XML through the inherited serializer
 * and rebuilds the tree from such XML. Child changes anywhere under the kit reach
 * OnStructureChanged, which raises StructureChanged unless a load is running. Outside code listens
 * through the nested weak event manager via SubscribeStructureChanged and
 * UnSubscribeStructureChanged.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data.Database_kits;
using Prisarix.Data.Forms;
using Prisarix.Kit.ImageContainer;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Text;
using System.Xml;

namespace Prisarix.Data;

public abstract class DbKit : DbKitItem, IDbObject, ICategoryProvider, IDbIdProvider, IDbConstructObject, IDbKit
{
    #region Consts

    public const string KitStructure = "KitStructure";

    #endregion //Consts

    #region Fields

    /// <summary>
    /// True only while the Structure setter loads XML, so children added by the load do not raise
    /// StructureChanged through OnStructureChanged.
    /// </summary>
    private bool _loading;
    /// <summary>
    /// Holds the last XML produced or accepted by Structure; the setter compares against it to skip
    /// reloading identical text.
    /// </summary>
    private string _structure = string.Empty;

    #endregion //Fields

    protected DbKit()
    {
        Children.CollectionChanged += ChildrenCollectionChanged;
    }

    public virtual IComparer<string> KitCategoryComparer => null;

    #region Properties

    public abstract string DbName { get; set; }

    protected bool ShowTree { get; set; } = true;

    public int DbId { get; set; } = -1;

    /// <summary>
    /// Stored on the kit itself; DbKitItem.DataSource on descendants walks up through ParentKit
    /// until it reaches this property.
    /// </summary>
    public override IDataSource DataSource { get; set; }

    public override bool IsDataSource => DataSource != null;

    [DataFieldPrimitive(Name = KitStructure, Text = KitStructure, Visible = false)]
    public string Structure
    {
        get
        {
            // Lets a subclass bring its state up to date before the tree is written; the setter
            // calls it again after a successful load.
            OnRefresh();
            var sb = new StringBuilder();
            var writerSetting = new XmlWriterSettings
            {
                Indent = true
            };
            var writer = XmlWriter.Create(sb, writerSetting);
            // Writes this kit and its DbKitItem descendants; DbKitItemSerializer.SaveProperty
            // decides which properties appear.
            _serilizer.Save(writer, this);
            writer.Close();
            _structure = sb.ToString();
            return _structure;
        }
        set
        {
            // Identical text, or a null or empty string, leaves the tree unchanged.
            if (_structure == value) return;

            if (string.IsNullOrEmpty(value)) return;

            try
            {
                _loading = true;

                var doc = new XmlDocument();

                // Malformed XML throws here, and finally still resets _loading before the
                // exception leaves the setter.
                doc.LoadXml(value);

                // The root element must carry the name registered for this kit's type; otherwise
                // the text is ignored, _loading is reset by finally, and OnRefresh is not called.
                var itemTypeName = ((Item)SerializableItemTypeCache.GetKitItemType(GetType())).Name;
                if (doc.DocumentElement.Name != (itemTypeName ?? "")) return;

                var element = doc.DocumentElement;
                _serilizer.Load(element, this);
                _structure = value;
            }
            finally
            {
                _loading = false;
            }
            OnRefresh();
        }
    }

    #endregion //Properties

    protected virtual void OnRefresh()
    {
    }

    public bool Edit(IDataSource dataSource)
    {
        using (var dlg = new DbObjectsEditorForm())
        {
            dlg.SetKit(this);
            // Returns true only when the editor closes with OK; the owner is taken from the
            // IDialogStack resolved through CwPlatform.
            return dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) == System.Windows.Forms.DialogResult.OK;
        }
    }

    #region overrides

    /// <summary>
    /// Ends the upward chain of DbKitItem.GetDataType, so every descendant reports the concrete kit
    /// type.
    /// </summary>
    protected override Type GetDataType()
    {
        return GetType();
    }

    #endregion //overrides

    #region Events

    protected event EventHandler StructureChanged;

    /// <summary>
    /// Called from DbKitItem.ChildrenCollectionChanged on any node whose Kit resolves to this kit.
    /// </summary>
    public void OnStructureChanged()
    {
        if (_loading) return;
        StructureChanged?.Invoke(this, EventArgs.Empty);
    }

    public IDataObject DataObject { get; set; }

    #endregion //Events

    #region IDbObject Members

    public virtual void OnCreateInDb()
    {
    }

    /// <summary>
    /// Ends the upward chain of DbKitItem.Kit, so every descendant whose chain reaches this kit
    /// reports this instance.
    /// </summary>
    public override IDbKit Kit => this;

    #endregion //IDbObject Members

    private void ChildrenCollectionChanged(object sender,
        ItemCollectionChangeEventArgs e)
    {
    }

    #region IDbConstructObject Members

    public virtual void SetEmptyObject(IDbObject emptyObject) { }

    #endregion //IDbConstructObject Members

    #region IDbObject Members

    public virtual string DbTitle => DbName;

    public bool IsDbSerialization { get; set; }

    #endregion

    #region IUseBitmap Members

    public virtual IImageSource Bitmap => null;

    public virtual bool HasBitmap => false;

    #endregion //IUseBitmap Members

    #region ICategoryProvider Members

    public void UnSubscribeStructureChanged(ICwWeakEventListener subscriber)
    {
        DbKitStructureChangedWeakEventManager.RemoveListener(this, subscriber);
    }

    public void SubscribeStructureChanged(ICwWeakEventListener subscriber)
    {
        DbKitStructureChangedWeakEventManager.AddListener(this, subscriber);
    }

    #region Nested type: DbKitStructureChangedWeakEventManager

    /// <summary>
    /// Bridges StructureChanged to listeners: it subscribes to a kit's event in StartListening,
    /// removes that subscription in StopListening and forwards each raise through DeliverEvent.
    /// </summary>
    public sealed class DbKitStructureChangedWeakEventManager : CwWeakEventManager<DbKit, EventArgs, ICwWeakEventListener>
    {
        #region overrides

        protected override void StartListening(DbKit source)
        {
            source.StructureChanged += ItemCategoryChanged;
        }

        private void ItemCategoryChanged(object sender, EventArgs e)
        {
            DeliverEvent(sender, e);
        }

        protected override void StopListening(DbKit source)
        {
            source.StructureChanged -= ItemCategoryChanged;
        }

        #endregion //overrides

        #region Properties

        /// <summary>
        /// Resolved through the base class's GetEventManager on each call of AddListener or
        /// RemoveListener.
        /// </summary>
        private static DbKitStructureChangedWeakEventManager CurrentManager => GetEventManager<DbKitStructureChangedWeakEventManager>();

        #endregion //Properties

        #region Methods

        public static void AddListener(DbKit source, ICwWeakEventListener listener)
        {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(DbKit source, ICwWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        #endregion
    }

    #endregion //Nested type: DbKitStructureChangedWeakEventManager
    #endregion //ICategoryProvider Members
}
