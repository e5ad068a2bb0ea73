namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// What a menu or toolbar command shows: its image, its text or both.
	/// </summary>
	public enum ItemDisplayStyle
	{
		/// <summary>
		/// Left to the host; the toolbar converters show image and text.
		/// </summary>
		Default,

		/// <summary>
		/// Neither image nor text.
		/// </summary>
		None,

		/// <summary>
		/// Text only.
		/// </summary>
		Text,

		/// <summary>
		/// Image only.
		/// </summary>
		Image,

		/// <summary>
		/// Image and text.
		/// </summary>
		ImageAndText,

		/// <summary>
		/// Same as <see cref="ImageAndText"/>.
		/// </summary>
		TextAndImage = ImageAndText,
	}
}
