/*
 * Builds a toolbar or menu item by splitting the localized attribute name into Name, Caption and
 * Parent, with separate rules for MainMenu paths, ToolBar paths and other paths.
 */
namespace Prisarix.Studio.Reflection
{
	/// <summary>
	/// Toolbar or menuitem
	/// </summary>
	public class BarItem : ControlItem
	{
		/// <summary>
		/// Инициализирует объект
		/// </summary>
		/// <param name="ba">
		/// <see cref="Studio.Attributes.BarAttribute"/>
		/// </param>
		public BarItem(Attributes.BarAttribute ba)
		{
			string name = Platform.Localization.LocalizationManager.Localize(ba.Name);
			// For MainMenu\&File\Open, Name is MainMenu\File\Open, Caption is Open and Parent is
			// MainMenu\&File; Caption and Parent keep the ampersand.
			if (name.StartsWith("MainMenu"))
			{
				if (name != "MainMenu")
				{
					Name = name.Replace("&", string.Empty);
					Caption = name.Substring(name.LastIndexOf(@"\") + 1);
					Parent = name.Substring(0, name.LastIndexOf(@"\"));
				}
				else Name = "MainMenu";

			}

			else if (name.StartsWith("ToolBar"))
			{
				Name = name;
				if (name != "ToolBar")
				{
					// The first backslash is used, so ToolBar\Standard\X gives Caption Standard\X.
					Caption = name.Substring(name.IndexOf(@"\") + 1);
					Parent = "ToolBar";
				}

			}


			else
			{
				Name = name;
				int n = name.LastIndexOf(@"\");
				// A name with no backslash, or only a leading one, gets no Parent.
				if (n > 0)
					Parent = name.Substring(0, n);

			}
			// An explicit caption replaces the caption derived from the path.
			if (ba.Caption != null)
				Caption = Platform.Localization.LocalizationManager.Localize(ba.Caption);

			Init(ba);
		}
	}
}
