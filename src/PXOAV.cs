/*
 * Reads a pattern's settings and instance definition out of the KB model's XML, and turns a
 * transaction's key into variables. PXOAVSettings and PXOAVInstance each read one named child of
 * the model's root element. GlobalOAVConfig keeps one settings object in a static field for any
 * code that reads it after FromXml. VariablesTrnKeys writes into an ObjectVariables list passed in
 * by the caller.
 */
namespace PuntoExe.Patterns.PXOAV {
    using System.Xml;
    using Artech.Architecture.Common.Objects;
    using Artech.Packages.Patterns.Objects;

    public class PXOAVSettings : XmlDocument {
        public static PXOAVSettings Get(KBModel model) {
            PXOAVSettings settings = new PXOAVSettings();
            // LoadXml on OuterXml copies the element into this separate document, whose root then
            // becomes the PXOAVSettings element; if the model has no such child, the indexer gives
            // null and OuterXml throws a NullReferenceException.
            settings.LoadXml(model.DocumentElement["PXOAVSettings"].OuterXml);
            return settings;
        }

        /// <summary>
        /// Returns this same object, so changes made through the result change the settings.
        /// </summary>
        public XmlDocument ToXmlDocument() {
            return this;
        }

        /// <summary>
        /// GetAttribute gives an empty string for a missing key, leaving name unchanged; with
        /// Suffixes Foo="Id", Suffix("Foo", "Customer") gives "CustomerId".
        /// </summary>
        public string Suffix(string key, string name) {
            return name + DocumentElement["Suffixes"].GetAttribute(key);
        }

        public string SystemAttribute(string key) {
            return DocumentElement["SystemAttributes"].GetAttribute(key);
        }
    }

    public class PXOAVDefinition {
        public string AttributesPrefix;
        /// <summary>
        /// Typed KBObject, although GetTransaction returns a Transaction, so readers of this field
        /// must cast it back.
        /// </summary>
        public KBObject ParentTransaction;
    }

    public class PXOAVInstance {
        public PXOAVDefinition Definition;

        public static PXOAVInstance Load(PatternInstance instance) {
            XmlElement definition = instance.Model.DocumentElement["PXOAVInstance"]["Definition"];
            return new PXOAVInstance { Definition = new PXOAVDefinition {
                AttributesPrefix = definition.GetAttribute("AttributesPrefix"),
                ParentTransaction = instance.Model.GetTransaction(definition.GetAttribute("ParentTransaction"))
            } };
        }
    }
}

namespace PuntoExe.Patterns.PXOAV.Helpers {
    using Artech.Genexus.Common.Objects;
    using PuntoExe.Patterns.PXTools.Helper;

    public static class GlobalOAVConfig {
        /// <summary>
        /// Null until FromXml runs; each later call replaces it for every reader.
        /// </summary>
        public static PXOAVSettings Config;

        public static void FromXml(PXOAVSettings settings) {
            Config = settings;
        }
    }

    public static class GlobalOAV {
        public static void VariablesTrnKeys(Transaction transaction, ObjectVariables variables) {
            // A missing transaction adds no variables.
            if (transaction == null)
                return;
            // One variable per key attribute, in key order, named after the attribute, based on
            // it, with an empty description.
            foreach (string attribute in transaction.Key)
                variables.AddBasedOnAttribute(attribute, "", attribute);
        }
    }
}
