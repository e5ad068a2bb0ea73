using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Models;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Settings;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;
using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Sessions;

/// <summary>
/// The chat with the language models for one product, together with all the machinery that belongs to it: the model
/// clients, the conversation store, the attachments, the tools and the compaction.
/// </summary>
internal sealed class ChatSession : Disposable
{
    /// <summary>
    /// Never replaced after construction: the event handler is removed from this same instance in
    /// FreeManagedResources.
    /// </summary>
    private readonly IChatProduct _product;
    private readonly ChatHost _host;
    private ChatSettings _settings;
    private IModelClientFactory _clients;
    private ConversationStore _store;
    private ImagePreparation _images;
    private AttachmentLoader _attachments;
    /// <summary>
    /// Stays across ChangeSettings, so the tool list fetched on the first question outlives a
    /// settings change.
    /// </summary>
    private ProductToolset? _toolset;
    private Compactor? _compactor;
    /// <summary>
    /// Non-null exactly while AskAsync runs; IsAnswering and the cancellation on a project change
    /// both read it.
    /// </summary>
    private CancellationTokenSource? _answerStop;
    /// <summary>
    /// Kept so that a project switch during an answer reuses this instance instead of opening the
    /// same file a second time.
    /// </summary>
    private Conversation? _answerConversation;
    private Conversation? _compactionConversation;

    /// <summary>
    /// Creates the session for the selected entries and opens the conversation of the current project.
    /// </summary>
    public ChatSession(IChatProduct product, ChatSettings settings, IModelClientFactory clients, ChatHost host)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
        Guard.ThrowIf.Argument.IsNull(clients, nameof(clients));
        Guard.ThrowIf.Argument.IsNull(host, nameof(host));

