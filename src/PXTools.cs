/*
 * Builds an object's variable declarations as XML text and keeps a general settings document in a
 * static field. ObjectVariables formats each variable into a string at once: a Description
 * property first, then either an idBasedOn property or a custom type with length and decimals.
 * ToKMW joins those strings. StandardVariables returns a fresh list preloaded with four common
 * variables.
 */
namespace PuntoExe.Patterns.PXTools {
    using System.Xml;

    public static class GlobalConfigGeneral {
        public static XmlDocument Settings;

        public static void FromXml(XmlDocument settings) {
            // Stores the reference itself, so later edits to the passed document show through
            // Settings; the last call wins.
            Settings = settings;
        }
    }
}

namespace PuntoExe.Patterns.PXTools.Helper {
    using System.Collections.Generic;
    using Artech.Genexus.Common;

    // An object's variables in the order added, as KMW.
    public class ObjectVariables {
        /// <summary>
        /// The list does not check names, so adding one name twice gives two Variable elements.
        /// </summary>
        private List<string> m_Variables = new List<string>();

        public void AddBasedOnAttribute(string name, string description, string attribute) {
            Add(name, description, Property("idBasedOn", "Attribute:" + attribute));
        }

        public void AddBasedOnDomain(string name, string description, string domain) {
            Add(name, description, Property("idBasedOn", "Domain:" + domain));
        }

        public void AddCommon(string name, string description, eDBType type, int length = 0, int decimals = 0) {
            // The enum is written by its name; AddCommon("Time", "", eDBType.CHARACTER, 8, 0)
            // gives ATTCUSTOMTYPE "bas:CHARACTER", Length 8 and Decimals 0.
            Add(name, description, Property("ATTCUSTOMTYPE", "bas:" + type) + Property("Length", length) + Property("Decimals", decimals));
        }

        public string ToKMW() {
            // An empty list gives an empty string, and there is no trailing CRLF.
            return string.Join("\r\n", m_Variables);
        }

        private void Add(string name, string description, string properties) {
            m_Variables.Add("<Variable Name=\"" + name + "\"><Properties>" + Property("Description", description) + properties + "</Properties></Variable>");
        }

        private static string Property(string name, object value) {
            // The value goes through string concatenation, so Property("Length", 8) gives
            // "<Property><Name>Length</Name><Value>8</Value></Property>" and a null value gives an
            // empty Value element.
            return "<Property><Name>" + name + "</Name><Value>" + value + "</Value></Property>";
        }
    }

    public static class Variables {
        public static ObjectVariables StandardVariables() {
            ObjectVariables variables = new ObjectVariables();
            variables.AddCommon("Pgmname", "", eDBType.CHARACTER, 128, 0);
            variables.AddCommon("Pgmdesc", "", eDBType.CHARACTER, 256, 0);
            variables.AddCommon("Time", "", eDBType.CHARACTER, 8, 0);
            // Length and decimals fall back to 0.
            variables.AddCommon("Today", "", eDBType.DATE);
            return variables;
        }
    }
}
