/*
 * Checks OperateINIFile against a fresh file. Creating it writes a single "#程序配置" line; the BOM is
 * trimmed before comparing. Missing keys answer the given default. Section and key names match
 * without regard to case. Reads return at most 2047 characters. Deleting one section leaves the
 * others, and deleting all sections leaves only the first line.
 */
using System.IO;
using Xunit;

namespace CommunicationController.Tests
{
    public class OperateINIFileTests : InFolder
    {
        [Fact]
        public void ReadsWritesAndDeletesSections()
        {
            OperateINIFile ini = new OperateINIFile("test.ini");
            Assert.Equal("#程序配置", File.ReadAllText("test.ini").TrimStart('\uFEFF'));
            Assert.Equal(7, ini.ReadInt("A", "n", 7));
            Assert.Equal("none", ini.ReadString("A", "s", "none"));

            ini.WriteInt("A", "n", 42);
            ini.WriteString("A", "s", "text");
            ini.WriteString("B", "n", "other");
            // "a"/"N" matches "A"/"n" without regard to case, so 43 overwrites 42.
            ini.WriteInt("a", "N", 43);
            ini.WriteString("B", "long", new string('x', 3000));
            Assert.Equal(43, ini.ReadInt("A", "n", 0));
            Assert.Equal("text", ini.ReadString("a", "S", ""));
            Assert.Equal("other", ini.ReadString("B", "n", ""));
            // 3000 characters written come back as 2047.
            Assert.Equal(2047, ini.ReadString("B", "long", "").Length);
            Assert.Equal("none", ini.ReadString("A", "missing", "none"));

            ini.DeleteSection("A");
            Assert.Equal(-1, ini.ReadInt("A", "n", -1));
            Assert.Equal("other", ini.ReadString("B", "n", ""));

            ini.DeleteAllSection();
            Assert.Equal("", ini.ReadString("B", "n", ""));
            // After all sections are deleted, only the first line and its newline remain.
            Assert.Equal("#程序配置\n", File.ReadAllText("test.ini").TrimStart('\uFEFF'));
        }
    }
}
