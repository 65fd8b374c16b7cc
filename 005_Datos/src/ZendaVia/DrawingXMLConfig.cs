using System;
using System.IO;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Xml;
using System.Text;

namespace Datos.ZendaVia 
{
    /// <summary>
    /// Configuration object to manage DrawingXL import/export options
    /// Basically acts as a model for various parts of the application that need to
    /// manage those options
    /// </summary>
    public class DrawingXMLConfig 
    {
        private string WTPath { get; set; }

        public const string ConfigFileName = "WTComp.xml";
        public const string DefaultConfigFileName = "WTComp_def.xml";
        /// <summary>
        /// The first placeholder is the function element name ("import" or "export"), the second
        /// the view name attribute.
        /// </summary>
        public const string OptionsViewXPathTemplate = "//{0}/view[@name='{1}']";
        public const string OptionsNodesXPathTemplate = "//{0}/view[@name='{1}']/*";
        public const string CuttingMeasurementXPath = "//assembling/option[@clength_measurement]";

        public string CurrentFunctionName { get; set; }
        public string CurrentFieldName { get; set; }
        /// <summary>
        /// Null means no function is selected or the name is neither "import" nor "export".
        /// </summary>
        public bool? IsImportSelected {
            get {
                switch (CurrentFunctionName) {
                    case "import":
                        return true;
                    case "export":
                        return false;
                }
                return null;
            }
        }
        private XPathDocument document;
        private DrawingXMLCuttingMeasurementOption CuttingMeasurementOption { get; set; }
        public bool CuttingMeasurement {
            get { 
                // Throws NullReferenceException if Load found no cutting-length option.
                return CuttingMeasurementOption.CuttingMeasurement;
            }
            set {
                CuttingMeasurementOption.CuttingMeasurement = value;
            }
        }
        private string OptionsNodesXPathString {
            get {
                // Without a function name no XPath can be built, so null is returned.
                if (CurrentFunctionName == null) {
                    return null;
                }

                return string.Format(OptionsNodesXPathTemplate, CurrentFunctionName, CurrentFieldName);
            }
        }

        private string OptionsViewXPathString {
            get {
                if (CurrentFunctionName == null) {
                    return null;
                }
                return string.Format(OptionsViewXPathTemplate, CurrentFunctionName, CurrentFieldName);
            }
        }

        /// <summary>
        /// Main constructor, takes in a path to a working directory
        /// </summary>
        /// <param name="wtPath">The working directory to store configurations</param>
        public DrawingXMLConfig(string wtPath) {
            this.WTPath = wtPath;
            CurrentFunctionName = null;
            CurrentFieldName = null;
        }

