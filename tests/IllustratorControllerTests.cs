/*
 * Checks that IllustratorController reports the open document's state through scripts run by an
 * object that loads the JSON file named in ILLUSTRATOR_DOCUMENT, and that LateBinding's calls work
 * on an ordinary .NET object.
 */
using System;
using System.IO;
using System.Text;
using Norledor;
using Xunit;

namespace Norledor.Tests
{
    public class IllustratorControllerTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ILLUSTRATOR_DOCUMENT", null);
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ChecksBeforeCollectingReadTheOpenDocument()
        {
            string document = Path.Combine(_dir, "doc.ai");
            // The linked files need not exist, because only counts and flags are read here.
            File.WriteAllText(document,
                "{\"saved\": false, \"layers\": [], \"placedItems\": [\"/x/a.png\", \"/x/b.jpg\"]}");
            Environment.SetEnvironmentVariable("ILLUSTRATOR_DOCUMENT", document);

            var ictl = new IllustratorController("Illustrator.Application.CS5");
            // Script results come back as strings, so a count of one is "1" and a boolean is
            // "false".
            Assert.Equal("1", ictl.DoJavaScript("app.documents.length;", null));
            Assert.Equal("false", ictl.DoJavaScript("activeDocument.saved;", null));
            Assert.Equal("2", ictl.DoJavaScript("activeDocument.placedItems.length;", null));
        }

        [Fact]
        public void NoDocumentGivesZeroAndAFailingScriptThrows()
        {
            // Cleared explicitly so a document set by an earlier test is not opened.
            Environment.SetEnvironmentVariable("ILLUSTRATOR_DOCUMENT", null);

            var ictl = new IllustratorController("Illustrator.Application.CS5");
            Assert.Equal("0", ictl.DoJavaScript("app.documents.length;", null));
            // The script error arrives wrapped, so the message is checked on the innermost
            // exception.
            Assert.Contains("No document is open.", Assert.ThrowsAny<Exception>(
                () => ictl.DoJavaScript("activeDocument.saved;", null)).GetBaseException().Message);
        }

        [Fact]
        public void LateBindingCallsMembersAndLeavesNonComObjectsAlone()
        {
            var builder = new StringBuilder();
            // Appending "abc" makes Length 3, and setting Length to 1 then truncates the builder
            // to "a".
            LateBinding.InvokeMethod(builder, "Append", "abc");
            Assert.Equal(3, LateBinding.GetProperty(builder, "Length"));
            LateBinding.SetProperty(builder, "Length", 1);
            // Releasing an object that is not a COM object leaves it usable, as the final call
            // shows.
            LateBinding.ReleaseComObject(builder);
            Assert.Equal("a", LateBinding.InvokeMethod(builder, "ToString"));
        }
    }
}
