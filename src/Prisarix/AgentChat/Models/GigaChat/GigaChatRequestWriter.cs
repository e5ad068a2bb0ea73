/*
 * Turns a model request into the JSON body of a streaming GigaChat chat call. A private planner
 * visits the conversation messages and flattens them into provider messages, each carrying at most
 * one image. Callers first call ImagesOf to learn which images need file ids, then pass the ids to
 * Write in that same order. Both methods run a fresh planner over the same messages, so image
 * order matches for an unchanged request. An assistant turn that calls tools is held back until
 * its results arrive and is then paired call by call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Models.GigaChat;

/// <summary>
/// Writes the request of the message exchange request into the JSON format
/// of a GigaChat interaction.
/// </summary>
internal sealed class GigaChatRequestWriter
{
  private readonly GigaChatModelOptions _options;

  /// <summary>
  /// Creates the writer of the request.
  /// </summary>
  /// <param name="options">The model options.</param>
  public GigaChatRequestWriter( GigaChatModelOptions options )
  {
    Guard.ThrowIf.Argument.IsNull( options );

    _options = options;
  }

  /// <summary>
  /// The images attached to the request, in the order the request
  /// messages reference them.
  /// </summary>
  /// <param name="request">The request.</param>
  public ImmutableArray<ChatImage> ImagesOf( ModelRequest request )
  {
    Guard.ThrowIf.Argument.IsNull( request );

    // The planner keeps state while it visits, so each call builds a new one rather than reusing
    // it.
    var messages = new MessagePlanner().Plan( request.Messages );

    return messages.Select( message => message.Image ).OfType<ChatImage>().ToImmutableArray();
  }

  /// <summary>
  /// Writes the request.
  /// </summary>
  /// <param name="request">The request.</param>
  /// <param name="fileIds">
  /// The file identifiers of the images, in the order of <see cref="ImagesOf" />.
  /// </param>
  public string Write( ModelRequest request, ImmutableArray<string> fileIds )
  {
    Guard.ThrowIf.Argument.IsNull( request );
    Guard.ThrowIf.Argument.IsStructNotInitialized( !fileIds.IsDefault, nameof( fileIds ) );

    var messages = new MessagePlanner().Plan( request.Messages );

    var images = messages.Count( message => message.Image is not null );
    // The ids must match the image messages one to one: for example, three image messages and two
    // ids throw here instead of writing a request with a missing attachment.
    if( fileIds.Length != images )
    {
      throw new ArgumentException( $"The request has {images} images, but {fileIds.Length} file ids were given.", nameof( fileIds ) );
    }

    return JsonText.Write( writer =>
    {
      writer.WriteStartObject();
      writer.WriteString( "model", _options.RequestModel );
      writer.WriteBoolean( "stream", true );
      writer.WriteNumber( "max_tokens", _options.MaxOutputTokens );

      if( _options.Effort is not null )
      {
        writer.WriteString( "reasoning_effort", _options.Effort );
      }

      WriteFunctions( writer, request );

      writer.WriteStartArray( "messages" );

      writer.WriteStartObject();
      writer.WriteString( "role", "system" );
      writer.WriteString( "content", request.System );
      writer.WriteEndObject();

      // The index advances only on messages that carry an image, so the nth image message gets
      // fileIds[n], the same order ImagesOf returned.
      var next = 0;
      foreach( var message in messages )
      {
        message.WriteTo( writer, message.Image is null ? null : fileIds[next++] );
      }

      writer.WriteEndArray();
      writer.WriteEndObject();
    } );
  }

  /// <summary>
  /// Functions and the automatic function_call mode are written only when the request has tools.
  /// Each InputSchema is written raw, so it must already be valid JSON.
  /// </summary>
  private static void WriteFunctions( Utf8JsonWriter writer, ModelRequest request )
  {
    if( request.Tools.IsEmpty )
    {
      return;
    }

    writer.WriteStartArray( "functions" );

    foreach( var tool in request.Tools )
    {
      writer.WriteStartObject();
      writer.WriteString( "name", tool.Name );
      writer.WriteString( "description", tool.Description );
      writer.WritePropertyName( "parameters" );
      writer.WriteRawValue( tool.InputSchema );
      writer.WriteEndObject();
    }

    writer.WriteEndArray();
    writer.WriteString( "function_call", "auto" );
  }

  /// <summary>
  /// One provider message with its role, content and optional name, image, function call and state
  /// id.
  /// </summary>
  private sealed class Message
  {
    private readonly string _role;
    private readonly string _content;
    private readonly string? _name;
    private readonly ToolUse? _call;
    private readonly string? _stateId;

    private Message( string role, string content, string? name = null, ChatImage? image = null, ToolUse? call = null, string? stateId = null )
    {
      _role = role;
      _content = content;
      _name = name;
      Image = image;
      _call = call;
      _stateId = stateId;
    }

    public ChatImage? Image { get; }

    public static Message User( string text, ChatImage? image )
    {
      Guard.ThrowIf.Argument.IsNull( text );

      return new Message( "user", text, image: image );
    }

    public static Message Assistant( string text )
    {
      Guard.ThrowIf.Argument.IsNull( text );

      return new Message( "assistant", text );
    }

    public static Message Call( string text, ToolUse call, string? stateId )
    {
      Guard.ThrowIf.Argument.IsNull( text );
      Guard.ThrowIf.Argument.IsNull( call );

      return new Message( "assistant", text, call: call, stateId: stateId );
    }

    public static Message Result( ToolResultEntry result )
    {
      Guard.ThrowIf.Argument.IsNull( result );

      // Function content must be a JSON object: an object passes as is, while any other text is
      // wrapped, so "done" becomes {"result":"done"}.
      var path = JsonText.IsObject( result.ModelContent )
                   ? result.ModelContent
                   : JsonText.Write( writer =>
                   {
                     writer.WriteStartObject();
                     writer.WriteString( "result", result.ModelContent );
                     writer.WriteEndObject();
                   } );

      return new Message( "function", path, name: result.ToolName );
    }

    public void WriteTo( Utf8JsonWriter writer, string? fileId )
    {
      Guard.ThrowIf.Argument.IsNull( writer );

      writer.WriteStartObject();
      writer.WriteString( "role", _role );
      writer.WriteString( "content", _content );

      if( _name is not null )
      {
        writer.WriteString( "name", _name );
      }

      if( fileId is not null )
      {
        writer.WriteStartArray( "attachments" );
        writer.WriteStringValue( fileId );
        writer.WriteEndArray();
      }

      if( _call is not null )
      {
        writer.WriteStartObject( "function_call" );
        writer.WriteString( "name", _call.Name );
        writer.WritePropertyName( "arguments" );

        // Arguments are written raw only when the input is a JSON object; anything else becomes an
        // empty object.
        writer.WriteRawValue( JsonText.IsObject( _call.Input ) ? _call.Input : "{}" );
        writer.WriteEndObject();
      }

      if( _stateId is not null )
      {
        writer.WriteString( "functions_state_id", _stateId );
      }

      writer.WriteEndObject();
    }
  }

  /// <summary>
  /// Shared state spans visits: _texts and _images collect the parts of the current user message,
  /// and _pendingTurn holds an assistant turn with tool uses until its results message comes.
  /// </summary>
  private sealed class MessagePlanner : IChatMessageVisitor, IUserContentVisitor
  {
    private readonly ImmutableArray<Message>.Builder _messages = ImmutableArray.CreateBuilder<Message>();
    private readonly List<string> _texts = new();
    private readonly List<ChatImage> _images = new();
    private AssistantTurn? _pendingTurn;

    public ImmutableArray<Message> Plan( ImmutableArray<ChatMessage> messages )
    {
      foreach( var message in messages )
      {
        message.Accept( this );
      }

      FlushPendingTurn();

      return _messages.ToImmutable();
    }

    public void Visit( UserMessage message )
    {
      Guard.ThrowIf.Argument.IsNull( message );

      FlushPendingTurn();

      // The part lists are reused across user messages, so they are cleared before each one.
      _texts.Clear();
      _images.Clear();

      foreach( var part in message.Parts )
      {
        part.Accept( this );
      }

      // Texts join with blank lines, and the first image rides on the text message. Each further
      // image gets its own empty user message, so text plus three images yields three messages.
      _messages.Add( Message.User( string.Join( "\n\n", _texts ), _images.FirstOrDefault() ) );
      foreach( var image in _images.Skip( 1 ) )
      {
        _messages.Add( Message.User( "", image ) );
      }
    }

    public void Visit( TextContent content )
    {
      Guard.ThrowIf.Argument.IsNull( content );

      _texts.Add( content.Text );
    }

    public void Visit( ImageContent content )
    {
      Guard.ThrowIf.Argument.IsNull( content );

      _images.Add( content.Image );
    }

    public void Visit( AssistantMessage message )
    {
      Guard.ThrowIf.Argument.IsNull( message );

      FlushPendingTurn();

      // A turn without tool uses needs no results and is written at once.
      if( message.Turn.ToolUses.IsEmpty )
      {
        _messages.Add( Message.Assistant( message.Turn.Text ) );
        return;
      }

      _pendingTurn = message.Turn;
    }

    public void Visit( ToolResultsMessage message )
    {
      Guard.ThrowIf.Argument.IsNull( message );

      var turn = _pendingTurn;
      // A results message with no pending turn before it is dropped.
      if( turn is null )
      {
        return;
      }

      _pendingTurn = null;

      var pairs = new List<(ToolUse Call, ToolResultEntry Result)>();

      // Pairs follow the order of the turn's tool uses, each taking the first result with the same
      // id. Calls without a result are left out.
      foreach( var call in turn.ToolUses )
      {
        var result = message.Results.FirstOrDefault( entry => string.Equals( entry.ToolUseId, call.Id, StringComparison.Ordinal ) );
        if( result is not null )
        {
          pairs.Add( (call, result) );
        }
      }

      // When no result matches any call, only the turn's text is kept, as a plain assistant
      // message.
      if( pairs.Count == 0 )
      {
        _messages.Add( Message.Assistant( turn.Text ) );
        return;
      }

      // The state id is read only from provider data tagged "gigachat", and it goes on the first
      // call together with the turn text; later calls carry empty text and no state id.
      var stateId = turn.ProviderData?.Api == "gigachat" ? turn.ProviderData.Content : null;

      for( var index = 0; index < pairs.Count; index++ )
      {
        _messages.Add( index == 0 ? Message.Call( turn.Text, pairs[index].Call, stateId ) : Message.Call( "", pairs[index].Call, null ) );
        _messages.Add( Message.Result( pairs[index].Result ) );
      }

      // Images returned by the tools follow all call and result pairs, each as its own empty user
      // message.
      foreach( var image in pairs.SelectMany( pair => pair.Result.Images ) )
      {
        _messages.Add( Message.User( "", image ) );
      }
    }

    /// <summary>
    /// A turn whose results never came is written as plain assistant text. It runs before each new
    /// user or assistant message and once at the end of Plan, so no turn is lost.
    /// </summary>
    private void FlushPendingTurn()
    {
      var turn = _pendingTurn;
      if( turn is not null )
      {
        _messages.Add( Message.Assistant( turn.Text ) );
        _pendingTurn = null;
      }
    }
  }
}
