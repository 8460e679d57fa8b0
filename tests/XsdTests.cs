/*
 * Exercises Xsd.Waliduj against a temp directory holding two small schemas. Each test expects it
 * to write an .OKxsd or .bladXSD file beside the input and return null, or to return a message for
 * a bad name or missing schemas. xUnit builds a new instance per test, so each test gets its own
 * directory.
 */
using System.IO;
using Xunit;

namespace Wellalor.Tests
{
    public class XsdTests
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public XsdTests()
        {
            Directory.CreateDirectory(dir);
            // Both settings point at one directory, so inputs, schemas and result files sit
            // together; Settings.Default is static, so every test relies on this reassignment.
            Settings.Default["Jpk"] = dir;
            Settings.Default["Xsd"] = dir;
            Write("JPK_VAT.xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='VAT' type='xs:decimal'/></xs:schema>");
            Write("JPK_WB.xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='WB' type='xs:string'/></xs:schema>");
        }

        private void Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(dir, name), text);
        }

        private string Read(string name)
        {
            return File.ReadAllText(Path.Combine(dir, name));
        }

        [Fact]
        public void ValidFileWritesOk()
        {
            Write("VAT_1.xml", "<VAT>12.50</VAT>");
            Assert.Null(Xsd.Waliduj("VAT_1.xml"));
            Assert.Equal("Plik został zwalidowany poprawnie", Read("VAT_1.OKxsd"));
            Assert.False(File.Exists(Path.Combine(dir, "VAT_1.bladXSD")));
        }

        [Fact]
        public void InvalidFileWritesValidatorMessage()
        {
            // The undeclared Kod attribute and the non-decimal content are both expected to show
            // up in the validator's text.
            Write("VAT_1.xml", "<VAT Kod='1'>abc</VAT>");
            Assert.Null(Xsd.Waliduj("VAT_1.xml"));
            Assert.Contains("Kod", Read("VAT_1.bladXSD"));
            Assert.Contains("abc", Read("VAT_1.bladXSD"));
            Assert.False(File.Exists(Path.Combine(dir, "VAT_1.OKxsd")));
        }

        [Fact]
        public void MalformedXmlWritesParserMessage()
        {
            Write("VAT_1.xml", "<VAT>1");
            Assert.Null(Xsd.Waliduj("VAT_1.xml"));
            Assert.NotEmpty(Read("VAT_1.bladXSD"));
        }

        [Fact]
        public void ReturnsMessages()
        {
            // VAT1.xml lacks the underscore the other names use, and the FA prefix has no schema
            // in the directory.
            Assert.StartsWith("Błedna nazwa", Xsd.Waliduj("VAT1.xml"));
            Assert.Equal("Nie można odnaleźć pliku schematu FA", Xsd.Waliduj("FA_1.xml"));
            File.Delete(Path.Combine(dir, "JPK_VAT.xsd"));
            File.Delete(Path.Combine(dir, "JPK_WB.xsd"));
            Assert.Equal("Brak plików .xsd", Xsd.Waliduj("VAT_1.xml"));
        }
    }
}
