/*
 * Lists the characters that both factories replace with spaces in generated connector and family
 * names.
 */
using System.Collections.Generic;

namespace Prisarix.EBimTools
{
	public static class EBimConstants
	{
		public static readonly List<string> ForbiddenChars = new(){ "/", "\\", "\"", "\n", "\r", "{", "}", "[", "]", ";", ":", "~", "<", ">", "?", "*", "|" };
	}
}