        /// <summary>
        /// Save the current configuration options 
        /// </summary>
        public void Save(DrawingXMLConfigOptions drawingOptionsList) {


            // The file is always read from and written back to ConfigFileName, whichever file Load
            // used.
            using (XmlTextReader reader = new XmlTextReader(Path.Combine(WTPath, ConfigFileName))) {
                // Clearing the resolver stops external entities and DTDs from being fetched while
                // the file is read.
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                // The reader is closed before writing so the same file can be reopened for
                // writing.
                reader.Close();

                XmlNode option = doc.SelectSingleNode(DrawingXMLConfig.CuttingMeasurementXPath);
                if (option != null) {
                    // The first attribute of the matched option element is overwritten; this
                    // assumes clength_measurement comes first on that element.
                    option.Attributes[0].Value = CuttingMeasurementOption.Value;
                }

                // Only the view chosen by the last GetOptions call is replaced; if that view is
                // absent, only the cutting-length value is saved.
                XmlNode node = doc.SelectSingleNode(OptionsViewXPathString);

                if (node != null) {
                    node.InnerXml = drawingOptionsList.ToXmlString();
                }

                 // Written as ASCII, so characters outside that range in option values are not
                 // kept as written.
                 using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(WTPath, DrawingXMLConfig.ConfigFileName), Encoding.ASCII)) {
                     writer.Formatting = Formatting.Indented;
                     writer.Indentation = 4;
                     
                     doc.Save(writer);
                     writer.Close();
                 }
            }
        }

        public void Load(string fileName) {
            try
            {
                // The whole document is cached so GetOptions can query it later without rereading
                // the file.
                document = new XPathDocument(Path.Combine(WTPath, fileName));
                XPathNavigator navigator = document.CreateNavigator();

                XPathNodeIterator iterator = navigator.Select(XPathExpression.Compile(CuttingMeasurementXPath));
                if (iterator.MoveNext()) {
                    CuttingMeasurementOption = new DrawingXMLCuttingMeasurementOption(iterator.Current);
                }

            } catch (Exception e) { 
                // The document is cleared on failure, so GetOptions afterwards fails until a later
                // Load succeeds.
                document = null;
                throw new DrawingXMLConfigException(string.Format("An error has occured when reading XML file from '{0}'", fileName), e);
            }
        }

        /// <summary>
        /// Process all the options read in from the current configuration
        /// </summary>
        /// <returns>The options loaded from the configuration</returns>
        public DrawingXMLConfigOptions GetOptions(string functionName, string fieldName) {
            // GetOptions needs a successful Load first; with no document, CreateNavigator throws.
            DrawingXMLConfigOptions optList = new DrawingXMLConfigOptions(fieldName);
            XPathNavigator navigator = document.CreateNavigator();

            if (navigator != null) {

                // Storing the function and field selects the view that a later Save writes back
                // into.
                this.CurrentFunctionName = functionName;
                this.CurrentFieldName = fieldName;
 
                XPathNodeIterator iterator = navigator.Select(XPathExpression.Compile(OptionsNodesXPathString));
                if (iterator.Count > 0) { 
                    while (iterator.MoveNext()) {
                        // Layer mapping and optimize elements each expand into several options;
                        // any other child element becomes one option from its first attribute.
                        if (iterator.Current.Name == "layermapping") {
                            LoadLayerOptions(optList, iterator.Current.SelectChildren("layer", iterator.Current.NamespaceURI));
                        } else if (iterator.Current.Name == "optimize") {
                            DrawingXMLConfigOptimizeOption o = new DrawingXMLConfigOptimizeOption();
                            optList.AddRange(o.GetOptionsFromXMLNode(iterator.Current));
                        } else {
                            optList.Add(new DrawingXMLConfigOption(iterator.Current));
                        }
                    }
                }
            }
            // Records whether the view had no options, so callers can tell an empty view from one
            // emptied later.
            optList.IsInitiallyEmpty = optList.Count == 0;
            return optList;
        }
        private void LoadLayerOptions(DrawingXMLConfigOptions optionsList, XPathNodeIterator nodes) { 
            while (nodes.MoveNext()) {
                optionsList.Add(new DrawingXMLConfigLayerOption (nodes.Current));
            }
        }
    }



    /// <summary>
    /// Container and processing class for DrawingXMLConfigOptions
    /// </summary>
    public class DrawingXMLConfigOptions : List<DrawingXMLConfigOption>
    {

        protected string FieldName { get; set; }
        /// <summary>
        /// Returns whether no options were read in when this object was populated
        /// </summary>
        public bool IsInitiallyEmpty {
            get;
            set;
        } 
        public DrawingXMLConfigOptions(string fieldName) { 
            this.FieldName = fieldName;
        }

        /// <summary>
        /// The searched name is kept in a static field for the Find predicate, so concurrent
        /// lookups on any instance can interfere.
        /// </summary>
        private static string SearchedName;
        private static bool NameIsEqualTo(DrawingXMLConfigOption option) {
            return option.Name == SearchedName;
        }

        /// <summary>
        /// Get the option specified by its name attribute
        /// </summary>
        /// <param name="name">The name of the option to find</param>
        /// <returns>The matching configuration option if name is found, null otherwise</returns>
        public DrawingXMLConfigOption GetOptionByName(string name) {
            SearchedName = name;
            return Find(NameIsEqualTo);
        }

        /// <summary>
        /// Return a string representation for debugging purposes 
        /// </summary>
        /// <returns>A string version of all the options</returns>
        public override string ToString()
        {
            if (Count == 0)
            {
                return "DrawingXMLConfigOptions is empty";
            }

            string str = "\n";
            foreach (DrawingXMLConfigOption option in this)
            {
                str += string.Format("\t{0}: {1}={2}\n", option.OptionType, option.Name, option.Value);
            }

            return str;
        }

        /// <summary>
        /// Return an XML node string representation
        /// </summary>
        public virtual string ToXmlString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (DrawingXMLConfigOption option in this)
            {
                // Only plain base-class options are written here; subclasses are handled by the
                // grouped loops below.
                if (!option.GetType().IsSubclassOf(typeof(DrawingXMLConfigOption))) {
                    builder.Append(option.XmlNodeString);
                }
            }
            // All optimize options are written as attributes of one optimize element, opened at
            // the first one found.
            bool opened = false;
            foreach (DrawingXMLConfigOption option in this) {
                if (option is DrawingXMLConfigOptimizeOption) { 
                    if (!opened) {
                        builder.AppendLine("<optimize");
                        opened = true;
                    }
                    builder.Append(option.XmlNodeString);
                }
            }
            if (opened) {
                builder.Append(" />");
            }

            opened = false;
            foreach (DrawingXMLConfigOption option in this)
            {
                if (option is DrawingXMLConfigLayerOption) {
                    if (!opened) {
                        // All layer options go in one layermapping element, written only when at
                        // least one layer exists.
                        builder.Append("<layermapping><!--     ISG-Layer    -->"); 
                        opened = true;
                    }
                    builder.Append(option.XmlNodeString);
                }
            }
            if (opened) {
                builder.Append("</layermapping>");
            }

            return builder.ToString();
        }

    }

    /// <summary>
    /// Base class for all categories of preferences used by the DrawingXL import/export 
    /// functionality
    /// </summary>
    public class DrawingXMLConfigOption
    {
        public string OptionType { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Initializes all members to their default state
        /// </summary>
        public DrawingXMLConfigOption() { }

        /// <summary>
        /// Initialize this object using the contents of the XML node 
        /// </summary>
        /// <param name="node"></param>
        public DrawingXMLConfigOption(XPathNavigator node) {
            FillFromXMLNode(node);
        }

        public virtual void FillFromXMLNode(XPathNavigator node) {
            this.OptionType = node.Name; 
            // The option is read from the element's first attribute; the navigator is left on that
            // attribute.
            node.MoveToFirstAttribute();
            this.Name = node.Name;
            this.Value = node.Value;
        }

        public virtual DrawingXMLConfigOptions GetOptionsFromXMLNode(XPathNavigator node) {
            DrawingXMLConfigOption option = new DrawingXMLConfigOption(node);
            return new DrawingXMLConfigOptions("") { option };
        }

        /// <summary>
        /// Output this preferences values in XML node format
        /// </summary>
        public virtual string XmlNodeString {
            get {
                // For element "flag" with attribute mode="1" this gives <flag mode="1"/>. Values
                // are not escaped.
                return string.Format("<{0} {1}=\"{2}\"/>", OptionType, Name, Value);
            }
        }

        /// <summary>
        /// Returns this option in string format 
        /// </summary>
        /// <returns>A string format of the option: OPTION_TYPE: Option_Name=VALUE</returns>
        public override string ToString()
        {
            return string.Format("{3}( {0}: {1}={2} )", OptionType, Name, Value, this.GetType().Name);
        }

    }

    /// <summary>
    /// Stores information pertaining to layer 
    /// </summary>
    public class DrawingXMLConfigLayerOption : DrawingXMLConfigOption
    {

        public static List<string> PossibleValues = new List<string>(new string[] {
            "CONTOUR", "MEASURE", "HIDDEN", "CENTER", "TEXT", "CUT", "NOCUT", 
            "CONTOURSHANK", "MEASURESHANK", "HIDDENSHANK", "CENTERSHANK", "TEXTSHANK", 
            "CONTOUR2", "HIDDEN2", "MEASURE2", "TOOL", "MEASURETOOL"
        });

        public DrawingXMLConfigLayerOption() : base()
        {
            this.OptionType = "layer";
        }

        public DrawingXMLConfigLayerOption(XPathNavigator node) : base(node) { }

        public override void FillFromXMLNode(XPathNavigator node)
        {
            this.OptionType = node.Name;
            // Layers keep their source name in name and the mapped layer in target_layer.
            this.Name = node.GetAttribute("name", node.NamespaceURI);
            this.Value = node.GetAttribute("target_layer", node.NamespaceURI);
        }

        /// <summary>
        /// Output this individual layer's mapping in XML format 
        /// </summary>
        public override string XmlNodeString
        {
            get
            {
                return string.Format("<{0} name=\"{1}\" target_layer=\"{2}\"/>", 
                        this.OptionType, this.Name, this.Value);
            }
        }
        
    }



    public class DrawingXMLCuttingMeasurementOption : DrawingXMLConfigOption
    {

        private bool _CuttingMeasurement;
        public bool CuttingMeasurement {
            get {
                return _CuttingMeasurement;
            }
            set {
                _CuttingMeasurement = value;
                // Value is kept in step so Save writes "true" or "false".
                this.Value = _CuttingMeasurement ? "true" : "false";
            }
        }

        public DrawingXMLCuttingMeasurementOption() : base() { }
        public DrawingXMLCuttingMeasurementOption(XPathNavigator node) : base(node) { }

        public override void FillFromXMLNode(XPathNavigator node)
        {
            base.FillFromXMLNode(node);
            try
            {             
                // Any text other than a boolean string counts as false; a null value converts to
                // false.
                CuttingMeasurement = Convert.ToBoolean(this.Value);
            }
            catch (FormatException)
            {
                CuttingMeasurement = false;
            }
        }
    }

    public class DrawingXMLConfigOptimizeOption : DrawingXMLConfigOption
    {
        public DrawingXMLConfigOptimizeOption() : base() { }
        public DrawingXMLConfigOptimizeOption(XPathNavigator node) : base(node) { }

        /// <summary>
        /// Output this preference's value in XML node format
        /// </summary>
        public override string XmlNodeString
        {
            get
            {
                // Written as a bare attribute so it can be appended inside the shared optimize
                // element.
                return string.Format(" {0}=\"{1}\"", Name, this.Value);
            }
        }

        public override void FillFromXMLNode(XPathNavigator node)
        {
            this.OptionType = "optimize";
            this.Name = node.Name;
            this.Value = node.Value;
        }

        public override DrawingXMLConfigOptions GetOptionsFromXMLNode(XPathNavigator node)
        {
            DrawingXMLConfigOptions optList = new DrawingXMLConfigOptions("");

            // Every attribute of the optimize element becomes its own option; an element with no
            // attributes gives an empty list.
            if (node.MoveToFirstAttribute())
            {
                do
                {
                    DrawingXMLConfigOptimizeOption option =
                        new DrawingXMLConfigOptimizeOption(node);
                    optList.Add(option);

                } while (node.MoveToNextAttribute());
            }

            return optList;
        }
    }
}
