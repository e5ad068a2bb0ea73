/*
 * Loads a tree of folders and records from an XML file under the user data path, shows it in a
 * selection form, and keeps the record and the two flags the form reports. Each record carries Ki
 * and cosPhi attribute strings. Initialize must run before ShowGxBases, because it sets the path
 * that LoadBase reads and Save writes. After one successful load the tree stays cached in
 * _rootElement. CreateRecord, CreateFolder and RemoveItem edit that tree in memory. Save writes it
 * back with the same tag and attribute names that are used for reading.
 */
using Prisarix.Acad;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.RtmBase;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.IO;
using System.Xml;

namespace Prisarix.Electrica.Module.RtmBase;

[Component]
public sealed class ElRtmBaseService : CwComponent, IElRtmBaseService
{
    /// <summary>
    /// Атрибут Ki
    /// </summary>
    private const string KI = "Ki";

    /// <summary>
    /// Атрибут cosPhi
    /// </summary>
    private const string COS_PHI = "cosPhi";

    /// <summary>
    /// Тэг листа
    /// </summary>
    private const string LEAF = "GX_LEAF";

    /// <summary>
    /// Тэг папки
    /// </summary>
    private const string FOLDER = "GX_FOLDER";

    /// <summary>
    /// Атрибут Название элемента
    /// </summary>
    private const string NAME = "Name";

    /// <summary>
    /// Корневой элемент
    /// </summary>
    private RtmRecordBase _rootElement;

    /// <summary>
    /// Загружены ли данные
    /// </summary>
    private bool _isLoaded;

    /// <summary>
    /// Файл базы данных КИ
    /// </summary>
    private string _filePath = string.Empty;

    /// <inheritdoc cref="IGlobVarsService" />
    private readonly IGlobVarsService _globVarsService;

    /// <inheritdoc cref="IDialogStack" />
    private readonly IDialogStack _dialogStack;

