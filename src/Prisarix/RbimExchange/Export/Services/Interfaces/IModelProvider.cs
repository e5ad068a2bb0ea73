/*
 * Declares how an export Model is obtained from a Revit document and extraction settings, with a
 * message-queue flush callback and a cancellation token.
 */
using System;
using System.Threading;
using Prisarix.RBim.ProjectSettings.ExtractModelSetting.Interfaces;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RbimExchange.Export.Data;

namespace Prisarix.RbimExchange.Export.Services.Interfaces
{
    public interface IModelProvider
    {
        Model GetModel(IRevitDocument document, IExtractModelSettings extractModelSettings, Action flushMessageQueue, CancellationToken token);
    }
}
