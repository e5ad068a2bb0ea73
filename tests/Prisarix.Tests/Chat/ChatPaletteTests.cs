/*
 * Runs the chat palette end to end in real windows. Every test opens ChatWindows on one shared
 * background UI thread and drives view models or raised input events there. It then pumps the
 * Avalonia dispatcher until the chat reaches the state awaited. The view model returned is checked
 * back on the test thread, together with the request bodies the model server process recorded,
 * fetched over HTTP. The shipped settings are copied into a temporary folder with the OpenAI
 * provider pointed at that server, and Dispose stops the process and deletes the folder.
 */
#nullable enable
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Palette;
using Prisarix.AgentChat.Presentation;
using Prisarix.AgentChat.Presentation.Feed;
using Prisarix.AgentChat.Products;
using Prisarix.Tests.CdsServer;
using Xunit;

namespace Prisarix.Tests.Chat
{
    /// <summary>
    /// The chat palette as the CAD program opens it (ChatWindows over the shipped settings), in a real Avalonia window
    /// under Xvfb, asking the model server stand-in (stubs/ModelServer) through the OpenAI provider.
    /// </summary>
    public sealed class ChatPaletteTests : IDisposable
    {
        private readonly Process _modelServer;
        private readonly string _modelUrl;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-chat-" + Guid.NewGuid().ToString("N"));
        private readonly HttpClient _client = new HttpClient();
        /// <summary>
        /// Product is built from this field inside OnUiThread, so a test wanting other tools must
        /// set it before opening the palette.
        /// </summary>
        private IProductTools _tools = new NoTools();

        /// <summary>
        /// xUnit makes a new instance for every test, so each test has its own server process on a
        /// free port and Requests sees only that test's calls.
        /// </summary>
        public ChatPaletteTests()
        {
            _modelUrl = "http://127.0.0.1:" + CdsServerFixture.FreePort();
            _modelServer = CdsServerFixture.Start("stubs/ModelServer/bin/Debug/net10.0/ModelServer.dll", _modelUrl);
            CdsServerFixture.WaitForPing(_client, _modelUrl);
        }

        [Fact]
        public void A_question_sent_to_the_model_picked_in_the_palette_is_answered_into_the_feed()
        {
            // The step runs on the UI thread and returns once the chat is idle with an answer in
            // the feed; the assertions below run back on the test thread.
            var asked = OnUiThread(chat =>
            {
                PickStandIn(chat);
                chat.Composer.Input = "How many rooms are on the first floor?";
                chat.SendCommand.Execute(null);
                return Pump(() => !chat.IsBusy && Answers(chat).Any(), chat);
            });

            Assert.Equal("Answer to: How many rooms are on the first floor?", Answers(asked).Single());
            var request = Requests().Single()!;
            // The recorded request shows the model picked in the palette and a system message
            // describing the program.
            Assert.Equal("gpt-4.1", (string?)request["model"]);
            Assert.Contains(request["messages"]!.AsArray(), message =>
                (string?)message!["role"] == "system" && ((string?)message["content"] ?? "").Contains("engineering design program"));
        }

        [Fact]
        public void A_question_typed_into_the_box_goes_with_Enter_and_an_empty_box_sends_nothing()
        {
            string? left = null;
            var asked = OnUiThread((chat, window) =>
            {
                PickStandIn(chat);
                var view = window.GetVisualDescendants().OfType<ChatView>().Single();
                view.QuestionBox.Focus();
                // The keyboard's input goes to the element that has the focus, as the window hands it on.
                var box = (Interactive)window.FocusManager!.GetFocusedElement()!;
                // Typing and Enter arrive as separate routed events, so the box must keep the text
                // from the input event until the key sends it.
                box.RaiseEvent(new TextInputEventArgs { RoutedEvent = InputElement.TextInputEvent, Text = "How many floors?" });
                box.RaiseEvent(new KeyEventArgs { RoutedEvent = InputElement.KeyDownEvent, Key = Key.Enter });
                Pump(() => !chat.IsBusy && Answers(chat).Any(), chat);
                // A second Enter on the now empty box must send nothing, as the single recorded
                // request and the empty text below show.
                box.RaiseEvent(new KeyEventArgs { RoutedEvent = InputElement.KeyDownEvent, Key = Key.Enter });
                left = view.QuestionBox.Text;
                return Pump(() => !chat.IsBusy, chat);
            });

            Assert.Equal("Answer to: How many floors?", Answers(asked).Single());
            Assert.Single(Requests());
            Assert.Equal("", left);
        }

