/*
 * Adapts a platform-neutral updater to Revit's IUpdater so Revit can call it. Execute runs the
 * inner updater only when the license checker reports a valid license. It hands the updater the
 * change data wrapped together with the service provider. The identity, priority, name and
 * information calls are forwarded to the inner updater.
 */
using System;
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    public sealed class RevitUpdater : IUpdater
    {
        private readonly AddInId _addInId;

        private readonly IRevitUpdater _innerUpdater;
        private readonly Prisarix.RBim.RPlatform.Application.IRevitServices _revitServices;


        public RevitUpdater(IRevitUpdater innerUpdater, AddInId addInId, Prisarix.RBim.RPlatform.Application.IRevitServices revitServices)
        {
            ThrowIf.Argument.IsNull(innerUpdater, nameof(innerUpdater));
            ThrowIf.Argument.IsNull(addInId, nameof(addInId));
            ThrowIf.Argument.IsNull(revitServices, nameof(revitServices));

            _innerUpdater = innerUpdater;
            _addInId = addInId;
            _revitServices = revitServices;
        }


        public void Execute(UpdaterData data)
        {
            // With an invalid license, the call returns without doing anything, so the changes
            // Revit reports are ignored.
            if (_revitServices.GetService<Prisarix.RBim.RPlatform.Application.IRevitLicenseChecker>().IsValid())
            {
                try
                {
                    _innerUpdater.Execute(new RevitUpdaterData(data, _revitServices));
                }
                catch (Exception ex)
                {
                    // Every exception from the inner updater is reported through IBugSender and
                    // then swallowed, so none reaches Revit.
                    _revitServices.GetService<Prisarix.RBim.RPlatform.Application.IBugSender>().SendBug(ex, true);
                }
            }
        }

        public UpdaterId GetUpdaterId()
        {
            // The Revit updater id pairs this add-in's id with the id supplied by the inner
            // updater.
            return new UpdaterId(_addInId, _innerUpdater.GetUpdaterId());
        }

        public ChangePriority GetChangePriority()
        {
            // The priority is converted by numeric value into Revit's ChangePriority.
            return (ChangePriority)_innerUpdater.GetChangePriority();
        }

        public string GetUpdaterName()
        {
            return _innerUpdater.GetUpdaterName();
        }

        public string GetAdditionalInformation()
        {
            return _innerUpdater.GetAdditionalInformation();
        }
    }
}
