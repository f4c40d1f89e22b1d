/*
 * Turns a list of invoice models into XML by reflecting over their public properties and wraps it,
 * Base64-encoded, in an interface envelope. It sends the envelope to a SOAP service whose client
 * proxy is built and compiled at run time from the WSDL at AppSettings.HXInvoiceUrl. The reply is
 * loaded into a DataSet. Its returnStateInfo row supplies a Base64 returnMessage, decoded into
 * ErrorMsg, and a returnCode where "0000" means success. Both the inner XML and the envelope are
 * logged under a per-day name before the call.
 */
using AlsaRen.Common.Config;
using HZQR.Common;
using Microsoft.CSharp;
using Newtonsoft.Json;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Data;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Services.Description;
using System.Xml;

namespace AlsaRen.Common.GeneralMethod
{
    public class HXInvoiceHelper
    {
        /// <summary>
        /// 推送华兴开票信息
        /// </summary>
        /// <param name="InvoiceList">开票信息集合</param>
        /// <param name="ErrorMsg">返回信息</param>
        /// <returns></returns>
        public static bool SendHXInvoiceInfo(List<Model.HXInvoiceModel> InvoiceList, ref string ErrorMsg)
        {
            // The root element and its class attribute are built first, and every invoice is added
            // under the single COMMON_DJLR_FPTS container.
            XmlDocument dom = new XmlDocument();   //创建空xml文档
            XmlElement RequestInfo = dom.CreateElement("REQUEST_COMMON_DJLR");
            RequestInfo.SetAttribute("class", "REQUEST_COMMON_DJLR");
            dom.AppendChild(RequestInfo);

            XmlElement COMMON_DJLR_FPTS = dom.CreateElement("COMMON_DJLR_FPTS");
            dom.DocumentElement.AppendChild(COMMON_DJLR_FPTS);

            foreach (Model.HXInvoiceModel Invoice in InvoiceList)
            {

                // Each invoice becomes one COMMON_DJLR_FPT element.
                XmlElement COMMON_DJLR_FPT = dom.CreateElement("COMMON_DJLR_FPT");
                COMMON_DJLR_FPT.SetAttribute("class", "COMMON_DJLR_FPT");

                // Element names are the property names, so renaming a model property changes the
                // XML that is sent.
                foreach (PropertyInfo propertyInfo in Invoice.GetType().GetProperties())
                {
                    // COMMON_DJLR_XMXXS is treated as the detail list, and its element is added
                    // even when the list is empty.
                    if (propertyInfo.Name == "COMMON_DJLR_XMXXS")
                    {
                        XmlElement COMMON_DJLR_XMXXS = dom.CreateElement(propertyInfo.Name);
                        //单据明细
                        foreach (Model.HXInvoiceDetailModel DetailItem in Invoice.COMMON_DJLR_XMXXS)
                        {
                            XmlElement COMMON_DJLR_XMXX = dom.CreateElement("COMMON_DJLR_XMXX");
                            COMMON_DJLR_XMXX.SetAttribute("class", "COMMON_DJLR_XMXX");

                            foreach (PropertyInfo DetailInfo in DetailItem.GetType().GetProperties())
                            {
                                // Detail properties follow the same rule as invoice properties: a
                                // value that converts to "" produces no element at all.
                                if (DetailInfo.GetValue(DetailItem).TryParseToString() != "")
                                {
                                    XmlElement Detail = dom.CreateElement(DetailInfo.Name);
                                    Detail.AppendChild(dom.CreateTextNode(DetailInfo.GetValue(DetailItem).TryParseToString()));
                                    COMMON_DJLR_XMXX.AppendChild(Detail);
                                }
                            }

                            COMMON_DJLR_XMXXS.AppendChild(COMMON_DJLR_XMXX);
                        }
                        COMMON_DJLR_FPT.AppendChild(COMMON_DJLR_XMXXS);
                    }
                    else if (propertyInfo.GetValue(Invoice).TryParseToString() != "")
                    {
                        XmlElement Info = dom.CreateElement(propertyInfo.Name);
                        Info.AppendChild(dom.CreateTextNode(propertyInfo.GetValue(Invoice).TryParseToString()));
                        COMMON_DJLR_FPT.AppendChild(Info);
                    }
                }

                COMMON_DJLR_FPTS.AppendChild(COMMON_DJLR_FPT);
            }

            // The yyyyMMdd suffix starts a new log name each day, and the plain inner XML is
            // logged before it is encoded.
            LogUtil.WriteLog(null, dom.InnerXml, DateTime.Now.ToString("yyyyMMdd") + "_SendHXInvoiceInfo");

            //头信息
            string code = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Environment.NewLine +
                        "<interface xmlns=\"\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" + Environment.NewLine +
                        "    <globalInfo>" + Environment.NewLine +
                        "        <version>1.0</version>" + Environment.NewLine +
                        "        <taxpayerId>" + AppSettings.HXTaxpayerId + "</taxpayerId>" + Environment.NewLine + //纳税人识别号
                        "        <interfaceCode>DJLR</interfaceCode>" + Environment.NewLine +
                        "        <authorizationCode>YOUR_AUTHORIZATION_CODE</authorizationCode>" + Environment.NewLine +
                        "    </globalInfo>" + Environment.NewLine +
                        "    <returnStateInfo>" + Environment.NewLine +
                        "        <returnCode>0000</returnCode>" + Environment.NewLine +
                        "        <returnMessage></returnMessage>" + Environment.NewLine +
                        "    </returnStateInfo>" + Environment.NewLine +
                        "    <Data>" + Environment.NewLine +
                        "        <dataDescription>" + Environment.NewLine +
                        "            <zipCode>0</zipCode>" + Environment.NewLine +
                        "            <encryptCode>0</encryptCode>" + Environment.NewLine +
                        "            <codeType>0</codeType>" + Environment.NewLine +
                        "        </dataDescription>" + Environment.NewLine +
                        "        <content>" + CommonHelper.Base64Encode(dom.InnerXml) + "</content>" + Environment.NewLine +
                        "    </Data>" + Environment.NewLine +
                        "</interface>";
            // The envelope carries the inner XML Base64-encoded inside content, along with the
            // taxpayer ID from AppSettings.
            LogUtil.WriteLog(null, code, DateTime.Now.ToString("yyyyMMdd") + "_SendHXInvoiceInfo");

            #region 远程调用华兴
            // The WSDL is downloaded and the proxy compiled again on every call, and nothing here
            // catches a network or parse error.
            WebClient wc = new WebClient();
            //从WSDL抓取服务描述
            string url = AppSettings.HXInvoiceUrl;
            ServiceDescription sd = ServiceDescription.Read(wc.OpenRead(url));
            ServiceDescriptionImporter sdi = new ServiceDescriptionImporter();
            //生成客户端代理类代码
            sdi.ProtocolName = "Soap"; //指定访问协议。
            sdi.Style = ServiceDescriptionImportStyle.Client; //生成客户端代理。
            sdi.CodeGenerationOptions = System.Xml.Serialization.CodeGenerationOptions.GenerateProperties | System.Xml.Serialization.CodeGenerationOptions.GenerateNewAsync;
            sdi.AddServiceDescription(sd, null, null); //添加WSDL文档。
            //使用CodeDom编译客户端代理类
            CodeNamespace cn = new CodeNamespace();   //为代理类添加命名空间
            // This namespace must match the prefix in the type lookup below.
            cn.Name = "TestWebService";

            CodeCompileUnit ccu = new CodeCompileUnit();
            ccu.Namespaces.Add(cn);
            // Import fills the namespace with proxy classes generated from the WSDL.
            sdi.Import(cn, ccu);
            CodeDomProvider csc = CodeDomProvider.CreateProvider("CSharp");
            CompilerParameters cplist = new CompilerParameters();
            cplist.GenerateExecutable = false;
            // The generated proxy code refers to these framework assemblies, so they must be
            // referenced for it to compile.
            cplist.ReferencedAssemblies.Add("System.dll");
            cplist.ReferencedAssemblies.Add("System.XML.dll");
            cplist.ReferencedAssemblies.Add("System.Web.Services.dll");
            cplist.ReferencedAssemblies.Add("System.Data.dll");

            CompilerResults cr = csc.CompileAssemblyFromDom(cplist, ccu);    //编译代理类

            Assembly assembly = cr.CompiledAssembly;

            // With throwOnError set to true, a WSDL without this service type makes GetType throw
            // instead of returning null. ignoreCase is also true.
            Type t = assembly.GetType("TestWebService.IErpInvWebServiceImplService", true, true);   //获取创建实例类型

            // The proxy is created with its parameterless constructor, so it uses the endpoint
            // given in the WSDL.
            object obj = Activator.CreateInstance(t); //动态创建服务实例

            #region 调用方法获取数据
            // The service must expose impSoHeaderInterface with a single string parameter.
            System.Reflection.MethodInfo m = t.GetMethod("impSoHeaderInterface");

            object[] args = new object[1];
            // The whole envelope string is the only argument.
            args.SetValue(code, 0);

            string resultTuple = (string)m.Invoke(obj, args);
            #endregion

            #region 反序列化xml
            XmlDocument xmldoc = new XmlDocument();
            // With a null XmlResolver, the reply is parsed without fetching any external resources
            // it refers to.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(resultTuple);
            DataSet ds = new DataSet();
            // The DataSet infers tables from element names, so the returnStateInfo element becomes
            // a table of that name.
            ds.ReadXml(new XmlNodeReader(xmldoc));
            DataTable dt = ds.Tables["returnStateInfo"];
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                // ErrorMsg is set before the code is checked, so it holds the decoded service
                // message on both success and failure.
                ErrorMsg = Encoding.UTF8.GetString(Convert.FromBase64String(dr["returnMessage"].ToString()));
                if (dr["returnCode"].ToString() == "0000")
                {
                    return true;
                }
            }
            #endregion

            #endregion
            // Reached when returnStateInfo has no rows or returnCode is anything other than
            // "0000".
            return false;
        }
    }
}