        [Fact]
        public void A_text_file_attached_in_the_palette_goes_to_the_model_with_the_question()
        {
            string file = Path.Combine(_folder, "rooms.txt");
            Directory.CreateDirectory(_folder);
            File.WriteAllText(file, "Rooms on the first floor: 12");
            OnUiThread(chat =>
            {
                PickStandIn(chat);
                // Attachments are read asynchronously, so the question waits until the file is
                // listed and reading has finished.
                chat.Composer.Attachments.AddCommand.Execute(ImmutableArray.Create(file));
                Pump(() => chat.Composer.Attachments.Items.Count == 1 && !chat.Composer.Attachments.IsReading, chat);
                chat.Composer.Input = "How many rooms?";
                chat.SendCommand.Execute(null);
                return Pump(() => !chat.IsBusy && Answers(chat).Any(), chat);
            });

            string sent = Requests().Single()!["messages"]!.ToJsonString();
            Assert.Contains("Attached file rooms.txt", sent);
            Assert.Contains("Rooms on the first floor: 12", sent);
        }

        [Fact]
        public void A_refusal_of_the_model_server_ends_the_answer_with_a_problem_notice_and_no_answer_text()
        {
            var asked = OnUiThread(chat =>
            {
                PickStandIn(chat);
                // The stub server is made to refuse this question.
                chat.Composer.Input = "#error 400";
                chat.SendCommand.Execute(null);
                // The pump waits for a notice instead of an answer, since a refused request leaves
                // no answer text.
                return Pump(() => !chat.IsBusy && chat.Feed!.Items.OfType<NoticeViewModel>().Any(), chat);
            });

            Assert.Contains(asked.Feed!.Items.OfType<NoticeViewModel>(), notice => notice.IsProblem);
            Assert.Empty(Answers(asked));
        }

        [Fact]
        public void The_model_saved_on_the_models_page_of_the_settings_window_answers_the_next_question()
        {
            var asked = OnUiThread(chat =>
            {
                // No PickStandIn here: the model must come from what the models page saved.
                chat.OpenSettingsCommand.Execute(null);
                Assert.True(chat.SettingsWindow.IsOpen);
                var models = chat.SettingsWindow.Models;
                models.SelectedModel = models.ModelChoices.Single(model => model.Provider == "openai" && model.Model == "gpt-4.1");
                models.SaveCommand.Execute(null);
                Assert.Null(models.Error);
                chat.Composer.Input = "Which model answers?";
                chat.SendCommand.Execute(null);
                return Pump(() => !chat.IsBusy && Answers(chat).Any(), chat);
            });

            Assert.Equal("Answer to: Which model answers?", Answers(asked).Single());
            Assert.Equal("gpt-4.1", (string?)Requests().Single()!["model"]);
        }

        [Fact]
        public void The_product_memory_saved_on_the_memory_page_goes_to_the_model_with_the_next_question()
        {
            OnUiThread(chat =>
            {
                PickStandIn(chat);
                chat.OpenSettingsCommand.Execute(null);
                var memory = chat.SettingsWindow.Memory;
                chat.SettingsWindow.SelectedPage = memory;
                memory.ProductText.Text = "Give lengths in millimetres.";
                memory.SaveCommand.Execute(null);
                Assert.Null(memory.ProductText.Error);
                chat.Composer.Input = "How long is the corridor?";
                chat.SendCommand.Execute(null);
                return Pump(() => !chat.IsBusy && Answers(chat).Any(), chat);
            });

            Assert.Contains("Give lengths in millimetres.", Requests().Single()!["messages"]!.ToJsonString());
        }

        [Fact]
        public void The_tools_page_lists_the_product_tools_and_filters_them_by_the_search()
        {
            _tools = new OneTool();
            OnUiThread(chat =>
            {
                chat.OpenSettingsCommand.Execute(null);
                var tools = chat.SettingsWindow.Tools;
                chat.SettingsWindow.SelectedPage = tools;
                // The tools page loads the product's tools asynchronously, so the pump waits until
                // loading ends and a source is listed.
                Pump(() => !tools.IsLoading && tools.Sources.Any(), chat);
                Assert.Contains(tools.Sources.SelectMany(source => source.Tools), tool => tool.Name == "count_rooms");
                // A search matching no tool sets IsNothingFound; "rooms" matches the one tool
                // again and clears it.
                tools.Search = "no such tool";
                Assert.True(tools.IsNothingFound);
                tools.Search = "rooms";
                Assert.False(tools.IsNothingFound);
                return chat;
            });
        }

