/*
 * Keeps most-recent-first lists of strings in text files named name + ".txt" under HistoryDir, one
 * entry per line. Each call reads and rewrites the whole file.
 */
using System.Collections.Generic;
using System.IO;
using static Prisarix.OS;

namespace Prisarix.Studio.Utils
{
	public class History
	{
		public static string HistoryDir = string.Empty;

		public static string[] Load(string name)
		{
			string path = GetPath(name);

			if (!File.Exists(path)) return System.Array.Empty<string>();

			return File.ReadAllLines(path);
		}

		public static void Add(string name, string content, int max)
		{
			if (string.IsNullOrEmpty(content))
				return;

			string path = GetPath(name);
			string[] lines = File.Exists(path) ? File.ReadAllLines(path) : System.Array.Empty<string>();

			List<string> list = new List<string>(lines);
			// Duplicates match ignoring case and surrounding spaces, so adding " Foo" after "foo"
			// keeps only " Foo", placed first.
			list.RemoveAll(s => (s != null) && (s.ToLower().Trim() == content.ToLower().Trim()));
			list.Insert(0, content);

			// Drops the oldest entries from the end until at most max remain.
			while (list.Count > max)
			{
				list.RemoveAt(max);
			}

			string folder = GetFolder();
			if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder)) Directory.CreateDirectory(folder);

			File.WriteAllLines(path, list.ToArray());
		}


		public static void Remove(string name, string content)
		{
			if (string.IsNullOrEmpty(content))	return;

			string[] lines = Load(name);
			List<string> list = new List<string>();
			// Unlike Add, removal needs an exact, case-sensitive match.
			foreach (string s in lines)
				if (s != content) list.Add(s);

			File.WriteAllLines(GetPath(name), list.ToArray());
		}

		private static string GetFolder()
		{
			return HistoryDir;
		}

		private static string GetPath(string name)
		{
			return PathCombiner.Combine(GetFolder(), name + ".txt");
		}
	}
}
