/*
 * Runs only in the RepInsert application, where it keeps the child elements of every TbFitting in
 * a net in step with the fitting's connection data. Each thread id in that data gets one element,
 * reusing an element that already has the id and creating one otherwise. Each element is stamped
 * with the thread id and with the system id found from the system name in that id. Elements whose
 * thread id is no longer present are deleted, and the net's modified objects are saved once at the
 * end.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Acad;
    using Common.Fitting;
    using Common.Ifaces;
    using Common.Pipes;

    using Kit.Reflection;
    using Prisarix;
    using Studio;
    using Studio.Utils;
    using Utils;

    /// <summary>
    ///     Обеспечивает работу с узлами соединения.
    /// </summary>
    [Component]
    public sealed class TbFittingElementInstaller : IJointModelPreBuilder
    {
        /// <summary>
        ///     Создаёт экземпляр класса <see cref="TbFittingElementInstaller" />.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// systemService is null.
        /// </exception>
        public TbFittingElementInstaller(IWaterSystemService systemService)
        {
            Guard.ThrowIf.Argument.IsNull(systemService, nameof(systemService));
            _systemService = systemService;
        }

        /// <summary>
        ///     Обрабатывает <paramref name="net" />.
        /// </summary>
        public void ProcessNet(IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            // In any other application type the net is left untouched.
            if (ApplicationInformation.ApplicationType != ApplicationTypeEnum.RepInsert)
            {
                return;
            }

            var list = net.GetNodes<TbFitting>();
            foreach (var fitting in list)
            {
                ProcessFitting(fitting);
            }

            // All fittings are saved together in a single call after processing.
            net.ModelObjects.SaveMeModifiedObjects();
        }

        private void ProcessFitting(TbFitting fitting)
        {
            var connectionData = fitting.GetConnectionData();
            // elements serves as a work list: every reused element is removed from it, so what
            // remains afterwards has no match in the connection data.
            var elements = fitting.GetChildren<TbFittingElement>();
            foreach (var data in connectionData)
            {
                var threadId = data.Key;
                GetOrCreateFittingElement(fitting, elements, threadId);
            }

            foreach (var element in elements)
            {
                // Only leftovers are deleted, including extra elements that share an already
                // matched thread id.
                element.Delete();
            }
        }

        private void GetOrCreateFittingElement(
            TbFitting fitting,
            ICollection<TbFittingElement> elements,
            string threadId)
        {
            // A null thread id is looked up as an empty string, but the element still receives the
            // null id itself.
            var systemName = ThreadIdHelper.GetSystemName(threadId ?? string.Empty);
            var systemId = _systemService.GetSystemIdByName(systemName);
            // Only the first element with an equal thread id is reused.
            var element = elements.FirstOrDefault(e => e.ThreadId == threadId);
            if (element != null)
            {
                elements.Remove(element);
            }
            else
            {
                // A new element is created on the fitting's paper id and attached as the fitting's
                // child.
                element = fitting.Net.ObjectFactory.CreateDo(typeof(TbFittingElement), fitting.AcId.paperId) as TbFittingElement;
                Guard.ThrowIf.Variable.IsNull(element, nameof(element));

                fitting.AddChild(element);
                fitting.Modify();
            }

            // Both ids are rewritten even on reused elements, so the system id follows the current
            // system-name lookup.
            element.ThreadId = threadId;
            element.SystemId = systemId;
            element.Modify();
        }

        private readonly IWaterSystemService _systemService;
    }
}
