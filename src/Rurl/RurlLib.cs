/*
 * Sends a long URL and an API key as a URL-encoded form POST to a fixed shortener endpoint, then
 * parses the XML reply and returns the short URL it contains. Network and parse failures are
 * wrapped in a generic exception. A reply that contains an error element raises an exception
 * listing the service's messages.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;

namespace ObraRo.Rurl
{
    public class RurlLib
    {
        private static readonly string RURL_API_URL = "https://urlshortener.example/api/";

        public static string CreateRurl(string longUrl, string apiKey)
        {
            WebRequest webRequest = WebRequest.Create(RURL_API_URL);
            WebResponse webResponse = null;
            Stream requestStream = null;
            StreamReader responseStream = null;
            XmlDocument xml = new XmlDocument();
            // With a null resolver, LoadXml does not fetch external DTDs or entities that the
            // response references.
            xml.XmlResolver = null;
            byte[] requestData = null;
            string returnUri = string.Empty, postData = string.Empty;

            try
            {
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.Method = "POST";

                // Both values are URL-encoded so that characters such as & or = in the long URL
                // cannot split it into extra form fields.
                postData = String.Format("apikey={0}&url={1}",
                    HttpUtility.UrlEncode(apiKey),
                    HttpUtility.UrlEncode(longUrl));
                requestData = Encoding.UTF8.GetBytes(postData);
                // ContentLength is the byte count of the UTF-8 body, not the character count, so
                // non-ASCII input is measured correctly.
                webRequest.ContentLength = requestData.Length;

                requestStream = webRequest.GetRequestStream();
                requestStream.Write(requestData, 0, requestData.Length);

                webResponse = webRequest.GetResponse();
                responseStream = new StreamReader(webResponse.GetResponseStream());
                xml.LoadXml(responseStream.ReadToEnd());
            }
            catch (Exception ex)
            {
                // Any failure during send, receive or parse is rethrown with the original as the
                // inner exception, and the finally block still closes whatever was opened.
                throw new Exception("A RurlLib internal error occurred.", ex);
            }
            finally
            {
                if (requestStream != null)
                {
                    requestStream.Close();
                }

                if (responseStream != null)
                {
                    responseStream.Close();
                }

                if (webResponse != null)
                {
                    webResponse.Close();
                }
            }

            // The search covers the whole document, so an error element anywhere in the reply
            // selects the failure branch.
            if (xml.GetElementsByTagName("error").Count == 0)
            {
                XmlNodeList urlsElements = xml.GetElementsByTagName("urls");
                // Each urls element overwrites returnUri, so the last one wins; with none, an
                // empty string is returned.
                for (int j = 0; j < urlsElements.Count; j++)
                {
                    XmlElement urlsElement = urlsElements[j] as XmlElement;
                    XmlElement url = urlsElement.GetElementsByTagName("url")[0] as XmlElement;
                    returnUri = url.InnerText;
                }
            }
            else
            {
                XmlNodeList errorsElements = xml.GetElementsByTagName("errors");
                string errorMessages = string.Empty;
                // Only the first error inside each errors element is collected, one per line.
                for (int j = 0; j < errorsElements.Count; j++)
                {
                    XmlElement errorsElement = errorsElements[j] as XmlElement;
                    XmlElement error = errorsElement.GetElementsByTagName("error")[0] as XmlElement;
                    errorMessages = errorMessages + error.InnerText + Environment.NewLine;
                }

                throw new Exception(string.Format("Could not create a RURL from URL {0} with the provided API Key. Additional information: {1}",
                    longUrl, errorMessages));
            }

            return returnUri;
        }

        public RurlLib()
        {
        }
    }
}
