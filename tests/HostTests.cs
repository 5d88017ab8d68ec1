/*
 * Runs the host end to end on a temporary, rewritten copy of the example KB and checks the exit
 * code and the text it writes. Run redirects console output and error to strings before calling
 * Host.Main with the KB path and a template name. The three facts cover a known template, an
 * unknown template name, and a parent transaction the KB does not hold.
 */
namespace PXOAV.Tests {
    using System;
    using System.IO;
    using Artech.TemplateEngine;
    using Xunit;

    public class HostTests {
        private static (int, string, string) Run(string parentTransaction, string template) {
            string kb = Path.GetTempFileName();
            // The example with other names.
            File.WriteAllText(kb, File.ReadAllText("../../../../example/kb.xml").Replace("\"Formula", "\"F")
                .Replace("Id=\"OAVAttributeId", "Id=\"AttId").Replace("Transaction=\"Customer", "Transaction=\"" + parentTransaction));
            StringWriter output = new StringWriter(), error = new StringWriter();
            // The console writers are process-wide and are not restored, so each Run's
            // StringWriters keep whatever is written until the next Run replaces them.
            Console.SetOut(output);
            Console.SetError(error);
            return (Host.Main(new[] { kb, template }), output.ToString(), error.ToString());
        }

        [Fact]
        public void RendersTheVariablesPart() {
            var (code, output, _) = Run("Customer", "DefinitionValidateFormulaProcedureVariables");
            // The fixed line indexes below hold only for the example KB as rewritten by Run.
            string[] lines = output.Split("\r\n");
            Assert.Equal(0, code);
            Assert.Equal("<Part type=\"e4c4ade7-53f0-4a56-bdfd-843735b66f47\">", lines[0]);
            Assert.Equal("<Variable Name=\"Formula\"><Properties><Property><Name>Description</Name><Value></Value></Property>"
                + "<Property><Name>idBasedOn</Name><Value>Attribute:CustAttributeF</Value></Property></Properties></Variable>", lines[5]);
            // The rewrite of Id="OAVAttributeId" shows up as a variable based on AttId.
            Assert.Matches("\"OAVAttributeId\".*Attribute:AttId<", lines[13]);
            // The Customer key attributes come last, just before the closing tag.
            Assert.Matches("\"CustomerId\".*Attribute:CustomerId<", lines[15]);
            Assert.Matches("\"CustomerBranch\"", lines[16]);
            Assert.Equal("</Part>", lines[17]);
        }

        [Fact]
        public void RefusesATemplateTheFactoryDoesNotKnow() {
            // An unknown name gives exit code 1, nothing on output and the name on error.
            var (code, output, error) = Run("Customer", "Missing");
            Assert.Equal(1, code);
            Assert.Empty(output);
            Assert.Contains("Missing", error);
        }

        [Fact]
        public void AddsNoKeyVariablesWhenTheKbLacksTheTransaction() {
            // With the parent renamed to Invoice, the lookup finds no transaction, so no key
            // variables appear and the run still succeeds.
            var (code, output, _) = Run("Invoice", "DefinitionValidateFormulaProcedureVariables");
            Assert.Equal(0, code);
            Assert.DoesNotContain("CustomerId", output);
        }
    }
}
