/*
 * Checks that IniFile matches sections and keys ignoring case and keeps any "=" after the first in
 * the value. It also checks that a key from another section is ignored, and that a missing key or
 * file gives "".
 */
using System.IO;
using Sheduler;
using Xunit;

public class IniFileTests
{
	[Fact]
	public void ReadsAKeyOnlyInItsSection()
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "[other]\nOnly=other\n[Config]\nname = a=b\n");
		IniFile ini = new IniFile(path);
		try {
			Assert.Equal("a=b", ini.IniReadValue("config", "NAME"));
			Assert.Equal("", ini.IniReadValue("config", "only"));
			Assert.Equal("", ini.IniReadValue("config", "missing"));
			Assert.Equal("", new IniFile(path + ".none").IniReadValue("config", "name"));
		} finally {
			File.Delete(path);
		}
	}
}
