// Stand-in for the PreviewLabs PlayerPrefs file store: ints and strings kept in memory, written to
// one file by Flush and read back on the next run. The start or a test sets its folder.
using System.Collections.Generic;
using System.IO;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static string folderPath = ".";
		private static Dictionary<string, string> values;

		public static string folder
		{
			get { return folderPath; }
			set { folderPath = value; values = null; }
		}

		private static string filePath
		{
			get { return Path.Combine(folderPath, "playerprefs.txt"); }
		}

		private static Dictionary<string, string> store
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(filePath))
					{
						foreach (string line in File.ReadAllLines(filePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return store.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string text;
			int value;
			return store.TryGetValue(key, out text) && int.TryParse(text, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			store[key] = value.ToString();
		}

		public static string GetString(string key, string defaultValue)
		{
			string text;
			return store.TryGetValue(key, out text) ? text : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			store[key] = value;
		}

		public static void DeleteAll()
		{
			store.Clear();
		}

		public static void Flush()
		{
			Directory.CreateDirectory(folderPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in store)
				lines.Add(Escape(pair.Key) + "\t" + Escape(pair.Value));
			File.WriteAllLines(filePath, lines);
		}

		private static string Escape(string text)
		{
			return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		}

		private static string Unescape(string text)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\\' && i + 1 < text.Length)
				{
					i++;
					result.Append(text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i]);
				}
				else
					result.Append(text[i]);
			}
			return result.ToString();
		}
	}
}
