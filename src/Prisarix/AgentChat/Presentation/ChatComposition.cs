/*
 * Compose checks its six inputs, creates a ChatGraph, and lets ComposeChat build every service and
 * view model on it. Most parts are passed through graph.Add, so disposing the graph releases them
 * newest first, after its Shutdown token, which ChatHost receives, has been cancelled. An
 * InvalidDataException thrown during composition disposes whatever the graph already holds and
 * returns a palette showing a formatted message instead of the chat; other exceptions are not
 * caught here.
 */
using System.Globalization;
using System.IO;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Models.GigaChat;
using Prisarix.AgentChat.Presentation.Attachments;
using Prisarix.AgentChat.Presentation.Picker;
using Prisarix.AgentChat.Presentation.Settings;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;
using Prisarix.AgentChat.Settings;
using Prisarix.Guard;

namespace Prisarix.AgentChat.Presentation
{
    // The one place every chat service is created and wired. Everything below
    // the view is an ordinary constructor argument.
    internal static class ChatComposition
    {
        // Builds the whole chat. A settings document that cannot be read
        // yields a surface that reports the problem instead of the chat.
        public static PaletteViewModel Compose(
            IChatProduct product, ChatFolders folders, ViewServices viewServices,
            IImageCodec imageCodec, IChatLog log, IClock clock)
        {
            ThrowIf.Argument.IsNull(product, nameof(product));
            ThrowIf.Argument.IsNull(folders, nameof(folders));
            ThrowIf.Argument.IsNull(viewServices, nameof(viewServices));
            ThrowIf.Argument.IsNull(imageCodec, nameof(imageCodec));
            ThrowIf.Argument.IsNull(log, nameof(log));
            ThrowIf.Argument.IsNull(clock, nameof(clock));

            // The graph is created before the try so the catch can still reach and dispose the
            // parts added before the failure.
            var graph = new ChatGraph();
            try
            {
                // On success the same graph is handed to the palette together with the chat built
                // on it.
                return new PaletteViewModel(
                    ComposeChat(graph, product, folders, viewServices, imageCodec, log, clock),
                    graph);
            }
            catch (InvalidDataException ex)
            {
                // Release whatever was composed before the failure and
                // return a surface that shows it.
                graph.Dispose();
                log.Write("The chat did not start: " + ex.Message);
                // The message goes both to the log and into Strings.SettingsBroken, which is
                // formatted with the current culture and has the exception message as its one
                // argument.
                return new PaletteViewModel(string.Format(
                    CultureInfo.CurrentCulture, Strings.SettingsBroken, ex.Message));
            }
        }

        private static ChatViewModel ComposeChat(ChatGraph graph,
            IChatProduct product, ChatFolders folders, ViewServices viewServices,
            IImageCodec imageCodec, IChatLog log, IClock clock)
        {
            var keys = new DpapiKeyStore(folders.KeyFolder);
            // graph.Shutdown is the token ChatGraph cancels first when it is disposed, before it
            // disposes any part.
            var host = new ChatHost(folders.DataFolder, clock, log, imageCodec, graph.Shutdown);

            // graph.Add returns its argument, so a part is registered and assigned in one
            // expression; earlier registrations are disposed later.
            var connections = graph.Add(new ProviderConnections(keys, clock, GigaChatTrust.LoadRoot));
            var toolsets = graph.Add(new ProductToolsetCache(product, host));

            var activity = new ChatActivity();
            // The factory lambda captures connections and imageCodec and builds a
            // ModelClientFactory for whatever value ChatConfiguration passes in as s.
            var settings = graph.Add(new ChatConfiguration(
                new SettingsStore(folders.ShippedFile, folders.UserFolder, clock, log),
                s => new ModelClientFactory(s, connections, imageCodec),
                activity));

            var compaction = graph.Add(new ConversationCompaction(settings, activity, host));
            var answers    = new AnswerRunner(product, toolsets, settings, compaction, activity, host);

            var attachments = new ChatAttachments(product, settings, host);

            var projects = graph.Add(new ProjectConversation(product, settings, activity, host));

            // The product page exists only for a product that declares a
            // settings surface of its own.
            var chatSettings     = graph.Add(new SettingsViewModel(
                settings, activity, keys, folders, log));
            // productSettings stays null, and is never added to the graph, when the product does
            // not implement IProductSettings.
            ProductSettingsViewModel? productSettings = product is IProductSettings surface
                ? graph.Add(new ProductSettingsViewModel(
                    surface, product.Title, viewServices.ClipboardWriter, host))
                : null;
            var memorySettings   = graph.Add(new MemorySettingsViewModel(product, projects, settings, host));
            var toolsSettings    = graph.Add(new ToolsPageViewModel(
                new ToolCatalog(product, toolsets, settings), viewServices.ClipboardWriter, host));
            // The four settings pages are built first because this window view model takes them
            // all as arguments.
            var modelSettings    = graph.Add(new SettingsWindowViewModel(
                chatSettings, productSettings, memorySettings, toolsSettings));

            var picker = graph.Add(new ModelPickerViewModel(settings, activity, keys, log));

            var attachmentsModel = graph.Add(new AttachmentsViewModel(
                attachments, settings, viewServices.FilePicker, viewServices.Clipboard, log));
            var composer         = graph.Add(new ComposerViewModel(
                attachmentsModel, settings));
            var context          = graph.Add(new ContextViewModel(
                answers, settings));

            // The chat view model is added last, so it is disposed first, before every registered
            // part it depends on.
            return graph.Add(new ChatViewModel(projects, answers, composer, context,
                compaction, settings, modelSettings, picker, viewServices,
                folders.ImageFolder, log));
        }
    }
}
