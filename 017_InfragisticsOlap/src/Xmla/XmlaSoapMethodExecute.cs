using System.Xml.Linq;

namespace Infragistics.Olap.Xmla
{
    /// <summary>
    /// The XmlaSoapMethodExecute class defines a XMLA Execute method.
    /// </summary>
    /// <remarks>
    /// See "XML for Analysis Standard - Simple Object Access Protocol" for more
    /// details.
    /// </remarks>
    public class XmlaSoapMethodExecute : XmlaSoapMethod
    {
        #region Fields (4) 

        const string MethodName = "Execute";

        const string CommandConstant = "Command";
        const string StatementConstant = "Statement";

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the XmlaSoapMethodExecute class.
        /// </summary>
        /// <param name="statement">XMLA method request statement.</param>
        public XmlaSoapMethodExecute(string statement)
        {
            this.Statement = statement;
        }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// Gets the execute property.
        /// </summary>
        public override string Name
        {
            get { return XmlaSoapMethodExecute.MethodName; }
        }

        /// <summary>
        /// Gets the XMLA method request statement.
        /// </summary>
        public string Statement
        {
            get;
            private set;
        }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        /// <summary>
        /// Constructs the XML parameters of the XMLA method request.
        /// </summary>
        /// <param name="headerNamespace">Namespace used on request XML parameters.</param>
        public override void Construct(XNamespace headerNamespace)
        {
            // method request xml:
            // *****
            // <Command>
            //   <Statement></Statement>
            // </Command>
            // <Properties>
            //   <PropertyList>
            //     <property1>value1</property1>
            //     :
            //   </PropertyList>
            // </Properties>
            // *****
            XNamespace defaultNamespace = "urn:schemas-microsoft-com:xml-analysis";
            XElement command = new XElement(defaultNamespace + CommandConstant);

            XElement statement = new XElement(defaultNamespace + StatementConstant);
            // Value assignment escapes markup characters, so an MDX statement containing '<' or
            // '&' is sent as text and not as child XML.
            statement.Value = this.Statement;
            command.Add(statement);

            // Properties and PropertyList share the XMLA namespace; headerNamespace is not used
            // for any element built here.
            XElement properties = new XElement(XName.Get(XmlaSoapMethod.PropertiesConstant, "urn:schemas-microsoft-com:xml-analysis"));
            XElement propertyList = new XElement(properties.Name.Namespace + XmlaSoapMethod.PropertyListConstant);
            properties.Add(propertyList);

            // An empty Properties collection still emits an empty PropertyList element, and each
            // property becomes an element named by PropertyName, so a name that is not a valid XML
            // name throws here.
            foreach (XmlaQueryProperty info in this.Properties)
                propertyList.Add(new XElement(XName.Get(info.PropertyName, "urn:schemas-microsoft-com:xml-analysis"), info.Value));

            // Order matters: Command must precede Properties in the Execute body that the message
            // builder wraps.
            this.ParametersList.Add(command);
            this.ParametersList.Add(properties);
        }

        #endregion Methods 
    }
}
