using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.Core.ProjectModel.Marking
{
	/// <summary>
	/// Маркировка устройства
	/// </summary>
	public sealed class DeviceMarking
	{
		// Поля //

		private readonly MarkingMasks _masks;

		// Конструкторы //

		/// <summary>
		/// Инициализирует параметры
		/// </summary>
		/// <param name="text">
		/// <inheritdoc cref="Text" path="/summary"/>
		/// </param>
		/// <param name="masks">
		/// Маски полей
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="text"/> или <paramref name="masks"/> — <see langword="null"/>
		/// </exception>
		public DeviceMarking(string text, MarkingMasks masks)
		{
			// Both guards run before any state is set, so a failed call leaves no half-built
			// object.
			Guard.ThrowIf.Argument.IsNull(text, nameof(text));
			Guard.ThrowIf.Argument.IsNull(masks, nameof(masks));

			// Text is formatted once by the caller. The masks are kept so that port labels use the
			// same masks that produced Text.
			Text = text;
			_masks = masks;
		}

		// Свойства //

		/// <summary>
		/// Маркировка устройства в целом
		/// </summary>
		public string Text { get; }

		// Методы //

		/// <summary>
		/// Маркировка порта
		/// </summary>
		/// <param name="label">
		/// <inheritdoc cref="MarkingMasks.SignalMarking(string, string, string)" path="/param[@name='port']"/>
		/// </param>
		public string OfPort(string label)
		{
			Guard.ThrowIf.Argument.IsNull(label, nameof(label));

			// An empty address is skipped by Format together with the separator in front of it, so
			// the default mask gives "device:port" with no trailing dot.
			return _masks.SignalMarking(Text, label, string.Empty);
		}

		/// <summary>
		/// Маркировка выходящего на адрес <paramref name="address"/> порта
		/// под ключом <paramref name="label"/>
		/// </summary>
		/// <param name="label">
		/// <inheritdoc cref="MarkingMasks.SignalMarking(string, string, string)" path="/param[@name='port']"/>
		/// </param>
		/// <param name="address">
		/// <inheritdoc cref="MarkingMasks.SignalMarking(string, string, string)" path="/param[@name='address']"/>
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="label"/> или <paramref name="address"/> — <see langword="null"/>
		/// </exception>
		public string OnPort(string label, string address)
		{
			Guard.ThrowIf.Argument.IsNull(label, nameof(label));
			Guard.ThrowIf.Argument.IsNull(address, nameof(address));

			// Text goes in unchanged as the device field of the signal mask, the same mask OfPort
			// uses.
			return _masks.SignalMarking(Text, label, address);
		}
	}
}
