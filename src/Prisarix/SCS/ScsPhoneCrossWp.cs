/*
 * Workplace cross that collects the ScsPort objects referenced from its profiles' slave lists,
 * either all of them or those for one profile variant. It also carries an editable cable label
 * shown in the property grid. Every read rebuilds the port lists from ProfileList.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using System.Linq;
using Prisarix.Reflection;
using JetBrains.Annotations;

namespace Prisarix.SCS
{
    [Serializable]
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ScsPhoneCrossWpDescription,
        Category = WireCommonLocalizationDictionary.PlanningElement)]
    [UgoType(2039, Text = ObjectLibScsLocalizationDictionary.Mat_5111, Version = Version)]

    public sealed class ScsPhoneCrossWp : ScsBaseCross
    {
        public const int Version = 17;

        public ScsPhoneCrossWp(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        public ScsPhoneCrossWp(IAcadNet net, IContainer container) : base(net, container)
        {
        }

        #region Свойства

        /// <summary>
        /// Follows each profile's SlaveList references in profile order; OfType keeps only ScsPort
        /// instances, so other objects and null RefObject values drop out.
        /// </summary>
        public List<ScsPort> WpPorts
        {
            get
            {
                List<ScsPort> l = new List<ScsPort>();
                foreach (ScsPhoneProfile profile in ProfileList)
                {
                    l.AddRange((profile.SlaveList.Select(refObj => refObj.RefObject)).OfType<ScsPort>());
                }
                return l;
            }
        }

        /// <summary>
        /// The same collection, limited to profiles whose ProfileVariant equals the argument under
        /// ==.
        /// </summary>
        public List<ScsPort> GetWpPorts(ScsProfileVariant variant)
        {
            List<ScsPort> l = new List<ScsPort>();
            foreach (var profile in ProfileList.Where(profile => profile.ProfileVariant == variant))
            {
                l.AddRange((profile.SlaveList.Select(refObj => refObj.RefObject)).OfType<ScsPort>());
            }
            return l;
        }

        /// <summary>
        /// Backing field for CabelLabel, starting as "Cht"; the setter stores any value as given,
        /// null included.
        /// </summary>
        private string _cabelLabel = "Cht";

        [PropertyOrder(121)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.Kabel, Category = PlatformLocalizationDictionary.Property)]
        public string CabelLabel
        {
            get { return _cabelLabel; }
            set
            {
                _cabelLabel = value;
            }
        }

        #endregion

    }
}
