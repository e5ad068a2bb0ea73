/*
 * Registers the item types that plug-in assemblies export. On connect, it adds the workspace
 * project type, scans each plug-in assembly for public classes with an item attribute, and then
 * appends the any-file document type. Project, document and view types go into static collections
 * exposed through the static properties. Private hashtables, keyed by class and by attribute, keep
 * the documents and views for a later pass. On start-up that pass links documents and views in
 * both directions and gives each unlinked document the default view; disconnect empties both the
 * tables and the collections.
 */
using System;
using System.Collections;
using System.Linq;
using Prisarix.Reflection;
using AppType = Prisarix.Studio.ApplicationTypeEnum;
using ItemIconedAttribute = Prisarix.Studio.Attributes.ItemIconedAttribute;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Core.Solution.Views;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Solution
{
    [Component]
    public sealed partial class WorkspaceExtension : IExtension
    {
        /// <summary>
        /// DocTypes and PrjTypes return the Items of the internal registries, and Workspace returns
        /// the single static Workspace instance, so every caller shares the same lists.
        /// </summary>
        public static IDocumentTypeCollection DocTypes { get { return DocumentTypes.Items; } }
        public static IProjectTypeCollection PrjTypes { get { return ProjectTypes.Items; } }
        public static IViewTypes ViewTypes { get { return _ViewTypes; } }
        public static IWorkspace Workspace { get { return _Solution; } }

        internal static readonly DocumentTypes DocumentTypes = new DocumentTypes();
        internal static readonly ProjectTypes ProjectTypes = new ProjectTypes();
        internal static readonly ViewTypeList _ViewTypes = new ViewTypeList();
        internal static readonly AnyFileDocumentType _anyFile = new AnyFileDocumentType();
        internal static readonly Workspace _Solution = new Workspace();

        /// <summary>
        /// Documents and views are each remembered twice: by implementing class, used to resolve
        /// types named in attributes, and by attribute object, used to read each attribute's
        /// declared links.
        /// </summary>
        private readonly Hashtable _docTypeTable = new Hashtable();
        private readonly Hashtable _docAttrTable = new Hashtable();
        private readonly Hashtable _viewTypeTable = new Hashtable();
        private readonly Hashtable _viewAttrTable = new Hashtable();

        /// <summary>
        /// A plug-in reported later gets the same assembly scan; linking of documents and views
        /// happens only in OnStartUp.
        /// </summary>
        public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
        {
            InstallAddIn(addin);
        }

        public void OnConnect(IStudio studio)
        {
            // The workspace type is registered before any plug-in type. The any-file document type
            // is added after the scan, so it comes after the plug-in documents in DocTypes and is
            // not in the lookup tables.
            ProjectTypes.Items.Add(Solution.Workspace.WorkspaceType);

            foreach (IPlugIn addin in studio.PlugIns.PlugIns)
            {
                InstallAddIn(addin);
            }

            DocTypes.Add(_anyFile);
        }

        public void OnDisconnect(IStudio studio)
        {
            // Lookup tables and public lists are both emptied.
            _docTypeTable.Clear();
            _docAttrTable.Clear();
            _viewTypeTable.Clear();
            _viewAttrTable.Clear();
            DocumentTypes.Items.Clear();
            ProjectTypes.Items.Clear();
            _ViewTypes.Clear();
        }

        public void OnStartUp(IStudio studio)
        {
            // This relies on OnConnect having filled the lookup tables first.
            InstallDocViewRelations();

            studio.MainForm.Upp.PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
        }

        public void OnShutDown(IStudio studio) { }

        private void InstallAddIn(IPlugIn addin)
        {
            InstallAssembly(addin.Assembly);
        }

        private void InstallAssembly(System.Reflection.Assembly assembly)
        {
            // Only public types are scanned, and only classes. Passing false means only attributes
            // declared directly on the class count, and only the first ItemAttribute found is
            // used.
            Type[] types = assembly.GetExportedTypes();
            foreach (Type type in types)
            {
                if (type.IsClass)
                {
                    object[] attrs = type.GetCustomAttributes(typeof(Attributes.ItemAttribute), false);
                    if (attrs.Length > 0)
                    {
                        // itemInfo stays null for an item attribute that is not a project,
                        // document or view, and for a document rejected by the application filter.
                        // Icon and visibility are then skipped.
                        var info = attrs[0] as Attributes.ItemAttribute;
                        ItemType itemInfo = null;
                        //проект
                        if (info is ProjectAttribute prj)
                        {
                            itemInfo = InstallProject(prj, type);
                        }
                        else
                        {
                            //документ
                            if (info is DocumentAttribute doc)
                            {
                                itemInfo = InstallDocument(doc, type);
                            }
                            //вид
                            else if (info is ViewAttribute view)
                            {
                                itemInfo = InstallView(view, type);
                            }
                        }
                        //иконки
                        if (itemInfo != null)
                        {
                            if (info is ItemIconedAttribute icon)
                            {
                                // The icon is used only if it is an Enum; any other icon value
                                // leaves Image null.
                                itemInfo.Image = icon.Icon as Enum;
                            }
                            itemInfo.IsVisible = info.Visible;
                        }
                    }
                }
            }
        }
        //проект
        private PrjType InstallProject(ProjectAttribute attr, Type type)
        {
            // Projects have no application filter and are not kept in the lookup tables.
            var info = new PrjType(attr, type);
            ProjectTypes.Items.Add(info);
            return info;
        }
        //документ
        private DocType? InstallDocument(DocumentAttribute attr, Type type)
        {
            if (!IsCorrectApplication(attr))
            {
                return null;
            }

            var doc = new DocType(attr, type) { IconSmall = attr.IconSmall as Enum, IconCorrupted = attr.IconCorrupted as Enum };
            DocumentTypes.Items.Add(doc);
            // Hashtable.Add throws ArgumentException if the same class is registered twice, while
            // the attribute table uses the indexer and replaces any earlier entry.
            _docTypeTable.Add(type, doc);
            _docAttrTable[attr] = doc;

            InstallItem(attr, type);
            return doc;
        }
        /// <summary>
        /// If an Application list exists, the current application type must be in it; if an
        /// ExceptApplication list exists, it must not be there. For example, Application {A, B}
        /// with current B passes the first check, but ExceptApplication {B} then returns false.
        /// With both lists null, the result is true.
        /// </summary>
        private bool IsCorrectApplication(DocumentAttribute info)
        {
            if (info.Application != null)
            {
                bool supports = info.Application
                    .Any(application => application == Utils.ApplicationInformation.ApplicationType);
                if (!supports) return false;
            }

            if (info.ExceptApplication != null)
            {
                return info.ExceptApplication.All(application => application != Utils.ApplicationInformation.ApplicationType);
            }

            return true;
        }

        //вид
        private ViewType InstallView(ViewAttribute attr, Type type)
        {
            // Views have no application filter. Both tables use Add, so a duplicate class or
            // attribute throws.
            var vtype = new ViewType(attr, type);
            _ViewTypes.Add(vtype);
            _viewTypeTable.Add(type, vtype);
            _viewAttrTable.Add(attr, vtype);
            return vtype;
        }

        //отношения документ-вид
        private void InstallDocViewRelations()
        {
            // The first pass follows the document classes each view attribute names. Classes that
            // are not registered documents give null and are skipped.
            foreach (ViewAttribute viewInfo in _viewAttrTable.Keys)
            {
                ViewType viewType = _viewAttrTable[viewInfo] as ViewType;
                if (viewInfo.DocumentTypes != null)
                {
                    foreach (Type dtype in viewInfo.DocumentTypes)
                    {
                        var type = _docTypeTable[dtype] as DocType;
                        if (type != null)
                        {
                            // The Contains checks keep one link per pair when a view names a
                            // document and the document also names that view.
                            if (!type.ViewTypes.Contains(viewType)) type.ViewTypes.Add(viewType);
                            if (!viewType.DocTypes.Contains(type)) viewType.DocTypes.Add(type);
                        }
                    }
                }
            }

            // The second pass is the mirror case: the view classes each document attribute names,
            // with unregistered classes skipped.
            foreach (DocumentAttribute docInfo in _docAttrTable.Keys)
            {
                DocType v = _docAttrTable[docInfo] as DocType;
                if (docInfo.ViewTypes != null)
                {
                    foreach (Type vtype in docInfo.ViewTypes)
                    {
                        var view = _viewTypeTable[vtype] as ViewType;
                        if (view != null)
                        {
                            if (!v.ViewTypes.Contains(view)) v.ViewTypes.Add(view);
                            if (!view.DocTypes.Contains(v)) view.DocTypes.Add(v);
                        }
                    }
                }
            }

            // The Hashtable indexer returns null for a missing key, so this depends on DefaultView
            // having been registered as a view.
            ViewType? def = _viewTypeTable[typeof(DefaultView)] as ViewType;

            // Only attribute-registered documents are checked here. A document that no attribute
            // linked to a view gets DefaultView in both directions; the any-file type is not in
            // this table.
            foreach (DocType type in _docTypeTable.Values)
            {
                if (type.ViewTypes.Count <= 0)
                {
                    type.ViewTypes.Add(def!);
                    def!.DocTypes.Add(type);
                }
            }

        }
        //предмет
        private void InstallItem(DocumentAttribute attr, Type type)
        {
            DocType info = new DocType(attr, type);
        }
    }
}