    /// <summary>
    /// Both dependencies are checked for null here, so the rest of the class uses the fields
    /// without further checks.
    /// </summary>
    public ElRtmBaseService(IGlobVarsService globVarsService, IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));

        _globVarsService = globVarsService;
        _dialogStack = dialogStack;
    }

    /// <summary>
    /// Выбранный ГХ
    /// </summary>
    public RtmRecordGx SelectedRtm { get; private set; }

    /// <summary>
    /// Надо ли использовать КИ
    /// </summary>
    public bool UseKi { get; private set; }

    /// <summary>
    /// Надо ли использовать CosPhi
    /// </summary>
    public bool UseCosPhi { get; private set; }

    public override void Initialize()
    {
        // Until this runs, _filePath is the empty string, so File.Exists in LoadBase returns false
        // and the not-found message is shown.
        _filePath = PathCombiner.Combine(_globVarsService.UserDataPath, @"RtmBases\RtmGxBase.xml");
    }

    /// <summary>
    /// Показать форму выбора ГХ
    /// </summary>
    public void ShowGxBases()
    {
        // The file is read at most once per service instance after a success: a failed load or a
        // null tree leaves _isLoaded false, so the next call tries the file again.
        if (!_isLoaded)
        {
            if (!LoadBase())
            {
                return;
            }

            // LoadBase also returns true after it has caught an exception, so _rootElement can
            // still be null here; this check keeps a null tree out of the form.
            if (_rootElement == null)
            {
                return;
            }

            _isLoaded = true;
        }

        using RtmBaseForm form = new RtmBaseForm();
        form.SetData(_rootElement, this);
        form.ExpandSelected();

        form.ShowDialogOnOwner(_dialogStack);
        // These values are copied after the modal dialog closes, whatever way it was closed, so
        // they always reflect the form's final state.
        this.SelectedRtm = form.SelectedRtm;
        this.UseKi = form.UseKI;
        this.UseCosPhi = form.UseCosPhi;
    }

    /// <summary>
    /// Загружает базу из xml
    /// </summary>
    private bool LoadBase()
    {
        // When the file is missing, an error box is shown and nothing is cached.
        if (!File.Exists(_filePath))
        {
            CwPlatform.ResolveNotNull<IMessageBox>()
                .Show(ElectricaCoreLocalizationDictionary.ФайлБазыДанныхГХНеНайден.GetLocalizedString(),
                    PlatformLocalizationDictionary.Information, MessageBoxButton.OK,
                    MessageBoxImage.Error);

            return false;
        }

        try
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(_filePath);
            // Only the first child of the document element becomes the root folder, named by its
            // Name attribute; any further siblings are ignored, and an empty document element
            // gives false.
            var xmlList = xmlDoc.DocumentElement!.ChildNodes;
            if (xmlList.Count == 0)
            {
                return false;
            }

            var rootElement = xmlList[0] as XmlElement;
            var rootName = rootElement!.GetAttribute(NAME);
            var rootFolder = new RtmRecordFolder(rootName);

            AddChilds(rootElement, rootFolder);
            // The root is assigned only after the whole subtree is built, so a failure while
            // parsing leaves the earlier value in place, which is null on a first load.
            _rootElement = rootFolder;
        }
        catch (Exception ex)
        {
            // The exception is logged and swallowed, and execution falls through to return true.
            ExceptionLogger.Log(ex);
        }

        return true;
    }

    /// <summary>
    /// Заполняет базу из данных xml рекурсивно
    /// </summary>
    private void AddChilds(XmlElement root, RtmRecordBase rootElement)
    {
        // Child nodes are walked in document order. A GX_FOLDER element becomes a folder and is
        // filled by recursion, and a GX_LEAF element becomes a record holding the raw Ki and
        // cosPhi strings. Any other element is skipped. For example, a folder A containing a leaf
        // B yields folder A with child record B. XmlElement.GetAttribute returns an empty string
        // for a missing attribute.
        var xmlList = root.ChildNodes;
        for (var i = 0; i < xmlList.Count; i++)
        {
            var xElement = (xmlList[i] as XmlElement)!;
            var name = xElement.GetAttribute(NAME);

            RtmRecordBase item = null;

            if (xElement.Name == FOLDER)
            {
                item = new RtmRecordFolder(name);
                AddChilds(xElement, item);
            }
            else if (xElement.Name == LEAF)
            {
                var stKi = xElement.GetAttribute(KI);
                var stCosPhi = xElement.GetAttribute(COS_PHI);

                item = new RtmRecordGx(name, stKi, stCosPhi);
            }

            if (item != null)
            {
                rootElement.Children.Add(item);
            }
        }
    }

    /// <summary>
    /// Создает запись ГХ
    /// </summary>
    internal RtmRecordGx CreateRecord(object selected)
    {
        // The target folder is the selected folder itself, or the parent of a selected record. For
        // null, another type, or a record whose parent is not a folder, null is returned and
        // nothing is added.
        var rec = selected as RtmRecordBase;

        RtmRecordFolder curRecord = null;

        if (rec is RtmRecordFolder folder)
        {
            curRecord = folder;
        }

        if (rec is RtmRecordGx gx)
        {
            curRecord = gx.Parent as RtmRecordFolder;
        }

        if (curRecord == null)
        {
            return null;
        }

        var item = new RtmRecordGx(ElectricaCoreLocalizationDictionary.НовоеКИ.GetLocalizedString());
        // New records are appended at the end of the folder's children.
        curRecord.Children.Add(item);
        return item;
    }

    /// <summary>
    /// Создает запись папки
    /// </summary>
    internal RtmRecordFolder CreateFolder(object selected)
    {
        var rec = selected as RtmRecordBase;

        RtmRecordFolder curRecord = null;

        if (rec is RtmRecordFolder folder)
        {
            curRecord = folder;
        }

        if (rec is RtmRecordGx gx)
        {
            curRecord = gx.Parent as RtmRecordFolder;
        }

        if (curRecord == null)
        {
            return null;
        }

        var item = new RtmRecordFolder(ElectricaCoreLocalizationDictionary.НоваяКатегория.GetLocalizedString());
        // New folders go in at index 0, so they appear before existing children, unlike records,
        // which are appended.
        curRecord.Children.Insert(0, item);
        return item;
    }

    /// <summary>
    /// Сохраняет базу в xml
    /// </summary>
    internal void Save()
    {
        try
        {
            // With nothing loaded, Save writes nothing, so the file is not replaced by an empty
            // tree.
            if (_rootElement == null)
            {
                return;
            }

            var outDoc = new XmlDocument();
            // The skeleton document comes from a localized string. The first child of its document
            // element receives the tree, so the root folder's Name attribute is taken from this
            // template and not from the in-memory root.
            outDoc.LoadXml(ElectricaCoreLocalizationDictionary._rootElement__GX_FOLDERName__БазаДанныхКИ_____rootElement_.GetLocalizedString());

            var rootElement = outDoc.DocumentElement;
            if (rootElement.ChildNodes.Count == 0)
            {
                return;
            }

            var rootNode = rootElement.ChildNodes[0] as XmlElement;
            if (rootNode == null)
            {
                return;
            }

            FillNodes(_rootElement, rootNode, outDoc);
            // The file at _filePath is overwritten. Any exception is logged and swallowed, so the
            // caller gets no failure signal.
            outDoc.Save(_filePath);
        }
        catch (Exception ex)
        {
            ExceptionLogger.Log(ex);
        }
    }

    /// <summary>
    /// Рекурсивно обходит дерево базы и заполняет xml файл
    /// </summary>
    private void FillNodes(RtmRecordBase toSave, XmlElement root, XmlDocument doc)
    {
        // This mirrors AddChilds. Folders are written with their Text, and records with GxName
        // plus Ki and CosPhi formatted through DoubleParser. A folder's children are written
        // before the folder is appended to its parent, and child order is kept.
        foreach (var item in toSave.Children)
        {
            if (item is not RtmRecordBase recordBase)
            {
                continue;
            }

            if (recordBase is RtmRecordFolder folder)
            {
                var xEl = doc.CreateElement(FOLDER);
                xEl.SetAttribute(NAME, folder.Text);

                FillNodes(folder, xEl, doc);

                root.AppendChild(xEl);
            }
            else if (recordBase is RtmRecordGx rtmRecord)
            {
                var rec = doc.CreateElement(LEAF);
                rec.SetAttribute(NAME, rtmRecord.GxName);
                rec.SetAttribute(KI, DoubleParser.ToString(rtmRecord.Ki, null));
                rec.SetAttribute(COS_PHI, DoubleParser.ToString(rtmRecord.CosPhi, null));
                root.AppendChild(rec);
            }
        }
    }

    /// <summary>
    /// Удаляет элемент из дерева или папку если она пустая
    /// </summary>
    internal void RemoveItem(RtmRecordBase rec)
    {
        var txt = string.Format(ElectricaCoreLocalizationDictionary.УдалитьЭлемент__0__.GetLocalizedString(), rec.Text);
        var result = CwPlatform.ResolveNotNull<IMessageBox>().Show(txt, PlatformLocalizationDictionary.Warning,
            MessageBoxButton.YesNo,
            MessageBoxImage.Question);

        // Only a Yes answer removes the item. It is taken from its parent's Children whether it is
        // a record or a folder, and a folder goes together with any children it holds.
        if (result != DialogResult.Yes)
        {
            return;
        }

        (rec.Parent as ItemComposite).Children.Remove(rec);
    }
}