        [Fact]
        public void The_palette_a_product_starts_opens_over_the_users_folders_with_its_log_in_the_folder_given()
        {
            // As the products' chats (AiChat, AsuChat) start it in the CAD program: the folders of the user who
            // runs it, the log in the product's settings folder (a full path of this system).
            bool visible = UiThread.Run(() =>
            {
                // Built through ChatPalette's public constructor with _folder as the log folder,
                // and disposed when the UI step ends, after visibility is read.
                using var chat = new ChatPalette(new Product(_tools), _folder);
                chat.Show();
                // The palette window is reached by reflection through the private fields _windows
                // and _palette, so renaming either field breaks this test.
                var windows = (ChatWindows)typeof(ChatPalette).GetField("_windows", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(chat)!;
                var palette = (PaletteHost)typeof(ChatWindows).GetField("_palette", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(windows)!;
                return palette.Window.IsVisible;
            });

            Assert.True(visible);
            // A folder that is not a full path is rejected at construction.
            Assert.Throws<ArgumentException>(() => new ChatPalette(new Product(_tools), "relative/folder"));
        }

        public void Dispose()
        {
            // The server is killed only if it still runs, and the wait is capped at 5000 ms so
            // Dispose cannot hang on it.
            if (!_modelServer.HasExited)
            {
                _modelServer.Kill();
                _modelServer.WaitForExit(5000);
            }
            try
            {
                // DirectoryNotFoundException derives from IOException, so a test that never
                // created the folder passes through here as well.
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }

        // The model of the provider pointed at the stand-in, picked in the palette's model picker.
        private static void PickStandIn(ChatViewModel chat)
        {
            // Single throws if the shipped settings lack the openai provider or its gpt-4.1 model,
            // failing the test at once.
            chat.Picker.Open();
            chat.Picker.ViewProviderCommand.Execute(chat.Picker.Providers.Single(provider => provider.Id == "openai"));
            chat.Picker.SelectModelCommand.Execute(chat.Picker.Models.Single(model => model.Name == "gpt-4.1"));
        }

        /// <summary>
        /// The server's /requests answer, a JSON array of the request bodies it received, read with
        /// a blocking wait from the test thread.
        /// </summary>
        private JsonArray Requests() => JsonNode.Parse(_client.GetStringAsync(_modelUrl + "/requests").Result)!.AsArray();

        /// <summary>
        /// Only AnswerTextViewModel items count, so notices never appear here; a chat with no feed
        /// yet gives an empty array.
        /// </summary>
        private static string[] Answers(ChatViewModel chat) =>
            chat.Feed?.Items.OfType<AnswerTextViewModel>().Select(answer => answer.Text).ToArray() ?? new string[0];

        // Opens the palette on the host's UI thread and runs the step there.
        private ChatViewModel OnUiThread(Func<ChatViewModel, ChatViewModel> step) => OnUiThread((chat, _) => step(chat));

        /// <summary>
        /// The palette must be visible and the chat must hold a conversation before the step gets
        /// it; the windows are disposed on the UI thread when the step returns.
        /// </summary>
        private ChatViewModel OnUiThread(Func<ChatViewModel, PaletteWindow, ChatViewModel> step) => UiThread.Run(() =>
        {
            using var windows = new ChatWindows(new Product(_tools), Folders(), new FileChatLog(Path.Combine(_folder, "chat.log"), new SystemClock()), new SystemClock());
            windows.ShowPalette();
            var palette = (PaletteHost)typeof(ChatWindows).GetField("_palette", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(windows)!;
            Assert.True(palette.Window.IsVisible);
            var chat = ((PaletteViewModel)palette.Window.DataContext!).Chat!;
            return step(Pump(() => chat.HasConversation, chat), palette.Window);
        });

        // The shipped settings as installed beside the library, with the OpenAI provider pointed at the model server
        // stand-in (and so needing no key).
        private ChatFolders Folders()
        {
            string shipped = Path.Combine(Path.GetDirectoryName(typeof(ChatFolders).Assembly.Location)!, "Prisarix.AgentChat.json");
            var settings = JsonNode.Parse(File.ReadAllText(shipped))!.AsObject();
            // Single throws unless the shipped file has exactly one provider with id openai.
            var openAi = settings["providers"]!.AsArray().Single(provider => (string?)provider!["id"] == "openai")!.AsObject();
            // Requests go to the model server under /v1, and removing keyRequired lets the
            // provider run with no key stored.
            openAi["baseAddress"] = _modelUrl + "/v1";
            openAi.Remove("keyRequired");
            Directory.CreateDirectory(_folder);
            string file = Path.Combine(_folder, "Prisarix.AgentChat.json");
            File.WriteAllText(file, settings.ToJsonString());
            return new ChatFolders(file, Path.Combine(_folder, "user"), Path.Combine(_folder, "keys"), Path.Combine(_folder, "data"),
                Path.Combine(_folder, "AgentChat.log"), Path.Combine(_folder, "images"));
        }

        // Runs the host's message loop (Avalonia's, over the window system's input) a moment at a time, until the chat
        // gets there.
        private static ChatViewModel Pump(Func<bool> done, ChatViewModel chat)
        {
            // Each wait is capped at 60 seconds from its start; done is checked before every turn,
            // so a state already reached returns at once.
            var stop = DateTime.UtcNow.AddSeconds(60);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < stop, "the chat did not get there within a minute");
                try
                {
                    using var moment = new CancellationTokenSource();
                    // The one-shot timer cancels the token after 20 ms, which ends this MainLoop
                    // call and lets the loop check done again.
                    DispatcherTimer.RunOnce(moment.Cancel, TimeSpan.FromMilliseconds(20));
                    Dispatcher.UIThread.MainLoop(moment.Token);
                }
                catch (InvalidOperationException)
                {
                    // Avalonia holds the dispatcher's processing for a moment at times; the jobs run on a later turn.
                }
            }
            return chat;
        }

        // The CAD program's UI thread: Avalonia is started on it once, as the host does before any add-in loads (the
        // palette API stand-in starts it), and every window of the chat lives on it.
        private static class UiThread
        {
            /// <summary>
            /// Work queued by Run; the single consumer thread runs items one at a time in order, so
            /// every test's UI step is serialized on it.
            /// </summary>
            private static readonly System.Collections.Concurrent.BlockingCollection<Action> Work = new System.Collections.Concurrent.BlockingCollection<Action>();

            /// <summary>
            /// Runs on first use of UiThread, so the thread starts with the first Run call.
            /// </summary>
            static UiThread()
            {
                // A background thread, so it never keeps the test process alive after the tests
                // end.
                var thread = new Thread(() =>
                {
                    // Running the host Application class's static constructor on this thread
                    // starts Avalonia here, before any work item runs.
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(HostMgdAvalonia.ApplicationServices.Application).TypeHandle);
                    foreach (var action in Work.GetConsumingEnumerable())
                    {
                        action();
                    }
                }) { IsBackground = true };
                thread.Start();
            }

            public static T Run<T>(Func<T> work)
            {
                T result = default!;
                Exception? failure = null;
                using var done = new ManualResetEventSlim();
                // done.Set follows the try/catch, so the caller is always released whether the
                // work returned or threw.
                Work.Add(() =>
                {
                    try
                    {
                        result = work();
                    }
                    catch (Exception exception)
                    {
                        failure = exception;
                    }
                    done.Set();
                });
                done.Wait();
                if (failure != null)
                {
                    // The failure is rethrown on the caller's thread as the inner exception, so an
                    // assertion failing inside a step still fails the test.
                    throw new Exception("The chat failed on the UI thread", failure);
                }
                return result;
            }
        }

        // A product with one project and the given tools.
        private sealed class Product : IChatProduct
        {
            public Product(IProductTools tools) => Tools = tools;

            public string Id => "tests";

            public string Title => "Chat";

            public ChatProject Project { get; } = new ChatProject("project-1", "Project 1");

            public IProductTools Tools { get; }

            /// <summary>
            /// Handlers are dropped, so the product never reports a project change.
            /// </summary>
            public event EventHandler? ProjectChanged
            {
                add { }
                remove { }
            }
        }

        private sealed class NoTools : IProductTools
        {
            public Task<ProductToolset> DescribeAsync(CancellationToken cancellationToken) =>
                Task.FromResult(new ProductToolset("", ImmutableArray<ToolDescription>.Empty));

            /// <summary>
            /// The throw escapes synchronously, not as a faulted task, because the method is not
            /// async.
            /// </summary>
            public Task<ToolResult> CallAsync(ToolCall call, CancellationToken cancellationToken) =>
                throw new InvalidOperationException("no tools");
        }

        // One tool that counts the rooms of the project.
        private sealed class OneTool : IProductTools
        {
            /// <summary>
            /// One tool, count_rooms, with an empty object schema and no annotations; only the
            /// listing is used, and a call throws.
            /// </summary>
            public Task<ProductToolset> DescribeAsync(CancellationToken cancellationToken) =>
                Task.FromResult(new ProductToolset("", ImmutableArray.Create(new ToolDescription("count_rooms", "Count rooms",
                    "Counts the rooms of a floor.", "{\"type\":\"object\",\"properties\":{}}", ToolAnnotations.None))));

            public Task<ToolResult> CallAsync(ToolCall call, CancellationToken cancellationToken) =>
                throw new InvalidOperationException("not asked here");
        }
    }
}
