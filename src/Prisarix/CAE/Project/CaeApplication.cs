/*
 * Checks that a project file belongs to the kind of CAE application that is running. It does this
 * by comparing the Type attribute on the file's XML root element with one fixed name per
 * application type. Assigning the studio subscribes this check to the studio workspace's
 * project-file validation event.
 */
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Platform.Project;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using System.Windows;
using System.Xml;
using System;

namespace Prisarix.CAE.Project
{
    [Component]
    public sealed class CaeApplication : ICaeApplication, IStudioProvider
    {
        private IStudio _studio;
        public IProject CurProject { get; set; }

        /// <summary>
        /// Проверяем что вид приложения соответствует типу проекта (например проект с типом "Электрика" нельзя открыть в приложении СКС)
        /// </summary>
        private bool ValidateProject(string path)
        {
            // XmlDocument.Load throws if the file is missing or is not well-formed XML; the
            // exception reaches the caller rather than producing false.
            var document = new XmlDocument();
            document.Load(path);
            var drawType = document.DocumentElement.GetAttribute("Type");
            // A file whose root element has no Type attribute is rejected for every application
            // type.
            if (string.IsNullOrEmpty(drawType))
            {
                return false;
            }
            switch (ApplicationInformation.ApplicationType)
            {
                case ApplicationTypeEnum.CaeElectric:
                    if (drawType != "Электрика")
                        return false;
                    break;
                case ApplicationTypeEnum.CaeCommunications:
                    if (drawType != "СКС")
                        return false;
                    break;
                case ApplicationTypeEnum.CaeFireAlarm:
                    if (drawType != "ОПС")
                        return false;
                    break;
                case ApplicationTypeEnum.CaeGvs:
                    if (drawType != "Водоснабжение")
                        return false;
                    break;
                case ApplicationTypeEnum.CaeHvs:
                    if (drawType != "Отопление")
                        return false;
                    break;
                case ApplicationTypeEnum.CaeAsu:
                    if (drawType != "АСУ")
                        return false;
                    break;
                // An application type with no case here rejects every project.
                default:
                    return false;
            }
            return true;
        }

        public IStudio Studio
        {
            get { return _studio; }
            set {
                // Each assignment subscribes ValidateProject to the workspace of the studio being
                // assigned.
                _studio = value;
                Studio.Workspace.OnValidateProjectFile += ValidateProject;
                }
        }
    }
}
