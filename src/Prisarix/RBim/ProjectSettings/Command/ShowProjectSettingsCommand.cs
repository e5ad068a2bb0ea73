namespace Prisarix.RBim.ProjectSettings.Command
{
    using System;
    // The settings class, not the Prisarix.RBim.ProjectSettings namespace that encloses this one.
    using ProjectSettings = Prisarix.RBim.ProjectSettings.ProjectSettings;
    using Prisarix.RBim.ProjectSettings.Resources;
    using Prisarix.RBim.RPlatform.General;

    /// <summary>
    /// Shows the active project's settings for editing and stores them in the project when the
    /// user confirms.
    /// </summary>
    public sealed class ShowProjectSettingsCommand : ICommand
    {
        private readonly Func<ProjectSettings, bool> _editSettings;

        /// <summary>
        /// Edits the settings in <see cref="ProjectSettingsWindow"/>.
        /// </summary>
        public ShowProjectSettingsCommand()
            : this(settings => new ProjectSettingsWindow(settings).ShowDialog() == true)
        {
        }

        /// <summary>
        /// Edits the settings with the given function; it changes them in place and answers true
        /// to keep the changes.
        /// </summary>
        public ShowProjectSettingsCommand(Func<ProjectSettings, bool> editSettings)
        {
            Guard.ThrowIf.Argument.IsNull(editSettings, nameof(editSettings));
            _editSettings = editSettings;
        }

        public Guid Id => Guid.Parse("{6F0C7E2B-1A43-4E0D-9C1B-3D5E8A27F4B1}");

        public string Name => "ProjectSettings";

        public string Text => Strings.НастройкиПроекта;

        public string ToolTip => Strings.НастройкиПроектаОписание;

        public string Description => Strings.НастройкиПроектаОписание;

        public string HelpUrl => "http://help.example";

        public CommandResult Invoke(ICommandData commandData)
        {
            Guard.ThrowIf.Argument.IsNull(commandData, nameof(commandData));

            var settingsService = commandData.RevitServices.GetService<IProjectSettingsService>();
            var document = commandData.Document;
            // A project that has never stored settings starts from the defaults.
            var settings = settingsService.Load(document) ?? new ProjectSettings();

            if (!_editSettings(settings))
            {
                return CommandResult.Canceled;
            }

            settingsService.Save(document, settings);
            return CommandResult.Succeeded;
        }
    }
}
