/*
 * Loads project settings for the command's document and throws an Exception with a localized
 * message when loading returns null.
 */
using System;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.ProjectSettings;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RbimExchange.Resources;

namespace Prisarix.RbimExchange.Import
{
    public sealed class ProjectSettingsProvider
    {
        public RBim.ProjectSettings.ProjectSettings Get(ICommandData commandData)
        {
            var projectSettingsService = new ProjectSettingsService();

            return projectSettingsService.Load(commandData.Document) ?? throw new Exception(Strings.ОшибкаЗагрузкиПараметровПроекта);

        }
    }
}
