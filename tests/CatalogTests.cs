/*
 * Exercises the message-catalog chain from file text to user-facing messages. Each test first
 * calls Folders.WriteCatalog, which puts a file in a new scratch folder and points
 * CATMsgCatalogPath at the shipped catalogs plus that folder. The tests then read it through
 * VSDICatalog, VSDMsgCatalogLexer, VSDGlobalResourceHandler, VSDErrorException or VSDMessaging.
 * Every test uses its own catalog name, so a lookup never finds a file left by an earlier test.
 */
using System;
using System.Windows.Forms;
using com.quavanex.alsavel.codegen.Infra.Interfaces;
using com.quavanex.alsavel.codegen.Infra.Tools;
using Xunit;

namespace com.quavanex.alsavel.codegen.Infra.Tests
{
    public class CatalogTests
    {
        /// <summary>
        /// Message text of the VSDErrorException the lexer throws on malformed input.
        /// </summary>
        private const string InvalidResourceFile = "The message catalog file is invalid.";

        [Fact]
        public void LoadReadsEntriesBetweenCommentsAndTags()
        {
            // The content mixes a leading // comment line, a tag line, escaped quotes inside a
            // value, and a dotted key with a digit and an underscore. It also has "//" inside a
            // string, which must survive, while the comment after the semicolon is dropped.
            string file = Folders.WriteCatalog("Job1Msg",
                "// heading\r\n<tag lang=\"en\">\r\nGreeting = \"Say \\\"hi\\\"\";\r\nOther.Key_2 = \"a // b\"; // trailing\r\n");

            VSDICatalog catalog = VSDICatalog.Load(file);

            Assert.Equal(2, catalog.Count);
            Assert.Equal("Say \"hi\"", catalog["Greeting"]);
            Assert.Equal("a // b", catalog["Other.Key_2"]);
        }

        [Fact]
        public void BadCatalogTextThrows()
        {
            // The first entry has no semicolon, so the value "x" runs straight into key B.
            string noSemicolon = Folders.WriteCatalog("Job1NoSemicolon", "A = \"x\"\nB = \"y\";");

            // xUnit's Assert.Throws matches the exact type, so Load must throw a plain Exception
            // here, not a subclass.
            Assert.Throws<Exception>(() => VSDICatalog.Load(noSemicolon));
            // The hyphen in the key is rejected, and so is the unterminated string on the next
            // check.
            VSDErrorException badCharacter = Assert.Throws<VSDErrorException>(() => VSDMsgCatalogLexer.ParseResourceFile("A-B = \"x\";"));
            Assert.Equal(InvalidResourceFile, badCharacter.Message);
            VSDErrorException openString = Assert.Throws<VSDErrorException>(() => VSDMsgCatalogLexer.ParseResourceFile("A = \"x;"));
            Assert.Equal(InvalidResourceFile, openString.Message);
        }

        [Fact]
        public void GetMessageReplacesArguments()
        {
            Folders.WriteCatalog("Job2Msg", "Progress = \"{0} of {1}, {0} done\";");

            // {0} appears twice and both are filled, giving "3 of 5, 3 done".
            Assert.Equal("3 of 5, 3 done", VSDGlobalResourceHandler.GetMessage("Job2Msg", "Progress", 3, 5));
        }

        [Fact]
        public void GetMessageGivesNullForMissingCatalogKeyOrBadFile()
        {
            Folders.WriteCatalog("Job2Known", "Known = \"known\";");
            // An unknown key, an unknown catalog name and an unparsable catalog all give null
            // instead of throwing.
            Assert.Null(VSDGlobalResourceHandler.GetMessage("Job2Known", "Unknown"));
            Assert.Null(VSDGlobalResourceHandler.GetMessage("Job2Missing", "Known"));

            Folders.WriteCatalog("Job2Invalid", "Known = -;");
            Assert.Null(VSDGlobalResourceHandler.GetMessage("Job2Invalid", "Known"));
        }

        [Fact]
        public void ErrorExceptionCarriesCatalogText()
        {
            Folders.WriteCatalog("Job4Msg", "Missing = \"File {0} is missing.\";");

            // The constructor taking a catalog, a key and arguments uses the formatted catalog
            // text as Message.
            Assert.Equal("File a.xml is missing.", new VSDErrorException("Job4Msg", "Missing", "a.xml").Message);
        }

        [Fact]
        public void MessagingThrowsInAutomatedMode()
        {
            Folders.WriteCatalog("Job5Msg", "Ask = \"Save {0}?\";");
            // UseExceptions is static, so it stays set for the rest of the test run.
            VSDMessaging.UseExceptions = true;

            Action[] boxes =
            {
                () => VSDMessaging.ShowNLSMessage("Job5Msg", "Ask", "a.xml"),
                () => VSDMessaging.ShowNLSYesNoMessage("Job5Msg", "Ask", DialogResult.Yes, "a.xml"),
                () => VSDMessaging.ShowNLSYesNoCancelMessage("Job5Msg", "Ask", DialogResult.Cancel, "a.xml"),
                () => VSDMessaging.ShowNLSErrorMessage("Job5Msg", "Ask", "a.xml"),
            };
            foreach (Action box in boxes)
            {
                // Each dialog variant throws the formatted text, whatever default result it was
                // given.
                Assert.Equal("Save a.xml?", Assert.Throws<VSDErrorException>(box).Message);
            }

            // Failures come out as a plain Exception whose message includes the inner exception's
            // text.
            Exception failure = Assert.Throws<Exception>(() => VSDMessaging.ShowFailureMessage(new InvalidOperationException("disk full")));
            Assert.Contains("disk full", failure.Message);
        }
    }
}
