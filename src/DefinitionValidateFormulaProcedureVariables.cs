/*
 * Renders a GeneXus Variables part as XML text for a pattern instance. RenderCode opens a Part
 * element, loads the instance's PXOAV data and its model's settings, builds a standard variable
 * set plus formula-handling variables, and writes them before closing the element. Inputs arrive
 * through a property table keyed by name, which must hold Instance before RenderCode runs. A
 * factory maps the template name to a new instance.
 */
namespace Artech.TemplateEngine {
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using Artech.TemplateEngine;
    using Artech.Architecture.Common;
    using Artech.Architecture.Common.Objects;
    using Artech.Genexus.Common;
    using Artech.Genexus.Common.Types;
    using Artech.Genexus.Common.Objects;
    using Artech.Packages.Patterns;
    using Artech.Packages.Patterns.Objects;
    using PuntoExe.Patterns.PXOAV;
    using PuntoExe.Patterns.PXOAV.Helpers;
    using PuntoExe.Patterns.PXTools;
    using PuntoExe.Patterns.PXTools.Helper;
    using Artech.Helper;

    [Serializable()] 
    public class DefinitionValidateFormulaProcedureVariables : Template, ITemplateInterface, ITemplateInfoInterface, IMainTemplateInterface {
        /// <summary>
        /// Each instance gets its own table holding the four named entries declared by
        /// CreatePropertiesTable.
        /// </summary>
        protected PropertyTable m_Properties = CreatePropertiesTable();

        public virtual bool IsMainTemplate {
            get { return true;}
        }

        /// <summary>
        /// DirectoryName and the other three text properties read and write static fields, so a
        /// value set through one instance is seen by every instance.
        /// </summary>
        public virtual string DirectoryName {
            get { return myDirectoryName;}
            set { myDirectoryName = value;}
        }

        public virtual string LanguageString {
            get { return myLanguageString;}
            set { myLanguageString = value;}
        }

        public virtual string Description {
            get { return myDescription;}
            set { myDescription = value;}
        }

        public virtual string TargetLanguage {
            get { return myTargetLanguage;}
            set { myTargetLanguage = value;}
        }

		public virtual PropertyTable PropertiesObject {
			get { return m_Properties;}
			set { m_Properties = value;}
		}

        [Description("")]
		public virtual KBObject Object {
			// The typed getters cast the stored value, so an entry holding a value of another type
			// makes the cast throw InvalidCastException.
			get { return (KBObject) m_Properties["Object"] ;}
			set { m_Properties["Object"] = value;}
		}

        [Description("")]
		public virtual KBObjectPart Part {
			get { return (KBObjectPart) m_Properties["Part"] ;}
			set { m_Properties["Part"] = value;}
		}

        [Description("")]
		public virtual PatternInstance Instance {
			get { return (PatternInstance) m_Properties["Instance"] ;}
			set { m_Properties["Instance"] = value;}
		}

        [Description("")]
		public virtual PatternInstanceElement Element {
			get { return (PatternInstanceElement) m_Properties["Element"] ;}
			set { m_Properties["Element"] = value;}
		}

        /// <summary>
        /// Replaces the whole table, dropping any Object, Part, Instance or Element set before.
        /// </summary>
        public virtual void CreateEmptyPropertiesTable() {
            m_Properties = CreatePropertiesTable();
        }

        private static PropertyTable CreatePropertiesTable() {
            PropertyTable properties = new PropertyTable();

			PropertySpec property = new PropertySpec("Object", typeof(KBObject), "", "");
            properties.Properties.Add(property);

			property = new PropertySpec("Part", typeof(KBObjectPart), "", "");
            properties.Properties.Add(property);

			property = new PropertySpec("Instance", typeof(PatternInstance), "", "");
            properties.Properties.Add(property);

			property = new PropertySpec("Element", typeof(PatternInstanceElement), "", "");
            properties.Properties.Add(property);

            return properties;
        }

		public virtual void RenderCode(TextWriter writer) {
			// The part type goes between the quotes of the type attribute, and the closing tag at
			// the end of RenderCode pairs with this opening tag.
			Write(writer, "<Part type=\"");
			Write(writer, Artech.Genexus.Common.PartType.Variables);
            Write(writer, "\">\r\n");
{

	// Definition Attributes Prefix
	PXOAVInstance oavInstance = PXOAVInstance.Load(Instance);
	// Settings come from the instance's model, so Instance must be set before rendering.
	PXOAVSettings pxoavSett= PXOAVSettings.Get(Instance.Model);

	// Both global configurations are loaded here, before the Config lookups below, so those
	// lookups use this model's settings.
	GlobalOAVConfig.FromXml(pxoavSett);
	GlobalConfigGeneral.FromXml(pxoavSett.ToXmlDocument());

	ObjectVariables V = Variables.StandardVariables(); 

	string defAttPrefix = oavInstance.Definition.AttributesPrefix;
	
	// The names chain: the definition name is built from the attribute prefix, and the formula
	// attribute name from the definition name, so changing the prefix changes both.
	string defName = GlobalOAVConfig.Config.Suffix("DefinitionAttributes", defAttPrefix);
	string parmFModelName = GlobalOAVConfig.Config.Suffix("DefinitionFormula", defName);
	
	// The parent transaction's keys feed VariablesTrnKeys below, and null is passed when there is
	// no definition.
	Transaction defTra = oavInstance.Definition==null ? null : (Transaction) oavInstance.Definition.ParentTransaction;

	// Formula and FormulaIn take their type from the derived formula attribute, while the
	// position, length and loop variables share the VarLen domain.
	V.AddBasedOnAttribute("Formula", "", parmFModelName);
	V.AddBasedOnAttribute("FormulaIn", "", parmFModelName);
	V.AddCommon("FormulaOK", "", eDBType.BOOLEAN);
	V.AddBasedOnDomain("PositionStart", "", "VarLen");
	V.AddBasedOnDomain("PositionEnd", "", "VarLen");
	V.AddBasedOnDomain("Length", "", "VarLen");
	V.AddBasedOnDomain("LoopControl", "", "VarLen");
	
	// Both identifier variables are based on the same system attribute, and a 20-character text
	// variable is added beside them.
	V.AddBasedOnAttribute("InputOAVAttributeId", "", GlobalOAVConfig.Config.SystemAttribute("OAVAttributeId"));
	V.AddBasedOnAttribute("OAVAttributeId", "", GlobalOAVConfig.Config.SystemAttribute("OAVAttributeId"));
	V.AddCommon("OAVAttributeIdStr", "", eDBType.CHARACTER, 20, 0);
	
	GlobalOAV.VariablesTrnKeys(defTra, V);
	
	// All variables, standard and added, are serialized in one write inside the Part element.
	Write(writer, V.ToKMW()); 
}Write(writer, "\r\n");
Write(writer, "</Part>\r\n");
		}

		public virtual void DisposeDomain() {}

        private static string myDirectoryName = "P:\\Patterns\\PuntoExe\\5.0\\for XTilo\\DktCompiler\\PXOAV\\";
        public static string myLanguageString = "C#";
        public static string myDescription = "Selection Web Form";
        public static string myTargetLanguage = "GX";
    }

    [Serializable()] 
    public class TemplatesClassesFactory {
        private TemplatesClassesFactory() {}

        /// <summary>
        /// The name must match exactly, case included, and any other name yields null.
        /// </summary>
        public static Template GetTemplateInstance(string templateName) {
            if (templateName == "DefinitionValidateFormulaProcedureVariables")
                return new DefinitionValidateFormulaProcedureVariables();
            else return null;
        }
    }
}
