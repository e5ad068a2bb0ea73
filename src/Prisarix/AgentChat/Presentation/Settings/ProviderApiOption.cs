using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// The way of handling a provider's wire protocol on the settings page,
/// to show its specific fields and to keep them apart by protocol.
/// </summary>
internal abstract class ProviderApiOption
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ProviderApiOption"/> class.
	/// </summary>
	/// <param name="api">The protocol which the option describes.</param>
	private ProviderApiOption(ProviderApi api)
	{
		// The protocol is looked up once per option, and Api is read from it, so both always
		// agree.
		Protocol = ProviderProtocol.For(api);
	}

	/// <summary>Gets the options of all supported protocols, in the order they are shown.</summary>
	public static ImmutableArray<ProviderApiOption> All { get; } =
	[
		new AnthropicOption(),
		new OpenAiOption(),
		new GigaChatOption()
	];

	/// <summary>Gets the option of the specified protocol.</summary>
	/// <param name="api">The protocol.</param>
	/// <returns>The option of the protocol.</returns>
	public static ProviderApiOption For(ProviderApi api)
		=> All.FirstOrDefault(option => option.Api == api)
			?? throw new InvalidEnumArgumentException(nameof(api), (int)api, typeof(ProviderApi));

	/// <summary>Gets the name of the protocol which the combo box shows.</summary>
	public abstract string Title { get; }

	/// <summary>Gets the hint about the format of a provider's address in the protocol.</summary>
	public abstract string AddressHint { get; }

	/// <summary>Gets a value indicating whether a provider in the protocol has the Claude-specific options.</summary>
	public abstract bool HasClaudeOptions { get; }

	/// <summary>Gets the protocol which the option describes.</summary>
	public ProviderApi Api
		=> Protocol.Api;

	/// <summary>Gets the way of handling the wire protocol of the provider.</summary>
	public ProviderProtocol Protocol { get; }

	/// <summary>The way of handling the Anthropic Messages API on the page.</summary>
	private sealed class AnthropicOption : ProviderApiOption
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AnthropicOption"/> class.
		/// </summary>
		public AnthropicOption() : base(ProviderApi.Anthropic)
		{
		}

		/// <summary>Gets the name of the protocol which the combo box shows.</summary>
		public override string Title
			=> Strings.ApiAnthropic;

		/// <summary>Gets the hint about the format of a provider's address in the protocol.</summary>
		public override string AddressHint
			=> Strings.AddressHintAnthropic;

		/// <summary>Gets a value indicating whether a provider in the protocol has the Claude-specific options.</summary>
		public override bool HasClaudeOptions
			=> true;
	}

	/// <summary>The way of handling the OpenAI Chat Completions API on the page.</summary>
	private sealed class OpenAiOption : ProviderApiOption
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OpenAiOption"/> class.
		/// </summary>
		public OpenAiOption() : base(ProviderApi.OpenAiChatCompletions)
		{
		}

		/// <summary>Gets the name of the protocol which the combo box shows.</summary>
		public override string Title
			=> Strings.ApiOpenAi;

		/// <summary>Gets the hint about the format of a provider's address in the protocol.</summary>
		public override string AddressHint
			=> Strings.AddressHintOpenAi;

		/// <summary>Gets a value indicating whether a provider in the protocol has the Claude-specific options.</summary>
		public override bool HasClaudeOptions
			=> false;
	}

	/// <summary>The way of handling the GigaChat API on the page.</summary>
	private sealed class GigaChatOption : ProviderApiOption
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GigaChatOption"/> class.
		/// </summary>
		public GigaChatOption() : base(ProviderApi.GigaChat)
		{
		}

		/// <summary>Gets the name of the protocol which the combo box shows.</summary>
		public override string Title
			=> Strings.ApiGigaChat;

		/// <summary>Gets the hint about the format of a provider's address in the protocol.</summary>
		public override string AddressHint
			=> Strings.AddressHintGigaChat;

		/// <summary>Gets a value indicating whether a provider in the protocol has the Claude-specific options.</summary>
		public override bool HasClaudeOptions
			=> false;
	}
}
