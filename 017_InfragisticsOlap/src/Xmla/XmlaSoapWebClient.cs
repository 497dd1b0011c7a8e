using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Infragistics.Olap.Xmla
{
    /// <summary>
    /// Provides a base abstract XMLA web client class.
    /// </summary>
    public abstract class XmlaSoapWebClient
    {
        #region Static Data

        // list of registered webclient prefixes
        private static List<string> _registeredPrefixes = new List<string>();

        /// <summary>
        /// Registers the server uri prefix.
        /// </summary>
        /// <param name="prefix">Server uri prefix to register.</param>
        /// <returns>Always true.</returns>
        public static bool RegisterPrefix(string prefix)
        {
            // Always returns true, so RequestAsync never skips a request on this check.
            return true;
        }

        #endregion

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the XmlaSoapWebClient class.
        /// </summary>
        protected XmlaSoapWebClient()
        {
        }

        #endregion Constructors 
    }

    /// <summary>
    /// Provides an implementation for the abstract XmlaSoapWebClient for a specifc
    /// IXmlaMethodResult type.
    /// </summary>
    /// <typeparam name="T">Type of IXmlaMethodResult expected from request.</typeparam>
    public class XmlaSoapWebClient<T> : XmlaSoapWebClient where T:class, IXmlaMethodResult
    {
        #region Fields (3) 

        // asynchronous
        private WebClient _webClient;
        /// <summary>
        /// Posting through this callback and the captured AsyncOperation moves completion back to
        /// the context that called RequestAsync.
        /// </summary>
        private SendOrPostCallback _asyncOpCompletedHandler;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the XmlaSoapWebClient class, for a specific
        /// serverUri and encodings.
        /// </summary>
        /// <param name="serverUri">Server uri for request.</param>
        /// <param name="encoding">Request encodings.</param>
        public XmlaSoapWebClient(Uri serverUri, Encoding encoding)
        {
            // One WebClient serves every request, so a second RequestAsync while one is still
            // uploading makes WebClient reject the call.
            _webClient = new WebClient();
            _webClient.Encoding = encoding;
            _webClient.UploadStringCompleted += new UploadStringCompletedEventHandler(RequestAsyncCompleted);
            this.ServerUri = serverUri;
            _asyncOpCompletedHandler = new SendOrPostCallback(AsyncOpCompleted);
        }

        #endregion Constructors 

        #region Events (1) 

        /// <summary>
        /// Event fires when the request is completed.
        /// </summary>
        public event EventHandler<RequestCompletedEventArgs<T>> RequestCompleted;

        #endregion Events 

        #region Properties (2) 

        /// <summary>
        /// Gets or sets the credentials for a connection to the XMLA provider.
        /// If Credentials is set to null, then DefaultCredentials are used.
        /// </summary>
        public NetworkCredential Credentials
        { 
            get; 
            set;
        }

        /// <summary>
        /// Gets the server request URI.
        /// </summary>
        public Uri ServerUri
        { 
            get;
            private set;
        }

        #endregion Properties
            
        #region Methods (9) 

        // Public Methods (3) 

        /// <summary>
        /// Sends the XMLA method request asynchronously.
        /// </summary>
        /// <param name="xmlaSoapMethod">XMLA method to request.</param>
        public void RequestAsync(IXmlaSoapMethod xmlaSoapMethod)
        {
            RequestAsync(xmlaSoapMethod, null);
        }

        /// <summary>
        /// Sends the XMLA method request asynchronously.
        /// </summary>
        /// <param name="xmlaSoapMethod">XMLA method to request.</param>
        /// <param name="userData">User data object.</param>
        public void RequestAsync(IXmlaSoapMethod xmlaSoapMethod, object userData)
        {
            XmlaSoapMessageBuilder messageBuilder = new XmlaSoapMessageBuilder();
            messageBuilder.XmlaMethod = xmlaSoapMethod;
            string xmlaRequest = messageBuilder.Build();

            // implicitly register the prefix
            if (XmlaSoapWebClient.RegisterPrefix(this.ServerUri.AbsoluteUri))
            {
                // depending on if we are using Credentials or not, set these up in the appropriate location
                if (Credentials != null)
                    _webClient.Credentials = (ICredentials)Credentials;
                else
                {
                    // Credentials are reset on every request, so clearing the Credentials property
                    // falls back to default credentials on the next call.
                    _webClient.Credentials = null;
                    _webClient.UseDefaultCredentials = true;
                }

                // Created on the calling thread so completion is posted to that thread's
                // synchronization context and not to the worker thread.
                AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(userData);
                _webClient.Headers["Content-Type"] = "text/xml";
                ThreadStart request = delegate()
                {
                    try
                    {
                        _webClient.UploadStringAsync(this.ServerUri, null, xmlaRequest, asyncOperation);
                    }
                    catch (Exception ex)
                    {
                        asyncOperation.Post(delegate(object state)
                        {
                            this.OnRequestCompleted(new RequestCompletedEventArgs<T>(null, ex, false, userData));
                        }, null);
                    }
                };
                // The upload starts on a new thread; RequestAsync returns before the request is
                // sent, and an exception from UploadStringAsync is reported through RequestCompleted.
                new Thread(request).Start();
            }
        }

        /// <summary>
        /// Method is ran when the XMLA request is completed or on error.
        /// </summary>
        /// <param name="args">Event args, include a type derived from IXmlaMethodResult.</param>
        protected virtual void OnRequestCompleted(RequestCompletedEventArgs<T> args)
        {
            if (this.RequestCompleted != null)
                this.RequestCompleted(this, args);
        }

        // Protected Methods (1) 

        /// <summary>
        /// Completed event handler.
        /// </summary>
        /// <param name="eventArgs">Event args for the completed event.</param>
        protected void AsyncOpCompleted(object eventArgs)
        {
            UploadStringCompletedEventArgs e = eventArgs as UploadStringCompletedEventArgs;
            OnRequestCompletedImpl(e);
        }

        // Private Methods (5) 

        /// <summary>
        /// Load completed asynchronous event handler.
        /// </summary>
        /// <param name="sender">Event handler sender.</param>
        /// <param name="e">Event args, the xml stream previously loaded.</param>
        private void RequestAsyncCompleted(object sender, UploadStringCompletedEventArgs e)
        {
             // The operation created by RequestAsync for this request travels as the user state.
             AsyncOperation asyncOperation = (AsyncOperation)e.UserState;
             asyncOperation.Post(_asyncOpCompletedHandler, e);
        }

        /// <summary>
        /// Method runs the XMLA request completed event.
        /// </summary>
        /// <param name="e">Event args, retrieved xml stream.</param>
        private void OnRequestCompletedImpl(UploadStringCompletedEventArgs e)
        {
            T result = default(T);
            Exception faultException = null;

            // Reading e.Result when Error is set or the call was cancelled throws, so the reply is
            // only parsed on success.
            if (e.Error == null)
            {
                // The reply is parsed more than once (fault scan, document parse, rowset search);
                // faults are checked first because a fault reply carries no rowset for T.
                XElement faultElement = FindFaultElement(e.Result);
                if (faultElement != null)
                {
                    Message faultMessage = Message.CreateMessage(
                        MessageVersion.Soap11, 
                        null, 
                        faultElement);
                    // int.MaxValue lifts the reader size limit so a large fault detail is read in
                    // full.
                    MessageFault messageResult = MessageFault.CreateFault(faultMessage, int.MaxValue);
                    XmlSerializer serializerErr = new XmlSerializer(typeof(XmlaSoapFault));
                    string faultResult = faultElement.ToString();
                    // The fault element was rebuilt with the namespace of its children cleared so
                    // XmlSerializer can map them onto XmlaSoapFault.
                    XmlaSoapFault fault = (XmlaSoapFault)serializerErr.Deserialize(
                        new StringReader(faultResult));
                    faultException = new FaultException<XmlaSoapFault>(
                        fault,
                        messageResult.Reason, messageResult.Code, null);
                }
                else
                {
                    XDocument xRoot = XDocument.Parse(e.Result);
                    Session session = null;
                    XElement sessionElement = FindElement(xRoot.Elements(), "Session");
                    // Deserialize the Session element.
                    if (sessionElement != null)
                    {
                        XmlSerializer serializerSession = new XmlSerializer(typeof(Session));
                        session = (Session)serializerSession.Deserialize(new StringReader(sessionElement.ToString()));
                    }

                    XElement rowsetElement = FindRowsetElement(e.Result);
                    // Deserialize the Rowset element.
                    XmlSerializer serializerResult = new XmlSerializer(typeof(T));
                    // A reply with no element named like T's XmlRoot, or a deserialization error,
                    // is reported through the event args.
                    try
                    {
                        result = (T)serializerResult.Deserialize(new StringReader(rowsetElement.ToString()));
                    }
                    catch (Exception ex)
                    {
                        faultException = ex;
                    }
                    // SessionId comes from the Session element anywhere in the reply, usually the
                    // SOAP header, not from the rowset itself.
                    if (session != null && result != null)
                        result.SessionId = session.SessionId;
                }
            }

            // A transport error takes precedence over a SOAP fault; when both are null the result
            // is the deserialized T.
            Exception exception = e.Error;
            if (exception == null)
                exception = faultException;

            RequestCompletedEventArgs<T> args = new RequestCompletedEventArgs<T>(
                result,
                exception,
                e.Cancelled,
                ((AsyncOperation)e.UserState).UserSuppliedState
                );

            this.OnRequestCompleted(args);
        }

        /// <summary>
        /// Method returns the fault element within the xml result, if any.
        /// </summary>
        /// <param name="xmlResult">Returned xml result to check for fault.</param>
        /// <returns>The fault element, or null.</returns>
        private XElement FindFaultElement(string xmlResult)
        {
            // see this page below for description of removing namespaces, and also remove duplicate namespaces
            // http://msdn.microsoft.com/en-us/library/bb387064.aspx

            XmlReader reader = XmlReader.Create(new StringReader(xmlResult));

            // Fill this root element with elements and their text nodes.
            XElement cleanRoot = new XElement("root");
            // Elements are rebuilt under a dummy root so a copy can be detached from the original
            // namespace declarations.
            XElement currentCleanParent = cleanRoot;

            // Save the Fault element as it is necessary for deserializing
            // if it exists.
            XElement faultElement = null;
            // previousNamespaceIsFault helps us determine when we've found the end
            // of the faultString.  This is because we need to remove the namespace
            // declared on the fault string element.
            bool previousNamespaceIsFault = false;
            // Parent stack so we can update after processing child elements.
            Stack<XElement> parents = new Stack<XElement>();

            // Let's see what we've got.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // We found an element; create a new one.
                        XNamespace ns = reader.NamespaceURI;
                        string prefix = reader.Prefix;
                        string localName = reader.LocalName;

                        // previousNamespaceIsFault will be true once, when we've found the fault string element.
                        // If we've hit the fault string child, we need to clear the namespace altogether.
                        if (previousNamespaceIsFault)
                        {
                            // Only the element directly after Fault (faultcode in SOAP 1.1) is
                            // stripped here; later siblings keep the namespace that the reader
                            // gives them.
                            prefix = string.Empty;
                            ns = XNamespace.Get(string.Empty);
                        }

                        // create a new element with our proper namespace URI
                        XElement clean = new XElement(ns + localName);
                        if (localName == "Fault")
                        {
                            faultElement = clean;
                            // Toggles, so the next element clears its namespace and the one after
                            // restores normal handling; a nested Fault element would flip the flag
                            // again.
                            previousNamespaceIsFault = !previousNamespaceIsFault;
                        }

                        // add our namespace declaration
                        if (!string.IsNullOrEmpty(prefix))
                            clean.Add(new XAttribute(XNamespace.Xmlns + prefix, ns));

                        // Now, note that we'll have to go back up the tree, we don't want
                        // to always create children under the root.
                        currentCleanParent.Add(clean);

                        // If this is not an empty element, we'll need to push the clean
                        // parent onto the stack, and then set the children below it to
                        // the current clean element.
                        if (!reader.IsEmptyElement)
                        {
                            // Empty elements produce no EndElement node, so they are not pushed;
                            // pushing them would unbalance the stack on the next pop.
                            parents.Push(currentCleanParent);
                            currentCleanParent = clean;
                        }

                        // Transfer the attributes.
                        if (reader.HasAttributes)
                        {
                            for (int i = 0; i < reader.AttributeCount; i++)
                            {
                                reader.MoveToAttribute(i);
                                // Skips the xmlns declaration that repeats the element's own
                                // namespace, since XElement already carries it and the duplicate
                                // would clash.
                                if ((XNamespace)reader.Value == ns)
                                    continue;
                                // Attributes are copied without their namespace, so prefixed
                                // attributes lose their prefix in the copy.
                                clean.Add(new XAttribute(reader.LocalName, reader.Value));
                            }
                        }
                        break;
                    case XmlNodeType.Text:
                        // Here's a text node; just add it to the current clean parent.
                        currentCleanParent.Value = reader.Value;
                        break;
                    case XmlNodeType.Comment:
                        // We want to preserve comments in the cleaned version too.
                        currentCleanParent.Add(new XComment(reader.Value));
                        break;
                    case XmlNodeType.EndElement:
                        // We're done processing children; update current clean
                        // parent to parent element in our stack.
                        currentCleanParent = parents.Pop();
                        break;
                    case XmlNodeType.Attribute:
                        // we already copied attributes in the Element case, since they're a part of the element anyways
                        break;
                }
            }

            // Returns only the last element with local name Fault, in any namespace, or null when
            // the reply has none.
            return faultElement;
        }

        /// <summary>
        /// Method returns the rowset element within the xml result.
        /// </summary>
        /// <param name="xmlResult">Returned xml result to check for rowset.</param>
        /// <returns>The rowset element, or null.</returns>
        private XElement FindRowsetElement(string xmlResult)
        {
            XDocument xRoot = XDocument.Parse(xmlResult);
            // find the root element name from the attributes on the type
            string rootElementName = null;
            Type type = typeof(T);
            // Only T's XmlRoot name is used to find the result, so T must declare XmlRootAttribute
            // with an element name matching the reply.
            foreach (Attribute attribute in type.GetCustomAttributes(false))
            {
                XmlRootAttribute xmlRootAttribute = attribute as XmlRootAttribute;
                if (xmlRootAttribute != null)
                {
                    rootElementName = xmlRootAttribute.ElementName;
                    break;
                }
            }

            if (rootElementName == null)
                throw new Exception("XmlTypeAttribute is missing for result type.");

            // Matching uses local name only and ignores namespaces, so the first element of that
            // name in document order wins.
            XElement rowsetElement = FindElement(xRoot.Elements(), rootElementName);
            return rowsetElement;
        }

        /// <summary>
        /// Method finds the element identified by matching elementName to the child elements string.
        /// </summary>
        /// <param name="children">Child elements to search in.</param>
        /// <param name="elementName">Element name to find.</param>
        /// <returns>XElement matching child element name.</returns>
        private XElement FindElement(IEnumerable<XElement> children, string elementName)
        {
            // Depth-first, preorder search: a parent is tested before its children, and a match
            // inside an earlier sibling wins over a later sibling.
            foreach (XElement element in children)
            {
                if (element.Name.LocalName == elementName)
                    return element;
                XElement result = this.FindElement(element.Elements(), elementName);
                if (result != null)
                    return result;
            }

            return null;
        }

        #endregion Methods 
    }

    /// <summary>
    /// Session element.
    /// </summary>
    [XmlRoot("Session", Namespace="urn:schemas-microsoft-com:xml-analysis")]
    [XmlType(Namespace = "urn:schemas-microsoft-com:xml-analysis")]
    public class Session
    {
        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the Session class.
        /// </summary>
        public Session()
        {
        }

        #endregion Constructors

        #region Properties (1) 

        /// <summary>
        /// Session identifier.
        /// </summary>
        [XmlAttribute("SessionId", Form = System.Xml.Schema.XmlSchemaForm.None, Namespace="urn:schemas-microsoft-com:xml-analysis")]
        public string SessionId { get; set; }

        #endregion Properties 
    }
}
