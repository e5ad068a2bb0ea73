/*
 * Builds the display strings for a group of heating devices that share one database record.
 * HtDevices holds the devices, and the bypass text and flag are read only from its first entry, so
 * every device in the group is treated as having the same bypass. Bypass and GetChokeText follow
 * the same pattern: list the child fixtures, then choose the localized format with or without that
 * list. GetRecord hands the node to HtDeviceNodeRecordGenerator, which turns it into a record.
 */
using System.Collections.Generic;
using System.Text;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Extensions;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Kit.ImageContainer;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.HtDeviceNodes
{
    public class HtDeviceNodeItemBase : IHtDeviceNodeItemBase
    {
        public List<HeatingReDrawableDevice> HtDevices { get; } = new ();
        public string DbName { get; set; }
        public string ProjectName { get; set; }
        public int Count { get; set; }
        public DbHtDeviceNode DbObject { get; set; }
        /// <summary>
        /// Virtual so derived nodes can replace the text. When there are no devices the result is
        /// an empty string.
        /// </summary>
        public virtual string Bypass
        {
            get
            {
                if (HtDevices.Count == 0)
                {
                    return string.Empty;
                }

                string fixtures = GetFixturesText(HtDevices[0].Bypass.ContentList);
                // The two branches write the length differently: ToInvariantString when fixtures
                // are listed, and DoubleParser.ToString with a null argument when they are not.
                string text = fixtures.Length != 0
                    ? string.Format(HtNetsLocalizationDictionary.DL__0_мм__1_.GetLocalizedString(),
                                    HtDevices[0].Bypass.LengthToRadiator.ToInvariantString(),
                                    fixtures)
                    : string.Format(HtNetsLocalizationDictionary.DL__0_мм.GetLocalizedString(),
                                    DoubleParser.ToString(HtDevices[0].Bypass.LengthToRadiator, null));
                // The tap-fixture suffix is added after either format. The cast needs TapFixtureDb
                // to be a DbAcadDevice, or it throws InvalidCastException.
                if (HtDevices[0].Bypass.TapFixtureDb != null)
                {
                    text += string.Format(HtNetsLocalizationDictionary._ТрехходовойКранКлапан_0_.GetLocalizedString(),
                                          ((DbAcadDevice)HtDevices[0].Bypass.TapFixtureDb).ShortName);
                }

                return text;
            }
        }

        /// <summary>
        /// Returns false rather than throwing when the group is empty, which matches the empty
        /// string from Bypass.
        /// </summary>
        public bool IsBypass
        {
            get
            {
                if (HtDevices.Count == 0)
                {
                    return false;
                }

                return HtDevices[0].Bypass.IsPresent;
            }
        }

        /// <summary>
        /// Protected helper for derived nodes that describe their chokes. It uses the same
        /// with-or-without-fixtures choice as Bypass, but with the L formats and choke.Length.
        /// </summary>
        protected string GetChokeText(Choke choke)
        {
            string fixturesText = GetFixturesText(choke.ContentList);
            if (fixturesText.Length != 0)
            {
                return string.Format(HtNetsLocalizationDictionary.L__0_мм__1_.GetLocalizedString(),
                                     choke.Length.ToInvariantString(),
                                     fixturesText);
            }

            return string.Format(HtNetsLocalizationDictionary.L__0_мм.GetLocalizedString(),
                                 DoubleParser.ToString(choke.Length, null));
        }

        /// <summary>
        /// Joins the children in enumeration order with ", ", using Append(object), which calls
        /// each object's ToString. Two children that print as A and B give "A, B", and no children
        /// give an empty string.
        /// </summary>
        private string GetFixturesText(IEnumerable<IAcadObject> children)
        {
            StringBuilder strBuild = new StringBuilder();
            foreach (IAcadObject acadObj in children)
            {
                if (strBuild.Length > 0)
                {
                    strBuild.Append(", ");
                }

                strBuild.Append(acadObj);
            }

            return strBuild.ToString();
        }

        /// <summary>
        /// Virtual so a derived node can return a more specific record type.
        /// </summary>
        public virtual HtDeviceRecordBase GetRecord()
        {
            return HtDeviceNodeRecordGenerator.GetRecord(this);
        }
    }
}
