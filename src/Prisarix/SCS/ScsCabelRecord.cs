/*
 * Holds one cable entry: a cord object built from the drawing net, plus a marking, a cable count,
 * a cable number and an auto-numbering flag, each exposed through UgoProperty and
 * Reflection.Property attributes for editing. The constructor creates the cord, and both Load and
 * ToString work through it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.Localization;
using static Prisarix.ObjectLib.SCS.Ports.PropertyReadOnly;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Version evaluates to 10 and is passed to UgoType together with the fixed id 2031.
    /// </summary>
    [UgoType(id: 2031, Version = Version, Text = ObjectLibScsLocalizationDictionary.ScsCabelRecordObjectName)]
    public sealed class ScsCabelRecord : IListControlImageProvider
    {
        /// <summary>
        /// Р’РµСЂСЃРёСЏ
        /// </summary>
        public const int Version = 1 + 9;

        /// <summary>РљРѕРЅСЃС‚СЂСѓРєС‚РѕСЂ Р·Р°РїРёСЃРё</summary>
        public ScsCabelRecord(IAcadNet net)
        {
            // Load and ToString both read UsingCord, so it is created here from the given net
            // before either can run.
            UsingCord = new ScsCord(net);
        }

        public void Load()
        {
            // Loading goes entirely to the cord; the record's own marking, count, number and flag
            // are left as they are.
            UsingCord.Load();
        }

        /// <summary>
        /// The initial value is the localized marking caption, looked up once when the record is
        /// constructed.
        /// </summary>
        [UgoProperty]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.UsingCordMark, Category = WireCommonLocalizationDictionary.PropCategoryCordInf, ReadOnly = false)]
        public string UsingCordMark { get; set; } = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.MarkCapton);

        [UgoProperty]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.CabelCount, Category = WireCommonLocalizationDictionary.PropCategoryCordInf, ReadOnly = false)]
        public int CabelCount { get; set; } = 1;

        /// <summary>
        /// Whether this can be edited is decided by the IsAutoNumberingIsReadOnly type named in
        /// DynamicPropertyReadOnly; the attribute default and the initializer are both 1.
        /// </summary>
        [UgoProperty(DefValue = 1, ItemType = typeof(int))]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.CabelNumber, Category = WireCommonLocalizationDictionary.PropCategoryCordInf)]
        [DynamicPropertyReadOnly(typeof(IsAutoNumberingIsReadOnly))]
        public int CabelNumber { get; set; } = 1;

        /// <summary>
        /// The attribute default and the initializer agree on true, so a new record starts with
        /// auto-numbering on.
        /// </summary>
        [UgoProperty(DefValue = true, ItemType = typeof(bool))]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.IsAutoNumbering, Category = WireCommonLocalizationDictionary.PropCategoryCordInf)]
        public bool IsAutoNumbering { get; set; } = true;

        [UgoProperty]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.UsingCord, Category = WireCommonLocalizationDictionary.PropCategoryCordInf, ReadOnly = false)]
        [Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
        public ScsCord UsingCord { get; set; }

        /// <summary>РїСЂРµРѕР±СЂР°Р·РѕРІР°РЅРёРµ Р·Р°РїРёСЃРё РІ СЃС‚СЂРѕРєСѓ РґР»СЏ РѕСЂРёРµРЅС‚Р°С†РёРё РІ РіСЂРёРґРµ</summary>
        public override string ToString()
        {
            // Joins the localized record label and the cord's text with one space; for a label
            // "Record" and cord text "C1" the result is "Record C1".
            return $"{LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.TextRecord)} {UsingCord}";
        }

        public Enum Image => Images.StoragePoint;
    }
}
