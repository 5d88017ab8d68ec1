// Stands in for GeneXus, the host program that loads the templates: only what they call, and the start.
namespace Artech.TemplateEngine {
    using System;
    using System.Collections;
    using System.IO;
    using Artech.Architecture.Common.Objects;
    using Artech.Packages.Patterns.Objects;

    public class Template {
        protected void Write(TextWriter writer, object value) {
            writer.Write(value);
        }
    }

    public interface ITemplateInterface {
        PropertyTable PropertiesObject { get; set; }
        void RenderCode(TextWriter writer);
    }

    public interface ITemplateInfoInterface {}

    public interface IMainTemplateInterface {}

    public class PropertySpec {
        public PropertySpec(string name, Type type, string category, string description) {}
    }

    public class PropertyTable : Hashtable {
        public ArrayList Properties = new ArrayList();
    }

    public static class Host {
        public static int Main(string[] args) {
            ITemplateInterface template = TemplatesClassesFactory.GetTemplateInstance(args[1]) as ITemplateInterface;
            if (template == null) {
                Console.Error.WriteLine("Unknown template: " + args[1]);
                return 1;
            }
            template.PropertiesObject["Instance"] = new PatternInstance { Model = new KBModel(args[0]) };
            template.RenderCode(Console.Out);
            return 0;
        }
    }
}

namespace Artech.Architecture.Common.Objects {
    using System;
    using System.Xml;
    using Artech.Genexus.Common.Objects;

    public class KBObject {}

    public class KBObjectPart {}

    // The KB file's document.
    public class KBModel : XmlDocument {
        public KBModel(string fileName) {
            Load(fileName);
        }

        public Transaction GetTransaction(string name) {
            XmlElement trn = (XmlElement) SelectSingleNode("*/Transaction[@Name='" + name + "']");
            return trn == null ? null : new Transaction { Key = trn.GetAttribute("Key").Split(' ', StringSplitOptions.RemoveEmptyEntries) };
        }
    }
}

namespace Artech.Genexus.Common {
    using System;

    public static class PartType {
        public static readonly Guid Variables = new Guid("e4c4ade7-53f0-4a56-bdfd-843735b66f47");
    }

    public enum eDBType { CHARACTER, BOOLEAN, DATE }
}

namespace Artech.Genexus.Common.Objects {
    using Artech.Architecture.Common.Objects;

    public class Transaction : KBObject {
        public string[] Key { get; set; }
    }
}

namespace Artech.Packages.Patterns.Objects {
    using Artech.Architecture.Common.Objects;

    public class PatternInstance {
        public KBModel Model { get; set; }
    }

    public class PatternInstanceElement {}
}

namespace Artech.Genexus.Common.Types {}

namespace Artech.Helper {}