        _product = product;
        _settings = settings;
        _clients = clients;
        _host = host;
        // The store is built before TryOpen below, which needs it to open or move aside the
        // project's file.
        _store = new ConversationStore(host.DataFolder, host.Clock, settings.Texts);
        _images = new ImagePreparation(host.ImageCodec, settings.Attachments);
        _attachments = CreateAttachments(settings);
        Conversation = TryOpen(product.Project);
        // Subscribed last, so the handler never runs against a half-built session.
        _product.ProjectChanged += OnProjectChanged;
    }

    /// <summary>
    /// Publisher: the conversation the user sees was replaced, for example when the project changed or the
    /// conversation was cleared.
    /// </summary>
    public event EventHandler? ConversationChanged;

    /// <summary>
    /// The conversation of the current project; <see langword="null"/> when there is no project.
    /// </summary>
    public Conversation? Conversation { get; private set; }

    /// <summary>
    /// True while an answer is running, so a second one is not started.
    /// </summary>
    public bool IsAnswering => _answerStop != null;

    /// <summary>
    /// The extensions of the files that can be attached.
    /// </summary>
    public ImmutableArray<string> AttachmentExtensions => _attachments.Extensions;

    /// <summary>
    /// Reads the chosen file into an attachment.
    /// </summary>
    public async Task<Attachment> ReadAttachmentAsync(string path, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(path, nameof(path));

        // Either the caller's token or the host shutting down stops the read; the linked source is
        // disposed when the method returns.
        using var cancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _host.Shutdown);
        return await _attachments.LoadAsync(path, cancellation.Token).ConfigureAwait(false);
    }

    /// <summary>
    /// Prepares the image the user pasted, in the same way as an image chosen from a file.
    /// </summary>
    public async Task<Attachment> PrepareImageAsync(string name, ImmutableArray<byte> source, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        // A default ImmutableArray has no backing array and throws on most uses, so it is rejected
        // here rather than deep in the image code.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!source.IsDefault, nameof(source));

        using var cancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _host.Shutdown);
        return await _attachments.PrepareAsync(name, source, cancellation.Token).ConfigureAwait(false);
    }

    /// <summary>
    /// How full the window of the selected model is right now, estimated with the texts and the tools the next
    /// answer will be sent with; <see langword="null"/> without a conversation or a configured model.
    /// </summary>
    public ContextFill? MeasureContext()
    {
        var conversation = Conversation;
        if (conversation == null)
        {
            return null;
        }

        var model = _settings.FindModel(_settings.SelectedModel);
        if (model == null)
        {
            return null;
        }

        var instructions = ChatInstructions.Compose(_settings.Texts.Instructions, _toolset?.Instructions ?? "");
        var tools = _toolset?.Tools ?? ImmutableArray<ToolDescription>.Empty;
        // An empty attachment list is passed because the estimate is for the next answer before
        // any new question exists; the duplicate-name check matches what AddImageTool does.
        if (WantsImageTool(conversation, ImmutableArray<Attachment>.Empty) && !tools.Any(IsImageToolName))
        {
            tools = tools.Add(CreateImageTool(conversation).Description);
        }

        // The instructions and tool descriptions count against the window on every request, so
        // they are measured apart from the conversation.
        var fixedLength = ContextMeter.FixedLength(instructions, tools);
        return new ContextFill(
            ContextMeter.EstimateFill(conversation, fixedLength, _settings.Compaction.CharactersPerToken),
            model.ContextWindow);
    }

    /// <summary>
    /// Adds the question with its attachments to the conversation and runs the answer with the model.
    /// <paramref name="observer"/> shows the steps and the generated text; <paramref name="questions"/> answers the
    /// questions the model has put.
    /// </summary>
    public async Task AskAsync(Question question, IAnswerObserver observer, IAnswerQuestions questions, CancellationToken stop)
    {
        Guard.ThrowIf.Argument.IsNull(question, nameof(question));
        Guard.ThrowIf.Argument.IsNull(observer, nameof(observer));
        Guard.ThrowIf.Argument.IsNull(questions, nameof(questions));

        var conversation = GetConversation();
        // The conversation is fetched first, so a missing conversation is reported ahead of a
        // running answer.
        if (IsAnswering)
        {
            throw new InvalidOperationException("An answer is already running.");
        }

        using var answerStop = CancellationTokenSource.CreateLinkedTokenSource(stop, _host.Shutdown);
        // Set before the await so a second call that arrives while this one runs sees IsAnswering
        // as true.
        _answerStop = answerStop;
        _answerConversation = conversation;
        try
        {
            // ConfigureAwait(true) keeps the continuation on the caller's context, which the
            // finally block and the observer rely on.
            await AnswerAsync(conversation, question, observer, questions, answerStop.Token).ConfigureAwait(true);
        }
        finally
        {
            // Cleared even when the answer throws or is cancelled, otherwise every later question
            // would be refused.
            _answerStop = null;
            _answerConversation = null;
        }
    }

    /// <summary>
    /// Writes a summary of the conversation now. A model that is not configured is reported to the user in the
    /// conversation.
    /// </summary>
    public async Task CompactAsync(CancellationToken cancellationToken)
    {
        var conversation = GetConversation();
        if (_compactionConversation != null)
        {
            throw new InvalidOperationException("A summary is already running.");
        }
        _compactionConversation = conversation;
        try
        {
            Compactor compactor;
            try
            {
                // Built lazily and cached; a model missing from the settings throws here and is
                // turned into a notice in the conversation instead of an exception.
                compactor = _compactor ?? (_compactor = CreateCompactor());
            }
            catch (ModelProviderException exception)
            {
                _host.Log.Write($"The summary failed: {exception}");
                await conversation.AppendAsync(new NoticeEntry(
                    conversation.LastAnswer,
                    NoticeKind.SummaryFailed,
                    "",
                    exception.Message)).ConfigureAwait(true);
                return;
            }
            await compactor.CompactNowAsync(conversation, cancellationToken).ConfigureAwait(true);
        }
        finally
        {
            _compactionConversation = null;
        }
    }

    /// <summary>
    /// Changes the settings and builds the model clients again. May be called only while no answer nor summary is
    /// running.
    /// </summary>
    public void ChangeSettings(ChatSettings settings, IModelClientFactory clients)
    {
        Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
        Guard.ThrowIf.Argument.IsNull(clients, nameof(clients));
        // Replacing the clients and the store under a running loop would mix two sets of settings
        // within one answer.
        if (IsAnswering || _compactionConversation != null)
        {
            throw new InvalidOperationException("The settings cannot be changed while an answer or a summary is running.");
        }

        _settings = settings;
        _clients = clients;
        _store = new ConversationStore(_host.DataFolder, _host.Clock, settings.Texts);
        _images = new ImagePreparation(_host.ImageCodec, settings.Attachments);
        _attachments = CreateAttachments(settings);
        // The compactor holds the old context window and summarizer settings, so it is dropped and
        // rebuilt on next use.
        _compactor?.Dispose();
        _compactor = null;
    }

    /// <summary>
    /// Deletes everything the conversation has recorded, in memory and in its file.
    /// </summary>
    public void Clear()
    {
        var conversation = GetConversation();
        if (IsAnswering || _compactionConversation != null)
        {
            throw new InvalidOperationException("The conversation cannot be cleared while an answer or a summary is running.");
        }
        // The store returns the conversation that replaces the cleared one; SetConversation raises
        // ConversationChanged only if the instance differs.
        SetConversation(_store.Clear(conversation));
    }

    /// <summary>
    /// Stops listening and cancels a running answer.
    /// </summary>
    protected override void FreeManagedResources()
    {
        _product.ProjectChanged -= OnProjectChanged;
        // Cancelling lets a running answer unwind; its own finally in AskAsync disposes the token
        // source.
        _answerStop?.Cancel();
        _compactor?.Dispose();
    }

    private Conversation GetConversation() =>
        Conversation ?? throw new InvalidOperationException("No conversation is open.");

    /// <summary>
    /// Project keys are compared case-insensitively, so keys differing only in case share one
    /// conversation.
    /// </summary>
    private static bool IsSameProject(Conversation conversation, ChatProject project) =>
        string.Equals(conversation.Project.Key, project.Key, StringComparison.OrdinalIgnoreCase);

    private async Task AnswerAsync(Conversation conversation, Question question, IAnswerObserver observer, IAnswerQuestions questions, CancellationToken stop)
    {
        ProductToolset toolset;
        try
        {
            // It is fetched on the first question and kept, so the tool list the model is asked with does not change
            // between the steps.
            toolset = _toolset ?? (_toolset = await _product.Tools.DescribeAsync(_host.Shutdown).ConfigureAwait(true));
        }
        catch (Exception exception) when (exception is not OperationCanceledException || !_host.Shutdown.IsCancellationRequested)
        {
            _host.Log.Write($"Describing the product tools failed: {exception}");
            await conversation.FailQuestionAsync(question, _settings.Texts.ProductError).ConfigureAwait(true);
            return;
        }

        // A toolset with problems is refused before any model is called, and the question is
        // marked as failed with the joined problem texts.
        var problems = toolset.FindProblems();
        if (!problems.IsEmpty)
        {
            await conversation.FailQuestionAsync(question, TextTemplate.Fill(_settings.Texts.ToolsetInvalid,
                "problems", string.Join(" ", problems))).ConfigureAwait(true);
            return;
        }

        var added = AddImageTool(toolset, conversation, question);
        // The toolset now possibly includes the image tool description; tools is the matching
        // caller that routes that tool.
        toolset = added.Item1;
        var tools = added.Item2;
        AnswerLoop loop;
        try
        {
            loop = CreateAnswerLoop(toolset, tools, questions);
        }
        catch (ModelProviderException exception)
        {
            await conversation.FailQuestionAsync(question, exception.Message).ConfigureAwait(true);
            return;
        }
        // Composed after AddImageTool so the instructions match the toolset the model is actually
        // sent.
        var instructions = ChatInstructions.Compose(_settings.Texts.Instructions, toolset.Instructions);
        await loop.RunAsync(conversation, instructions, toolset, question, observer, stop).ConfigureAwait(true);
    }

    /// <summary>
    /// Inserts the chat's own tool next to the product's, when the model sees images and the conversation has one
    /// to open: it is inserted twice, into the list the model is asked with and into the one the tools are called with.
    /// A product that already has a tool with this name keeps it: the chat's tool is then left out for the answer.
    /// </summary>
    private (ProductToolset, IProductTools) AddImageTool(ProductToolset toolset, Conversation conversation, Question question)
    {
        if (!WantsImageTool(conversation, question.Attachments))
        {
            return (toolset, _product.Tools);
        }

        if (toolset.Tools.Any(IsImageToolName))
        {
            _host.Log.Write("The chat tool 'view_attached_image' is hidden: the product has a tool with the same name.");
            return (toolset, _product.Tools);
        }

        var images = CreateImageTool(conversation);
        var withImages = new ProductToolset(toolset.Instructions, toolset.Tools.Add(images.Description));
        return (withImages, new ChatTools(_product.Tools, images));
    }

    private static bool IsImageToolName(ToolDescription tool) =>
        string.Equals(tool.Name, "view_attached_image", StringComparison.Ordinal);

    // The tool points back to images already in the conversation: it has to be on whenever one may be there, whether or
    // not the new question has an attachment of its own.
    private bool WantsImageTool(Conversation conversation, ImmutableArray<Attachment> questionAttachments) =>
        SeesImages() && AttachedImageTool.HasImages(conversation, questionAttachments);

    private bool SeesImages() => _settings.FindModel(_settings.SelectedModel)?.Images ?? false;

    private AttachedImageTool CreateImageTool(Conversation conversation) =>
        new AttachedImageTool(conversation, _images, _settings.Texts.AttachedImages, _host.Log);

    private AttachmentLoader CreateAttachments(ChatSettings settings) => new AttachmentLoader(
        new AttachmentReaders(ImmutableArray.Create<IDocumentReader>(
            new TextAttachmentReader(settings.Attachments.TextExtensions),
            new DocxAttachmentReader(settings.Texts.AttachedImages, settings.Attachments.DocumentImagesMaxBytes,
                settings.Attachments.MaxImagePixels),
            new XlsxAttachmentReader(),
            new PdfAttachmentReader(settings.Texts.AttachedImages, settings.Attachments.DocumentImagesMaxBytes,
                settings.Attachments.MaxImagePixels)),
            ProductAttachmentReaders(),
            _host.Log),
        _images,
        settings.Attachments,
        _host.Log);

    // A product that reads formats of its own offers their readers. One whose readers are not initialized, or cannot
    // be asked for them, is read without them.
    private ImmutableArray<IAttachmentReader> ProductAttachmentReaders()
    {
        if (_product is not IProductAttachmentReaders provides)
        {
            return ImmutableArray<IAttachmentReader>.Empty;
        }
        try
        {
            // The property is read inside try because a product's implementation may throw; any
            // failure leaves the product readers out.
            var readers = provides.AttachmentReaders;
            if (!readers.IsDefault)
            {
                return readers;
            }
            _host.Log.Write("The product attachment readers are not initialized.");
        }
        catch (Exception exception)
        {
            _host.Log.Write($"The product attachment readers are not available: {exception}");
        }
        return ImmutableArray<IAttachmentReader>.Empty;
    }

    private AnswerLoop CreateAnswerLoop(ProductToolset toolset, IProductTools tools, IAnswerQuestions questions)
    {
        var models = _clients.Create(_settings.SelectedModel);
        var compactor = _compactor ?? (_compactor = CreateCompactor());
        // Built per answer from the current settings, so limits and texts come from the settings
        // in force when the question is asked.
        var calling = new CheckedToolCaller(new ToolCaller(tools, _settings.Limits, _settings.Texts, _host), toolset, _settings.Limits, _settings.Texts);
        var truncator = new ResultTruncator(_settings.Limits.ResultTruncationLength, _settings.Texts.ResultTruncated);
        return new AnswerLoop(models, new ToolRunner(calling, questions, truncator, _settings.Texts), compactor,
            _settings.SelectedModel, _settings.Limits, SeesImages(), _settings.Attachments.RequestImagesFor(_settings.FindProvider(_settings.SelectedModel.Provider)));
    }

    private Compactor CreateCompactor()
    {
        var model = _settings.FindModel(_settings.SelectedModel)
            ?? throw ModelProviderException.NotConfigured(_settings.SelectedModel);
        return new Compactor(CreateSummarizer, _settings.Compaction, model.ContextWindow, _host.Log);
    }

    // The model that wrote the last reply of the conversation is asked for its summary. If that model is no longer
    // configured, the selected one is used.
    private Summarizer CreateSummarizer(Conversation conversation)
    {
        var replied = conversation.LastReplyModel;
        // Falls back to the selected model when the conversation has no reply yet or its model was
        // removed from the settings.
        var model = replied != null && _settings.FindModel(replied) != null ? replied : _settings.SelectedModel;
        return new Summarizer(_clients.Create(model), model, _settings.Texts.SummaryInstructions);
    }

    // Raised whenever the product switches to another project. Exceptions are handled here and not left to whoever
    // raised the event.
    private void OnProjectChanged(object? sender, EventArgs e)
    {
        try
        {
            var project = _product.Project;
            var conversation = Conversation;
            // An event for the project already shown is ignored, so a running answer is not
            // cancelled needlessly.
            if (conversation != null && project != null && IsSameProject(conversation, project))
            {
                return;
            }
            // The answer of the old project is stopped before the view switches away from it.
            _answerStop?.Cancel();
            SetConversation(TryOpen(project));
        }
        catch (Exception exception)
        {
            _host.Log.Write($"Switching to the conversation of the new project failed: {exception}");
        }
    }

    private Conversation? TryOpen(ChatProject? project)
    {
        if (project == null)
        {
            return null;
        }
        try
        {
            return OpenOrStartOver(project);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            _host.Log.Write($"The conversation of project '{project.Key}' cannot be opened: {exception}");
            return null;
        }
    }

    // A conversation file that cannot be read is moved aside, and the conversation of the project starts over.
    private Conversation OpenOrStartOver(ChatProject project)
    {
        try
        {
            return Open(project);
        }
        catch (InvalidDataException exception)
        {
            // The unreadable file is moved before Open so the fresh conversation does not read it
            // again.
            var backup = _store.MoveAside(_product.Id, project);
            _host.Log.Write($"The conversation of project '{project.Key}' cannot be read and was moved to '{backup}': {exception}");
            return _store.Open(_product.Id, project);
        }
    }

    // A conversation of the project that is shown, being answered or being summarized is reused instead of being
    // opened from its file again.
    private Conversation Open(ChatProject project) => new Conversation[] { Conversation!, _answerConversation!, _compactionConversation! }
        .FirstOrDefault(conversation => conversation != null && IsSameProject(conversation, project))
        ?? _store.Open(_product.Id, project);

    private void SetConversation(Conversation? conversation)
    {
        // Reference comparison avoids raising ConversationChanged when Open reused the instance
        // already shown.
        if (ReferenceEquals(conversation, Conversation))
        {
            return;
        }
        Conversation = conversation;
        ConversationChanged?.Invoke(this, EventArgs.Empty);
    }
}
