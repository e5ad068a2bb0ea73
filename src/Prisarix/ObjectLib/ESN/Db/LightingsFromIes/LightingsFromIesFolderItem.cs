/*
 * One folder of the IES import tree, holding the per-folder settings the importer applies to
 * luminaires and lamps read from it. Serializable settings are saved to a config file inside the
 * folder and reloaded when the tree is rebuilt. Voltage, light-source type and lamp construction
 * flow down to subfolders when set. Category and series strings are built by walking ancestors up
 * to, but not including, the root.
 */
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;

namespace Prisarix.ObjectLib.ESN.Db.LightingsFromIes
{
    [ItemSerializable]
    public sealed class LightingsFromIesFolderItem : ItemComposite, ILightingsFromIesFolderItem
    {
        private string _lightingType;

        private LampExistance _lampExistance;

        /// <summary>
        /// Fixed name, so saving and loading through GetConfigPath find the same file in every
        /// folder.
        /// </summary>
        private static readonly string _configFileName = "cw_ies_folder_config.xml";

        /// <summary>
        /// Shown read-only in the grid; the importer reassigns it from the real location whenever
        /// the tree is built.
        /// </summary>
        [PropertyOrder(110)]
        [Property(Text = KitLocalizationDictionary.ИмяФайла, Category = ElsLocalizationDictionary.СвойстваПапки, ReadOnly = true)]
        public string Path { get; set; }

        public LightingsFromIesFolderItem()
        {
        }

        public LightingsFromIesFolderItem(string path)
        {
            Path = path;
        }

        /// <summary>
        /// A Category folder shows the category icon; every other type shows the series icon.
        /// </summary>
        public override IEnumerable<Enum> Images
        {
            get
            {
              return  new List<Enum>
                {
                    FolderType == FolderTypeEnum.Category ? Data.Images.Category : Data.Images.Serie
                };
            }
        }

        public override string Text
        {
            get { return GetShortFolderName(Path); }
        }

        /// <summary>
        /// Takes the part after the last backslash; with no backslash, LastIndexOf returns -1 and
        /// the whole path is returned, and "C:\Ies\Lux" gives "Lux".
        /// </summary>
        private string GetShortFolderName(string path)
        {
            int index = path.LastIndexOf("\\", StringComparison.Ordinal);
            return path.Substring(index + 1);
        }

        private FolderTypeEnum _folderType = FolderTypeEnum.Category;

        /// <summary>
        /// The setter raises OnImagesChanged so the tree redraws the icon; the IsNotRoot filter
        /// governs when the property is shown.
        /// </summary>
        [ItemPropertySerializable]
        [DynamicPropertyFilter(typeof(IsNotRoot))]
        [PropertyOrder(100)]
        [Property(Text = ElsLocalizationDictionary.ТипПапки,
            Category = ElsLocalizationDictionary.СвойстваПапки)]
        public FolderTypeEnum FolderType
        {
            get { return _folderType; }
            set
            {
                _folderType = value;
                OnImagesChanged();
            }
        }

        /// <summary>
        /// Default voltage for new folders and anything imported from them.
        /// </summary>
        private double _nominalVoltage = 220;

        /// <summary>
        /// Setting this pushes the value to child folders, whose own setters pass it further down
        /// the tree.
        /// </summary>
        [ItemPropertySerializable]
        [PropertyOrder(220)]
        [Property(Text = ElsLocalizationDictionary.НоминальноеНапряженние,
            Category = ElsLocalizationDictionary.СвойстваСветильника)]
        public double NominalVoltage
        {
            get { return _nominalVoltage; }
            set
            {
                _nominalVoltage = value;
                foreach (IItem item in Children)
                {
                    if (!(item is LightingsFromIesFolderItem child))
                        return;

                    child.NominalVoltage = value;
                }
            }
        }

        [ItemPropertySerializable]
        [PropertyOrder(210)]
        [Property(Text = ElsLocalizationDictionary.ТипИсточникаСвета, Description = WireCommonLocalizationDictionary.ТипИсточникаСвета, Category = ElsLocalizationDictionary.СвойстваСветильника)]
        public string LightingType
        {
            get
            {
                return _lightingType;
            }
            set
            {
                _lightingType = value;
                foreach (IItem item in Children)
                {
                    if (!(item is LightingsFromIesFolderItem child))
                        return;

                    child.LightingType = value;
                }
            }
        }

        /// <summary>
        /// Setting this pushes the value to child folders, whose own setters pass it further down
        /// the tree.
        /// </summary>
        [ItemPropertySerializable]
        [PropertyOrder(200)]
        [Property(Text = ElsLocalizationDictionary.КонструкцияЛампВСветильнике, Category = ElsLocalizationDictionary.СвойстваСветильника)]
        public LampExistance LampExistance
        {
            get
            {
                return _lampExistance;
            }
            set
            {
                _lampExistance = value;
                foreach (IItem item in Children)
                {
                    if (!(item is LightingsFromIesFolderItem child))
                        return;

                    child.LampExistance = value;
                }
            }
        }

        [Property(Visible = false)]
        public bool IsRoot
        {
            get
            {
                return Parent == null;
            }
        }

        /// <summary>
        /// Backslash-joined names of this folder and its non-root ancestors marked Category.
        /// </summary>
        public string LightingCategory
        {
            get { return GetLightingParam(FolderTypeEnum.Category); }
        }

        public string LightingSerie
        {
            get { return GetLightingParam(FolderTypeEnum.Serie); }
        }

        /// <summary>
        /// Walks ancestors and prefixes each matching name, stopping at the root. Example:
        /// root\A(Category)\B(Serie)\C(Category) gives category "A\C" and series "B" for C. The
        /// folder's own name counts only when its own type matches.
        /// </summary>
        private string GetLightingParam(FolderTypeEnum folderType)
        {
            var result = FolderType == folderType ? Text : string.Empty;

            var folder = Parent as LightingsFromIesFolderItem;
            while (folder != null)
            {
                if (folder.IsRoot)
                    break;

                if (folder.FolderType == folderType)
                    result = string.Format(string.IsNullOrEmpty(result) ? "{0}" : "{0}\\{1}", folder.Text, result);

                folder = folder.Parent as LightingsFromIesFolderItem;
            }

            return result;
        }

        /// <summary>
        /// Write failures are logged rather than thrown, so one read-only folder does not stop the
        /// import or the closing of the dialog.
        /// </summary>
        internal void Save()
        {
            try
            {
                string configPath = GetConfigPath(Path);
                ItemSerializer.Serializer.Save(configPath, this);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        public static string GetConfigPath(string folderPath)
        {
            return OS.PathCombiner.Combine(folderPath, _configFileName);
        }
    }
}
