/*
 * Client proxy for a SOAP context service; the constructor takes the endpoint from application
 * settings, and each method invokes one operation by name through the inherited client protocol
 * and casts the first result to its response class. Credentials are not set here: callers add them
 * to the inherited request context before invoking an operation.
 */
namespace RegisterBBProxy.BbContext {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [WebServiceBinding(Name="Context.WSSOAP11Binding", Namespace="http://context.ws.blackboard")]
    public partial class ContextWS : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        public ContextWS() {
            this.Url = global::RegisterBBProxy.Properties.Settings.Default.RegisterBBProxy_BbContext_Context_WS;
        }
        
        [SoapDocumentMethod("initialize", ParameterStyle=SoapParameterStyle.Bare)]
        [return: XmlElement("initializeResponse")]
        public initializeResponse initialize() {
            // The first result is the deserialized body element named initializeResponse, whose
            // single string field carries the returned value.
            object[] results = this.Invoke("initialize", new object[0]);
            return ((initializeResponse)(results[0]));
        }
        
        /// <summary>
        /// Each string array is sent as repeated elements named for the parameter, with no wrapping
        /// element around them.
        /// </summary>
        [SoapDocumentMethod("registerTool")]
        [return: XmlElement("return")]
        public RegisterToolResultVO registerTool(string clientVendorId, string clientProgramId, string registrationPassword, string description, string initialSharedSecret, [XmlElement("requiredToolMethods")] string[] requiredToolMethods, [XmlElement("requiredTicketMethods")] string[] requiredTicketMethods) {
            // Invoke matches these values to the method's parameters by position, so this order
            // must match the signature.
            object[] results = this.Invoke("registerTool", new object[] {
                        clientVendorId, clientProgramId, registrationPassword, description, initialSharedSecret, requiredToolMethods, requiredTicketMethods});
            return ((RegisterToolResultVO)(results[0]));
        }
    }
    
    public partial class initializeResponse {
        
        public string @return;
    }
    
    public partial class RegisterToolResultVO {
        
        [XmlElement("failureErrors")]
        public string[] failureErrors;
        
        /// <summary>
        /// An absent status element leaves this at false, the same value a failed registration
        /// gives.
        /// </summary>
        public bool status;
    }
}
