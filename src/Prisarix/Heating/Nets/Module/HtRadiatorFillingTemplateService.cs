/*
 * Keeps a list of radiator filling configurations in an XML file under the user data folder and
 * filters that list by radiator connection type. LoadTemplates reads the file, SaveTemplates
 * overwrites it, and GetSuitableTemplates rereads it on every call and keeps only the entries that
 * CheckTemplate accepts. SelectFillingConfig is separate from the file: it shows an editor window
 * modally and hands back the window's configuration. Nothing is cached between calls, so each load
 * sees the file as the last save left it.
 */
using Prisarix.Acad;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.GUI;
using Prisarix.Heating.Nets.Module.Ifaces;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.ModuleBase;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Prisarix.Heating.Nets.Module
{
    [Component]
    public sealed class HtRadiatorFillingTemplateService : CwComponent, IHtRadiatorFillingTemplateService
    {
        private readonly IGlobVarsService _globVarsService;
        private readonly IDialogStack _dialogStack;

        /// <summary>
        /// Both dependencies are checked for null before they are stored, so a null one throws when
        /// the component is built rather than on first use.
        /// </summary>
        public HtRadiatorFillingTemplateService(IGlobVarsService globVarsService, IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
            _globVarsService = globVarsService;
            _dialogStack = dialogStack;
        }

        /// <summary>
        /// Resolves to UserDataPath/RadiatorTemplates/RadiatorFillingTemplates.xml and is
        /// recomputed on every access, so loads and saves always follow the current value of
        /// UserDataPath.
        /// </summary>
        private string FileName =>
            OS.PathCombiner.Combine(_globVarsService.UserDataPath, "RadiatorTemplates",
                "RadiatorFillingTemplates.xml");

        /// <summary>
        /// Returns a new list on every call. If the file is missing, the list is empty. Malformed
        /// XML makes XmlSerializer.Deserialize throw, and that exception reaches the caller.
        /// </summary>
        public List<RadiatorFillingConfig> LoadTemplates()
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(List<RadiatorFillingConfig>));

            var templates = new List<RadiatorFillingConfig>();

            if (File.Exists(FileName))
            {
            using FileStream fs = new FileStream(FileName, FileMode.Open);
            // The type pattern rejects both a null result and any object that is not a
            // List<RadiatorFillingConfig>, and in either case the list stays empty.
            if (deserializer.Deserialize(fs) is List<RadiatorFillingConfig> radiatorTemplates)
            {
                templates.AddRange(radiatorTemplates);
            }
            }

            return templates;
        }

        /// <summary>
        /// Writes the whole given list and replaces any earlier file, because FileMode.Create
        /// truncates an existing file, so a caller has to pass every template it wants kept.
        /// </summary>
        public void SaveTemplates(List<RadiatorFillingConfig> templates)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<RadiatorFillingConfig>));
            // Without this call, the first save into a new user data folder would fail because the
            // RadiatorTemplates folder does not yet exist. CreateDirectory does nothing if the
            // folder is already there.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            using FileStream fs = new FileStream(FileName, FileMode.Create);
            serializer.Serialize(fs, templates);
        }

        /// <summary>
        /// Each call reads the file from disk again, so templates saved a moment earlier show up at
        /// once.
        /// </summary>
        public List<RadiatorFillingConfig> GetSuitableTemplates(RadiatorConnectionType radiatorConnectionType)
        {
            return LoadTemplates()
                .Where(template => CheckTemplate(template, radiatorConnectionType))
                .ToList();
        }

        /// <summary>
        /// Only a DialogResult of true returns the window's configuration. False, or null when the
        /// window is closed without a result, makes the method return null, and callers must handle
        /// that.
        /// </summary>
        public RadiatorFillingConfig SelectFillingConfig(RadiatorConnectionType radiatorConnectionType)
        {
            var window = new RadiatorFillingEditorWindow(radiatorConnectionType);
            window.ShowDialogOnOwner(_dialogStack);
            if (window.DialogResult == true)
            {
                return window.RadiatorFillingConfig;
            }

            return null;
        }

        /// <summary>
        /// Decides whether a template's choke layout fits a connection type. The three Down* types
        /// share one rule: both bottom chokes present, and no top, left or right chokes. For
        /// CrossScheme, a template with only FirstTopChoke and SecondBottomChoke present passes,
        /// but adding SecondTopChoke fails it.
        /// </summary>
        public bool CheckTemplate(RadiatorFillingConfig radiatorFillingConfig, RadiatorConnectionType radiatorConnectionType)
        {
            switch (radiatorConnectionType)
            {
                // An unknown connection type accepts every template.
                case RadiatorConnectionType.Unknown:
                    return true;
                case RadiatorConnectionType.Side:
                    // Side accepts a template that passes either the left-only check or the
                    // right-only check used by the next two cases.
                    return radiatorFillingConfig.ChokesOnlyAtLeftSide || radiatorFillingConfig.ChokesOnlyAtRightSide;
                case RadiatorConnectionType.Left:
                    return radiatorFillingConfig.ChokesOnlyAtLeftSide;
                case RadiatorConnectionType.Right:
                    return radiatorFillingConfig.ChokesOnlyAtRightSide;
                case RadiatorConnectionType.Up:
                    // Up needs at least one of the two chokes on the left side and at least one on
                    // the right side, and neither top choke.
                    var isBarPresentLeftSide = radiatorFillingConfig.IsPresentFirstLeftChoke || radiatorFillingConfig.IsPresentSecondLeftChoke;
                    var isBarPresentRightSide = radiatorFillingConfig.IsPresentFirstRightChoke || radiatorFillingConfig.IsPresentSecondRightChoke;
                    return !radiatorFillingConfig.IsPresentFirstTopChoke
                           && !radiatorFillingConfig.IsPresentSecondTopChoke
                           && isBarPresentLeftSide
                           && isBarPresentRightSide;
                case RadiatorConnectionType.DownAndSide2:
                    return !radiatorFillingConfig.IsPresentFirstTopChoke && !radiatorFillingConfig.IsPresentSecondTopChoke
                           && radiatorFillingConfig.IsPresentFirstBottomChoke && radiatorFillingConfig.IsPresentSecondBottomChoke
                           && !radiatorFillingConfig.IsPresentFirstLeftChoke && !radiatorFillingConfig.IsPresentFirstRightChoke
                           && !radiatorFillingConfig.IsPresentSecondLeftChoke && !radiatorFillingConfig.IsPresentSecondRightChoke;
                case RadiatorConnectionType.DownAndRightSide2:
                    return !radiatorFillingConfig.IsPresentFirstTopChoke && !radiatorFillingConfig.IsPresentSecondTopChoke
                           && radiatorFillingConfig.IsPresentFirstBottomChoke && radiatorFillingConfig.IsPresentSecondBottomChoke
                           && !radiatorFillingConfig.IsPresentFirstLeftChoke && !radiatorFillingConfig.IsPresentFirstRightChoke
                           && !radiatorFillingConfig.IsPresentSecondLeftChoke && !radiatorFillingConfig.IsPresentSecondRightChoke;
                case RadiatorConnectionType.DownAndLeftSide2:
                    return !radiatorFillingConfig.IsPresentFirstTopChoke && !radiatorFillingConfig.IsPresentSecondTopChoke
                           && radiatorFillingConfig.IsPresentFirstBottomChoke && radiatorFillingConfig.IsPresentSecondBottomChoke
                           && !radiatorFillingConfig.IsPresentFirstLeftChoke && !radiatorFillingConfig.IsPresentFirstRightChoke
                           && !radiatorFillingConfig.IsPresentSecondLeftChoke && !radiatorFillingConfig.IsPresentSecondRightChoke;
                // Both top chokes must be present, and every bottom, left and right choke must be
                // absent.
                case RadiatorConnectionType.DownUpAndSide2:
                    return radiatorFillingConfig.IsPresentFirstTopChoke && radiatorFillingConfig.IsPresentSecondTopChoke
                           && !radiatorFillingConfig.IsPresentFirstBottomChoke && !radiatorFillingConfig.IsPresentSecondBottomChoke
                           && !radiatorFillingConfig.IsPresentFirstLeftChoke && !radiatorFillingConfig.IsPresentFirstRightChoke
                           && !radiatorFillingConfig.IsPresentSecondLeftChoke && !radiatorFillingConfig.IsPresentSecondRightChoke;
                case RadiatorConnectionType.CrossScheme:
                    return radiatorFillingConfig.IsPresentFirstTopChoke && !radiatorFillingConfig.IsPresentSecondTopChoke
                           && !radiatorFillingConfig.IsPresentFirstBottomChoke && radiatorFillingConfig.IsPresentSecondBottomChoke
                           && !radiatorFillingConfig.IsPresentFirstLeftChoke && !radiatorFillingConfig.IsPresentFirstRightChoke
                           && !radiatorFillingConfig.IsPresentSecondLeftChoke && !radiatorFillingConfig.IsPresentSecondRightChoke;
                case RadiatorConnectionType.SingleScheme:
                    // SingleScheme is the mirror of CrossScheme: SecondTopChoke and
                    // FirstBottomChoke present, and all others absent.
                    return !radiatorFillingConfig.IsPresentFirstTopChoke && radiatorFillingConfig.IsPresentSecondTopChoke
                           && radiatorFillingConfig.IsPresentFirstBottomChoke && !radiatorFillingConfig.IsPresentSecondBottomChoke
                           && !radiatorFillingConfig.IsPresentFirstLeftChoke && !radiatorFillingConfig.IsPresentFirstRightChoke
                           && !radiatorFillingConfig.IsPresentSecondLeftChoke && !radiatorFillingConfig.IsPresentSecondRightChoke;
            }

            // Any connection type without a case above accepts every template, the same as
            // Unknown.
            return true;
        }
    }
}
