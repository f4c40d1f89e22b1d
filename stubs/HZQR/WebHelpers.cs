// Stand-in for the maker's helper library HZQR.Common.Common (no registry serves it): the calls that
// the library makes to the platform's other services over HTTP. Each address is a setting of the
// caller's config: Api_Cloud (the cloud web service, SOAP), SocketServiceUrl (the service that
// relays commands to the shops' tills) and CommodityWebAPIUrl (the commodity web API). A missing
// address is answered with a JSON error text, as the files do for Api_Cloud.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Web;
using System.Xml;

namespace HZQR.Common.Common
{
    public static class SoapWSHelper
    {
        private const string ServiceNamespace = "http://tempuri.org/";

        /// <summary>Calls the web service operation with the parameters (SOAP 1.1) and gives the text of its result element.</summary>
        public static string QuerySoapWebServiceString(string url, string methodName, Hashtable parameters)
        {
            var body = new StringBuilder();
            body.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>")
                .Append("<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">")
                .Append("<soap:Body><").Append(methodName).Append(" xmlns=\"").Append(ServiceNamespace).Append("\">");
            if (parameters != null)
                foreach (DictionaryEntry entry in parameters)
                    body.Append('<').Append(entry.Key).Append('>').Append(SecurityElement.Escape(Convert.ToString(entry.Value)))
                        .Append("</").Append(entry.Key).Append('>');
            body.Append("</").Append(methodName).Append("></soap:Body></soap:Envelope>");

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "\"" + ServiceNamespace + methodName + "\"");
            string response = CommonHelper.Send(request, Encoding.UTF8.GetBytes(body.ToString()));

            var document = new XmlDocument();
            document.LoadXml(response);
            XmlNode result = document.GetElementsByTagName(methodName + "Result").Cast<XmlNode>().FirstOrDefault();
            return result != null ? result.InnerText : document.DocumentElement.InnerText;
        }
    }

    public static class CommonHelper
    {
        private static string Missing(string setting)
        {
            return "{\"error\": -1 ,\"msg\": \"The setting " + setting + " is not set.\"}";
        }

        internal static string Send(HttpWebRequest request, byte[] body)
        {
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>Posts the fields as a form (UTF-8) to the address and gives the answer's text.</summary>
        public static string SendPost(string url, NameValueCollection fields)
        {
            var form = string.Join("&", (fields ?? new NameValueCollection()).AllKeys
                .Select(k => HttpUtility.UrlEncode(k) + "=" + HttpUtility.UrlEncode(fields[k])));
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
            return Send(request, Encoding.UTF8.GetBytes(form));
        }

        /// <summary>Asks the socket service to send the command (e.g. a table to download) to the tills of the shops (comma-separated codes).</summary>
        public static string PostCommandToSocketService(string shopCodes, string command, string operateTime)
        {
            string url = ConfigurationManager.AppSettings["SocketServiceUrl"];
            if (string.IsNullOrEmpty(url)) return Missing("SocketServiceUrl");
            return SendPost(url, new NameValueCollection { { "ShopCodes", shopCodes }, { "Command", command }, { "OperateTime", operateTime } });
        }

        /// <summary>Posts a commodity (JSON) of a service area or province to the commodity web API.</summary>
        public static string PostCommodityToWebAPI(string commodityJson, string code, string serverpartId)
        {
            string url = ConfigurationManager.AppSettings["CommodityWebAPIUrl"];
            if (string.IsNullOrEmpty(url)) return Missing("CommodityWebAPIUrl");
            return SendPost(url, new NameValueCollection { { "Commodity", commodityJson }, { "Code", code }, { "Serverpart_ID", serverpartId } });
        }

        /// <summary>Stamps the data version of a table of a service area (and shop, till, business type) in the cloud.</summary>
        public static string SynchroDataVersion(string tableName, string dataVersion, string serverpartCode, string shopCode, string machineCode, string businessType)
        {
            string url = ConfigurationManager.AppSettings["Api_Cloud"];
            if (string.IsNullOrEmpty(url)) return Missing("Api_Cloud");
            return SoapWSHelper.QuerySoapWebServiceString(url, "SetNewDataVersionUpload", new Hashtable
            {
                { "ServerpartCode", serverpartCode }, { "ShopCode", shopCode }, { "MachineCode", machineCode },
                { "FieldName", tableName }, { "DataVersion", dataVersion }, { "BusinessType", businessType }
            });
        }

        /// <summary>Stamps the data version of a table that a whole province shares (its unified data) in the cloud.</summary>
        public static string SynchroUniformDataVersion(string tableName, string dataVersion, string provinceCode, string businessType)
        {
            string url = ConfigurationManager.AppSettings["Api_Cloud"];
            if (string.IsNullOrEmpty(url)) return Missing("Api_Cloud");
            return SoapWSHelper.QuerySoapWebServiceString(url, "SetNewDataVersionUpload", new Hashtable
            {
                { "ProvinceCode", provinceCode }, { "FieldName", tableName }, { "DataVersion", dataVersion }, { "BusinessType", businessType }
            });
        }
    }
}
