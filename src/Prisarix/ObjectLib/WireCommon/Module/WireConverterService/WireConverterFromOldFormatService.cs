/*
 * Runs every registered old-format wire converter over one lightly loaded net, then marks the
 * project dirty and saves it. NeedConversion reports whether either of the two shared
 * DbWireConverterToElWires caches holds entries, which tells callers whether Convert is worth
 * running.
 */
using System.Collections.Generic;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Module.WireConverterService
{
    [Component]
    internal sealed class WireConverterFromOldFormatService: IWireConverterFromOldFormatService
    {
        private readonly IReadOnlyList<IWireConverterFromOldFormat> _convertors;
        private readonly IAcadNetFactory _netFactory;

        public WireConverterFromOldFormatService(IReadOnlyList<IWireConverterFromOldFormat> convertors, IAcadNetFactory netFactory)
        {
            _convertors = convertors;
            _netFactory = netFactory;
        }

        public void Convert(IProject project)
        {
            // All converters share one net instance and run in list order, so each converter sees
            // the changes made by the ones before it.
            var net = _netFactory.NewNet();
            net.LightLoad();
            foreach (var convertor in _convertors)
            {
                convertor.Convert(net);
            }

            // The project is flagged dirty before Save, and the static converter state is cleared
            // only after Save has returned without throwing.
            project.IsDirty = true;
            project.Save();
            DbWireConverterToElWires.Clear();
        }

        public bool NeedConversion()
        {
            if (DbWireConverterToElWires.ControlsIdCashe.Count == 0 && DbWireConverterToElWires.CordIdCashe.Count == 0) return false;
            return true;
        }
    }
}
