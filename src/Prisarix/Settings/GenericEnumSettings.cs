/*
 * Keeps one setting of type T for each member of the enum TE. The settings are built at
 * construction from TE's names, with titles and defaults from EnumManager, and are saved to or
 * loaded from a table file by path. GetValue calls LoadDelegate until a load with a non-empty path
 * has run, then looks the value up by the member's name.
 */
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Settings
{
    public sealed class GenericEnumSettings<T, TE> : Settings
    {
        private bool _isLoaded;

        /// <summary>
        /// Editor is stored before FillSettings runs, so every record receives it.
        /// </summary>
        public GenericEnumSettings(object editor = null)
        {
            Editor = editor;
            FillSettings();
        }

        public object Editor { get; }

        public List<EnumSettingsRecord<T>> Settings { get; } = new List<EnumSettingsRecord<T>>();

        public MethodInvoker LoadDelegate { get; set; }

        /// <summary>
        /// _isLoaded is set only by LoadSettings with a non-empty path, so if LoadDelegate never
        /// gets there, each call invokes it again. A null delegate throws. A member without a
        /// record gives default(T).
        /// </summary>
        public T GetValue(TE enumType)
        {
            if (!_isLoaded)
            {
                if (LoadDelegate == null)
                    throw new System.Exception($"{nameof(GenericEnumSettings<T, TE>)}.{nameof(LoadDelegate)} cannot be null");

                LoadDelegate();
            }

            var recName = System.Enum.GetName(typeof(TE), enumType);
            var settings = Settings.FirstOrDefault(rec => rec.Name == recName);
            return settings == null
                ? default(T)
                : settings.Value;
        }

        public void AddValue(string name, string text)
        {
            AddValue(name, text, default(T));
        }

        /// <summary>
        /// Appends without checking for an existing record of the same name; GetValue and
        /// LoadSettings only use the first match.
        /// </summary>
        public void AddValue(string name, string text, T value)
        {
            Settings.Add(new EnumSettingsRecord<T>(name, text, value, Editor));
        }

        internal void SaveSettings(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            TableFile.Save(Settings, path);
        }

        /// <summary>
        /// Only records whose names already exist take values from the file. Unknown names are
        /// ignored, and entries missing from the file keep their current values. If the file
        /// repeats a name, the later entry wins. An empty path returns without setting _isLoaded.
        /// </summary>
        internal void LoadSettings(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            var records = TableFile.Open<EnumSettingsRecord<T>>(path);

            foreach (var rec in records)
            {
                var rec1 = rec;
                var record = Settings.FirstOrDefault(t => t.Name == rec1.Name);
                if (record != null)
                    record.Value = rec.Value;
            }

            _isLoaded = true;
        }

        /// <summary>
        /// Aligns titles and defaults to the GetNames order by looking up each value's name. A
        /// member with the default-value attribute gets that Value cast to T, which must unbox
        /// exactly (an int Value for T of int); otherwise InvalidCastException is thrown. Members
        /// without the attribute get default(T).
        /// </summary>
        private void FillSettings()
        {
            Settings.Clear();


            var names = new System.Collections.Generic.List<string>(System.Enum.GetNames(typeof(TE)));

            var texts = new string[names.Count];
            var defaultValues = new T[names.Count];

            foreach (var item in EnumManager.GetEnumManager(typeof(TE)).Values)
            {
                var index = names.IndexOf(System.Enum.GetName(typeof(TE), item.Value));
                texts[index] = item.Title;

                var attributes = (GenericEnumSettingsDefaultValueAttribute[])item.GetAttribute(typeof(GenericEnumSettingsDefaultValueAttribute));
                defaultValues[index] = attributes.Length == 0
                    ? default(T)
                    : (T)attributes[0].Value;
            }

            for (var i = 0; i < names.Count; i++)
            {
                AddValue(names[i], texts[i], defaultValues[i]);
            }
        }
        public override void Save(string path)
        {
            SaveSettings(path);
        }

        public override void Load(string path)
        {
            LoadSettings(path);
        }
    }

    /// <summary>
    /// FillSettings reads only the first instance; AllowMultiple false limits it to one per enum
    /// field.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = false)]
    public class GenericEnumSettingsDefaultValueAttribute : System.Attribute
    {
        public object Value { get; set; }
    }
}
