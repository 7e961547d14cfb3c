// A stand-in for Microsoft's WSE 2.0, which no package registry serves: a client protocol that
// sends its username tokens in a WS-Security header.
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services2.Security.Tokens;

namespace Microsoft.Web.Services2
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        private const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        public SoapContext RequestSoapContext { get; } = new SoapContext();

        // Each request carries the tokens that are in the collection at the time of the call.
        protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
        {
            XmlDocument document = new XmlDocument();
            XmlElement security = document.CreateElement("wsse", "Security", WsseNamespace);
            foreach (UsernameToken token in RequestSoapContext.Security.Tokens)
            {
                XmlNode element = security.AppendChild(document.CreateElement("wsse", "UsernameToken", WsseNamespace));
                element.AppendChild(document.CreateElement("wsse", "Username", WsseNamespace)).InnerText = token.Username;
                element.AppendChild(document.CreateElement("wsse", "Password", WsseNamespace)).InnerText = token.Password;
            }
            message.Headers.Add(new SoapUnknownHeader { Element = security });
            return base.GetWriterForMessage(message, bufferSize);
        }
    }

    public class SoapContext
    {
        public SecurityHeader Security { get; } = new SecurityHeader();
    }

    public class SecurityHeader
    {
        public List<UsernameToken> Tokens { get; } = new List<UsernameToken>();
    }
}

namespace Microsoft.Web.Services2.Security.Tokens
{
    public enum PasswordOption
    {
        SendPlainText
    }

    public class UsernameToken
    {
        /// <summary>
        /// This stub ignores passwordOption and its enum has only SendPlainText, whereas in WSE 2.0
        /// the option selects sending the password as plain text, hashed, or not at all.
        /// </summary>
        public UsernameToken(string username, string password, PasswordOption passwordOption)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; }

        public string Password { get; }
    }
}
