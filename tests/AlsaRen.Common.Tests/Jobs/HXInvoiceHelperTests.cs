/*
 * Sends one invoice with one detail line through SendHXInvoiceInfo and expects a WebException from
 * the call. It then reads only what the call appended to today's log to check the request XML
 * logged before it failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using Xunit;

namespace AlsaRen.Common.Tests
{
    public class HXInvoiceHelperTests
    {
        [Fact]
        public void InvoiceXmlIsBuiltAndLoggedBeforeTheUnreachableServiceFails()
        {
            string file = Path.Combine(LogUtil.LogDirectory, DateTime.Now.ToString("yyyyMMdd") + "_SendHXInvoiceInfo.log");
            // Earlier entries in the day's log are skipped by starting from the file's old length,
            // or from 0 if the file did not exist.
            long before = File.Exists(file) ? new FileInfo(file).Length : 0;
            // A GUID-based number picks out this run's entry.
            string number = "DJ" + Guid.NewGuid().ToString("N");
            var invoices = new List<HXInvoiceModel>
            {
                new HXInvoiceModel { DJH = number, GMF_MC = "buyer", COMMON_DJLR_XMXXS = new List<HXInvoiceDetailModel> { new HXInvoiceDetailModel { XMMC = "coffee", XMJE = 12.5m } } }
            };
            string error = null;
            Assert.ThrowsAny<WebException>(() => HXInvoiceHelper.SendHXInvoiceInfo(invoices, ref error));

            byte[] bytes = File.ReadAllBytes(file);
            string added = Encoding.UTF8.GetString(bytes, (int)before, bytes.Length - (int)before);
            Assert.Contains("<COMMON_DJLR_FPT class=\"COMMON_DJLR_FPT\"><DJH>" + number + "</DJH>", added);
            Assert.Contains("<COMMON_DJLR_XMXX class=\"COMMON_DJLR_XMXX\"><XMMC>coffee</XMMC>", added);
            // The detail never sets GGXH, and the log must not contain that element.
            Assert.DoesNotContain("<GGXH>", added);
            Assert.Contains("<interfaceCode>DJLR</interfaceCode>", added);
        }
    }
}
