using System;
using System.IO;

namespace Sheduler
{
	/// <summary>
	/// Reads values from an INI file in managed code: the value is what follows the first "=" of
	/// the key in its section, and "" where the file, section or key is absent.
	/// </summary>
	internal class IniFile
	{
		public string Path;

		public IniFile(string INIPath)
		{
			Path = INIPath;
		}

		public string IniReadValue(string Section, string Key)
		{
			if (!File.Exists(Path)) {
				return "";
			}

			string section = "";
			foreach (string fileLine in File.ReadAllLines(Path)) {
				string line = fileLine.Trim();
				if (line.StartsWith("[") && line.EndsWith("]")) {
					section = line.Substring(1, line.Length - 2).Trim();
					continue;
				}

				int equals = line.IndexOf('=');
				if (equals > 0 && string.Equals(section, Section, StringComparison.OrdinalIgnoreCase) && string.Equals(line.Substring(0, equals).Trim(), Key, StringComparison.OrdinalIgnoreCase)) {
					return line.Substring(equals + 1).Trim();
				}
			}
			return "";
		}
	}
}
