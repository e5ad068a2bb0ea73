/*
 * Gives each loaded vertical cable object a canal when it has none. Initialize registers
 * OnLoadObjects with the net factory. When a net reports loaded objects, the handler collects the
 * ScsVerticalCableObject nodes without an ScsCanal child, and AddCanal then creates, names,
 * attaches and saves a canal for each one.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.SCS
{
    /// <summary>
    /// Adds a canal to loaded vertical cable objects that have none
    /// </summary>
    [Component]
    public sealed class ScsCanalLoadChecker : CwComponent
    {
        private readonly IAcadNetFactory _netFactory;

        public ScsCanalLoadChecker(IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            _netFactory = netFactory;
        }

        public override void Initialize()
        {
            _netFactory.OnLoadObjects(OnLoadObjects);
        }

        private void OnLoadObjects(object sender, EventArgs args)
        {
            // Events whose sender is not an IAcadNet are ignored.
            IAcadNet net = sender as IAcadNet;
            if (net == null)
            {
                return;
            }
            // Candidates are gathered first so that net.Nodes is not being enumerated while canals
            // are created, attached and saved.
            List<ScsVerticalCableObject> coList = new List<ScsVerticalCableObject>();
            foreach (ScsVerticalCableObject coIter in net.Nodes.OfType<ScsVerticalCableObject>())
            {
                if (coIter.GetChild<ScsCanal>() == null)
                {
                    coList.Add(coIter);
                }
            }
            foreach (ScsVerticalCableObject co in coList)
            {
                AddCanal(co);
            }
        }
        private void AddCanal(ScsVerticalCableObject coIter)
        {
            // The canal is created on the same paper id as its vertical object. TitleName is
            // copied from CanalNameText after CabelCanalName is set, and Save persists the object
            // with its new child.
            ScsCanal canal = coIter.Net.ObjectFactory.CreateDo<ScsCanal>(coIter.AcId.paperId);
            canal.CabelCanalName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Canal);
            canal.TitleName = canal.CanalNameText;
            coIter.AddChild(canal);
            coIter.Save();
        }
    }
}
