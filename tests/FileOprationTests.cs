/*
 * Pins how FileOpration splits the last part of a path at its last dot.
 */
using WindowsPhone.Tools;
using Xunit;

namespace Tests
{
    public class FileOprationTests
    {
        [Fact]
        public void NamesAndExtensionsComeFromTheLastPartOfThePath()
        {
            Assert.Equal("a.b.xap", FileOpration.GetFileNameExtFromPath("C:\\apps\\a.b.xap"));
            Assert.Equal("a.b", FileOpration.GetFileNameFromPath("C:\\apps\\a.b.xap"));
            // With no dot in "readme" the name is empty and the extension is the whole part,
            // despite the dot in "apps.d".
            Assert.Equal("", FileOpration.GetFileNameFromPath("C:\\apps.d\\readme"));
            Assert.Equal("readme", FileOpration.GetFileExtFromPath("C:\\apps.d\\readme"));
            Assert.True(FileOpration.IsXapFile("C:\\apps\\a.b.xap"));
            // Matching is case-sensitive, so ".XAP" is rejected.
            Assert.False(FileOpration.IsXapFile("C:\\apps\\a.XAP"));
            Assert.False(FileOpration.IsXapFile("C:\\apps.xap\\readme.txt"));
        }
    }
}
