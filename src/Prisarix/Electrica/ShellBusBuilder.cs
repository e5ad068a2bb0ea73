/*
 * Arranges the fiders of a shell into bus sections and answers which fiders a given fider
 * supplies. BuildSectionStructure splits an ordered fider list into numbered sections at each
 * input fider. GetShellSupplyCalcObjects walks those sections to find the outputs fed by a fider.
 * The remaining methods flatten port trees into fider lists.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;

#endregion

namespace Prisarix.Electrica
{
    [Component]
    public sealed class ShellBusBuilder : IShellBusBuilder
    {
        /// <summary>
        /// Depth-first over every port in the shell's filling, with each fider listed before the
        /// fiders beneath it.
        /// </summary>
        public IEnumerable<CaeFider> GetShellFidersStructure(IFidersShell shell)
        {
            var retList = new List<CaeFider>();
            foreach (var port in shell.ShellFilling)
            {
                retList.AddRange(GetPortFidersStructure(port));
            }
            return retList;
        }

        private IEnumerable<CaeFider> GetPortFidersStructure(IPort port)
        {
            var retList = new List<CaeFider>();
            var fider = port as CaeFider;
            // A port that is both a fider and a port master yields itself, then all its
            // descendants.
            if (fider != null)
            {
                retList.Add(fider);
            }
            var portMaster = port as IPortMaster;
            if (portMaster == null)
            {
                return retList;
            }
            foreach (var subPort in portMaster.PortList)
            {
                retList.AddRange(GetPortFidersStructure(subPort));
            }
            return retList;
        }

        public List<IElSupplyObject> GetSupplyCalcObjects(bool isAlert, CaeFider fider)
        {
            // Fiders not owned by a shell supply nothing.
            var shell = fider.MainOwner as IFidersShell;
            return shell != null ? GetShellSupplyCalcObjects(isAlert, fider, shell) : new List<IElSupplyObject>();
        }

        private List<IElSupplyObject> GetShellSupplyCalcObjects(bool isAlert, CaeFider fider, IFidersShell shell)
        {
            var ports = shell.PortList;
            var rezList = new List<IElSupplyObject>();
            var firstFind = false;
            // Only bus sections among the shell's ports are examined, in port order.
            foreach (var section in ports.OfType<ShellBusSection>())
            {
                if (section.InputFiders.Contains(fider))
                {
                    firstFind = true;
                }
                // In alert mode the outputs of every section are gathered, but the result is still
                // empty if the fider is an input of none of them.
                if (isAlert)
                {
                    rezList.AddRange(section.OutputFiders);
                    continue;
                }
                // Otherwise only the first section listing the fider as an input counts. For
                // sections S1 (input F1, output X) and S2 (input F2, output Y), F2 yields [Y].
                if (!firstFind)
                {
                    continue;
                }
                rezList.AddRange(section.OutputFiders);
                return rezList;
            }
            return !firstFind ? new List<IElSupplyObject>() : rezList;
        }

        public List<IPort> BuildSectionStructure(List<IPort> fiders)
        {
            var rezList = new List<IPort>();
            if (fiders.Count == 0)
            {
                return rezList;
            }

            // Numbering starts at 1, and the first section is present even if no input fider comes
            // first.
            var curSection = 1;
            var curBusSection = new ShellBusSection(curSection)
            {
                TitleName = string.Format(WireCommonLocalizationDictionary.SHELL_SECTION.GetLocalizedString(), curSection)
            };
            rezList.Add(curBusSection);
            foreach (var port in fiders)
            {
                var fider = port as CaeFider;
                if (fider != null)
                {
                    AddFiderToSection(fider, ref curSection, rezList, ref curBusSection);
                    continue;
                }
                // A fider master is expanded one level: only its direct CaeFider ports are placed.
                var caeFider = port as IFiderMaster;
                if (caeFider == null)
                {
                    continue;
                }
                foreach (var tmpFider in caeFider.PortList.OfType<CaeFider>())
                {
                    AddFiderToSection(tmpFider, ref curSection, rezList, ref curBusSection);
                }
            }

            // One entry means no input fider split the list, so the lone section takes the plain
            // shell title.
            if (rezList.Count == 1)
            {
                curBusSection.TitleName = WireCommonLocalizationDictionary.SHELL.GetLocalizedString();
            }
            return rezList;
        }

        private void AddFiderToSection(CaeFider fider, ref int curSec, ICollection<IPort> sections, ref ShellBusSection curSection)
        {
            // An input fider closes the current section: it is listed itself and followed by a new
            // section with the next number. For example, [out1, in1, out2] gives [Section 1
            // {out1}, in1, Section 2 {out2}].
            if (fider.FiderType == FiderTypeEnum.INPUT_FIDER)
            {
                sections.Add(fider);
                curSec++;
                curSection = new ShellBusSection(curSec)
                {
                    TitleName = string.Format(WireCommonLocalizationDictionary.SHELL_SECTION.GetLocalizedString(), curSec)
                };
                sections.Add(curSection);
            }
            else
            {
                // Any other fider type joins the current section.
                curSection.AddPort(fider);
            }
        }

        public List<CaeFider> GetOutputFiders(IPortMaster portMaster)
        {
            Guard.ThrowIf.Argument.IsNull(portMaster, "portMaster");
            var rezList = new List<CaeFider>();
            foreach (var port in portMaster.PortList)
            {
                // Nested port masters are searched recursively, and their output fiders are added
                // ahead of the port itself.
                var subPortMaster = port as IPortMaster;
                if (subPortMaster != null)
                {
                    rezList.AddRange(GetOutputFiders(subPortMaster));
                }
                var fider = port as CaeFider;
                if (fider != null && fider.FiderType == FiderTypeEnum.OUTPUT_FIDER && subPortMaster.PortList.Count == 0)
                {
                    rezList.Add(fider);
                }
            }
            return rezList;
        }
    }
}
