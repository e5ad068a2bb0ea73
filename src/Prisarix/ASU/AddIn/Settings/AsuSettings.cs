/*
 * Holds the ASU project settings that are serialized and edited in a property grid: address and
 * cable reserve values, automation scheme sheets, caption flags and frame, switched-off project
 * checks and letter codes. Serialize marks what is persisted; PropertyOrder and Property set grid
 * order, caption and category; Browsable(false) hides the check list and letter codes from the
 * grid. Only the two reserve setters raise Changed, and the other properties change silently. The
 * frame, check list and letter code setters reject null.
 */
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Kit.Editors;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;
using System.ComponentModel;
using System.Linq;

namespace Prisarix.ASU.AddIn.Settings
{
    public sealed class AsuSettings : Prisarix.ASU.Core.ProjectModel.Settings.IProjectSettings
    {
        private double _addressReserve = 20;
        private double _cableReserve = 10;
        private string[] _switchedOffChecks = Array.Empty<string>();
        private AsuLetterCodes _letterCodes = new();
        private AutomationSchemeFrame _automationSchemeFrame = new();
        public event EventHandler Changed;

        [Serialize]
        [PropertyOrder(1)]
        [Property(Text = AsuAddinLocalizationDictionary.РезервАдресныхЛиний, Category = AsuAddinLocalizationDictionary.ЗИП)]
        public double AddressReserve
        {
            get => _addressReserve;
            set
            {
                // Written as negated comparisons so that NaN fails too: values outside 0..100
                // inclusive, such as 150 or NaN, are dropped without raising Changed, and the old
                // value stays. An accepted value raises Changed even if it equals the old one.
                if (!(value >= 0) || !(value <= 100))
                {
                    return;
                }
                _addressReserve = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        [Serialize]
        [PropertyOrder(2)]
        [Property(
            Text = AsuAddinLocalizationDictionary.ЛистыСхемыАвтоматизации,
            Category = AsuAddinLocalizationDictionary.СхемаАвтоматизации)]
        public AutomationSchemeSheets AutomationSchemeSheets { get; set; }

        [Serialize]
        [PropertyOrder(8)]
        [Property(
            Text = AsuAddinLocalizationDictionary.РамкаИШтампы,
            Category = AsuAddinLocalizationDictionary.Схемы,
            EditorType = typeof(SelectObjectEditor<AutomationSchemeFrameSelector>),
            TypeConverter = typeof(AutomationSchemeFrameConverter))]
        public AutomationSchemeFrame AutomationSchemeFrame
        {
            get => _automationSchemeFrame;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value);
                _automationSchemeFrame = value;
            }
        }

        [Serialize]
        [PropertyOrder(3)]
        [Property(
            Text = WireCommonLocalizationDictionary.ЗапасВРасчетеДлиныКабеля,
            Category = AsuAddinLocalizationDictionary.Кабели)]
        public double CableReserve
        {
            get => _cableReserve;
            set
            {
                // The value is passed through CableReserve.Percent before it is stored, and
                // Changed fires on every assignment.
                _cableReserve = Prisarix.ASU.Core.ProjectModel.Cables.CableReserve.Percent(value);
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        [Serialize]
        [PropertyOrder(4)]
        [Property(Text = AsuAddinLocalizationDictionary.ВыводитьНаименованиеПараметра, Category = AsuAddinLocalizationDictionary.СхемаАвтоматизации)]
        public bool AutomationSchemeShowsName { get; set; } = AutomationSchemeCaption.Default.ShowsName;

        [Serialize]
        [PropertyOrder(5)]
        [Property(Text = AsuAddinLocalizationDictionary.ВыводитьДиапазонИЕдиницыИзмерения, Category = AsuAddinLocalizationDictionary.СхемаАвтоматизации)]
        public bool AutomationSchemeShowsRange { get; set; } = AutomationSchemeCaption.Default.ShowsRange;

        [Serialize]
        [PropertyOrder(6)]
        [Property(Text = AsuAddinLocalizationDictionary.ВыводитьТипСигнала, Category = AsuAddinLocalizationDictionary.СхемаАвтоматизации)]
        public bool AutomationSchemeShowsSignalType { get; set; } = AutomationSchemeCaption.Default.ShowsSignalType;

        [Serialize]
        [PropertyOrder(7)]
        [Property(Text = AsuAddinLocalizationDictionary.ВыводитьСхемуПодключения, Category = AsuAddinLocalizationDictionary.СхемаАвтоматизации)]
        public bool AutomationSchemeShowsConnectionScheme { get; set; } = AutomationSchemeCaption.Default.ShowsConnectionScheme;

        [Serialize]
        [Browsable(false)]
        public string[] SwitchedOffChecks
        {
            get => _switchedOffChecks;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value);
                _switchedOffChecks = value;
            }
        }

        [Serialize]
        [Browsable(false)]
        public AsuLetterCodes LetterCodes
        {
            get => _letterCodes;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value);
                _letterCodes = value;
            }
        }

        public bool IsCheckOn(string checkId)
        {
            Guard.ThrowIf.Argument.IsNull(checkId);

            return !SwitchedOffChecks.Contains(checkId);
        }

        public void SwitchCheck(string checkId, bool on)
        {
            Guard.ThrowIf.Argument.IsNull(checkId);

            // Every existing copy of the id is removed first, so this method never adds a
            // duplicate: with [a, b], switching a off gives [b, a], and switching it on gives [b].
            // The result is assigned through the property, so the setter's null check applies.
            var switchedOffChecks = SwitchedOffChecks.Where(id => id != checkId);
            SwitchedOffChecks = on
                ? switchedOffChecks.ToArray()
                : switchedOffChecks.Append(checkId).ToArray();
        }
    }
}
