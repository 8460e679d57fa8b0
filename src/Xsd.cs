/*
 * Checks a JPK XML file against its XSD schema and reports the outcome in two ways. The file's
 * name prefix, up to the first underscore, picks the first .xsd in the Xsd folder whose path
 * contains that prefix. Problems with setup come back as a message string. Validation results are
 * written as sibling files with the extension .bladXSD (errors) or .OKxsd (success), and in those
 * cases the method returns null.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Linq;

namespace Wellalor
{
    public class Xsd
    {
        public static string Waliduj(string fileName)
        {
            string prefix;

            var jpkDir = Settings.Default.Jpk;
            var xsdDir = Settings.Default.Xsd;

            try
            {
                // With no underscore, IndexOf gives -1 and Remove throws, which lands in the catch
                // below; "VAT_01.xml" gives "VAT".
                prefix = fileName.Remove(fileName.IndexOf('_'));
            }
            catch
            {
                return "Błedna nazwa pliku wejściowego. Nazwa musi zaczynać się od przedrostka określającego typ JPK np. WB_ VAT_ FA_";
            }

            var xsds = Directory.EnumerateFiles(xsdDir, "*.xsd");
            if (!xsds.Any())
            {
                return "Brak plików .xsd";
            }

            try
            {

                // First throws InvalidOperationException when no schema path contains the prefix,
                // which becomes the missing-schema message.
                var schemaDoc = XDocument.Load(xsds.Where(item => item.Contains(prefix)).First());
                var doc = XDocument.Load(jpkDir + "\\" + fileName, LoadOptions.None);

                XmlSchemaSet schemas = new XmlSchemaSet();

                schemas.Add(null, XmlReader.Create(new StringReader(schemaDoc.ToString())));

                bool error = false;
                // The handler runs once per validation issue: the first call replaces the file
                // from an earlier run, and each later call adds its message on a new line.
                doc.Validate(schemas, (o, e) =>
                {
                    if (error)
                        File.AppendAllText(jpkDir + "\\" + Path.ChangeExtension(fileName, ".bladXSD"), Environment.NewLine + e.Message);
                    else
                        File.WriteAllText(jpkDir + "\\" + Path.ChangeExtension(fileName, ".bladXSD"), e.Message);
                    error = true;
                });


                // Both branches return null, so callers must read the result files to learn
                // whether the document was valid.
                if (!error)
                {
                    File.WriteAllText(jpkDir + "\\" + Path.ChangeExtension(fileName, ".OKxsd"), "Plik został zwalidowany poprawnie");
                    return null;
                }
                    
                else
                    return null;
            }
            catch (InvalidOperationException)
            {
                return String.Format("Nie można odnaleźć pliku schematu {0}", prefix);
            }
            catch (XmlException e)
            {
                // Malformed XML in either loaded document is reported like a validation failure:
                // the message goes to the .bladXSD file and the method returns null.
                File.WriteAllText(jpkDir + "\\" + Path.ChangeExtension(fileName, ".bladXSD"), e.Message);
                return null;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
    }
}
