/*
 * Builds a two-level revenue tree under a supplied center node: one child per service area found
 * in the table and, when requested, one grandchild per shop short name within that area. Each
 * node's current, month and year totals are column sums taken with DataTable.Compute over the rows
 * matching its filter. Percentage changes of current against each comparison figure are then
 * derived. The table's DefaultView.RowFilter is shared state: it is read when areas are listed and
 * overwritten per area when shops are built, and it is not reset afterwards.
 */
using AlsaRen.Common.Model;
using GARNETO.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class RevenueHelper
    {
        /// <summary>
        /// center.node and center.children must already exist, since the area name type is copied
        /// from center.node and each area is appended to center.children.
        /// </summary>
        public static void BindServerpartYOYQOQ(NestingModel<RevenueYOYQOQModel> center, DataTable dtRevenue, bool ShowShop)
        {
            // Subtracting 1 from current/comparison turns the ratio into a change, so current 120
            // against month 100 gives (1.2 - 1) * 100 = 20.00.
            int lcy = 1;
            // The distinct set spans all four columns, so one id paired with two names yields two
            // area nodes. Rows come from the default view, so any RowFilter already set on it
            // limits which areas appear. Areas are ordered by SERVERPART_INDEX, then
            // SERVERPART_CODE.
            foreach (DataRow lcr in dtRevenue.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_NAME", "SERVERPART_CODE", "SERVERPART_INDEX" }).Select("", "SERVERPART_INDEX,SERVERPART_CODE"))
            {
                // This filter drives every area-level Compute below and is later reused as the
                // base for the shop filters.
                var lcfilter = "SERVERPART_ID = " + lcr[0]?.ToString();
                var lcserverpartid = lcr[0].TryParseToInt();
                var lcserverpartname = lcr[1].ToString();
                var lcnestingmodel = new NestingModel<RevenueYOYQOQModel>
                {
                    node = new RevenueYOYQOQModel
                    {
                        Id = lcserverpartid.ToString(),
                        Name = lcserverpartname,
                        SPREGIONTYPE_NAME = center.node.SPREGIONTYPE_NAME,
                        SERVERPART_ID = lcserverpartid,
                        SERVERPART_NAME = lcserverpartname,
                        CASHPAY_CURR = dtRevenue.Compute("sum(CASHPAY_CURR)", lcfilter).TryParseToDecimal(),
                        TOTALCOUNT_CURR = dtRevenue.Compute("sum(TOTALCOUNT_CURR)", lcfilter).TryParseToDecimal(),
                        TICKETCOUNT_CURR = dtRevenue.Compute("sum(TICKETCOUNT_CURR)", lcfilter).TryParseToDecimal(),
                        CASHPAY_MONTH = dtRevenue.Compute("sum(CASHPAY_MONTH)", lcfilter).TryParseToDecimal(),
                        TOTALCOUNT_MONTH = dtRevenue.Compute("sum(TOTALCOUNT_MONTH)", lcfilter).TryParseToDecimal(),
                        TICKETCOUNT_MONTH = dtRevenue.Compute("sum(TICKETCOUNT_MONTH)", lcfilter).TryParseToDecimal(),
                        CASHPAY_YEAR = dtRevenue.Compute("sum(CASHPAY_YEAR)", lcfilter).TryParseToDecimal(),
                        TOTALCOUNT_YEAR = dtRevenue.Compute("sum(TOTALCOUNT_YEAR)", lcfilter).TryParseToDecimal(),
                        TICKETCOUNT_YEAR = dtRevenue.Compute("sum(TICKETCOUNT_YEAR)", lcfilter).TryParseToDecimal(),
                    },
                    children = new List<NestingModel<RevenueYOYQOQModel>>()
                };
                // Each change is set only when its comparison total is nonzero, which avoids
                // dividing by zero; otherwise the property keeps its default.
                if (lcnestingmodel.node.CASHPAY_MONTH != 0M)
                    lcnestingmodel.node.MOM_YEARASHPAY_MONTH = Math.Round(((lcnestingmodel.node.CASHPAY_CURR / lcnestingmodel.node.CASHPAY_MONTH - lcy) * 100).Value, 2);
                if (lcnestingmodel.node.CASHPAY_YEAR != 0M)
                    lcnestingmodel.node.MOM_YEARASHPAY_YEAR = Math.Round(((lcnestingmodel.node.CASHPAY_CURR / lcnestingmodel.node.CASHPAY_YEAR - lcy) * 100).Value, 2);
                if (lcnestingmodel.node.TOTALCOUNT_MONTH != 0M)
                    lcnestingmodel.node.MOM_TOTALCOUNT_MONTH = Math.Round(((lcnestingmodel.node.TOTALCOUNT_CURR / lcnestingmodel.node.TOTALCOUNT_MONTH - lcy) * 100).Value, 2);
                if (lcnestingmodel.node.TOTALCOUNT_YEAR != 0M)
                    lcnestingmodel.node.MOM_TOTALCOUNT_YEAR = Math.Round(((lcnestingmodel.node.TOTALCOUNT_CURR / lcnestingmodel.node.TOTALCOUNT_YEAR - lcy) * 100).Value, 2);
                if (lcnestingmodel.node.TICKETCOUNT_MONTH != 0M)
                    lcnestingmodel.node.MOM_TICKETCOUNT_MONTH = Math.Round(((lcnestingmodel.node.TICKETCOUNT_CURR / lcnestingmodel.node.TICKETCOUNT_MONTH - lcy) * 100).Value, 2);
                if (lcnestingmodel.node.TICKETCOUNT_YEAR != 0M)
                    lcnestingmodel.node.MOM_TICKETCOUNT_YEAR = Math.Round(((lcnestingmodel.node.TICKETCOUNT_CURR / lcnestingmodel.node.TICKETCOUNT_YEAR - lcy) * 100).Value, 2);
                if (ShowShop)
                {
                    // Restricting the view to this area makes the distinct shop names below come
                    // only from its rows. The filter stays set after this area is done.
                    dtRevenue.DefaultView.RowFilter = lcfilter;
                    // Shops are grouped by short name only, so several shop rows sharing a name
                    // collapse into one node.
                    foreach (DataRow lcrr in dtRevenue.DefaultView.ToTable(true, new string[] { "SHOPSHORTNAME" }).Select("", "SHOPSHORTNAME"))
                    {
                        // Single quotes are doubled to escape them in DataTable expression syntax,
                        // so O'Neil becomes 'O''Neil'.
                        lcfilter = "SERVERPART_ID = " + lcr[0]?.ToString() + " and SHOPSHORTNAME = '" + lcrr[0]?.ToString().Replace("'", "''") + "'";
                        // Joins the SERVERPARTSHOP_ID of every row under this name into a
                        // comma-separated string that becomes the node's Id and SHOPID.
                        var lcshopids = CommonHelper.JoinStrFromDataTable(dtRevenue.Select(lcfilter).CopyToDataTable(), "SERVERPARTSHOP_ID", ",", "");
                        // ShopTrade is taken from the first matching row. ShopCount counts the
                        // distinct ids in the joined string, so "12,12,15" gives 2.
                        var lcshop = new NestingModel<RevenueYOYQOQModel>{
                            node = new RevenueYOYQOQModel
                            {
                                Id = lcshopids,
                                Name = lcrr[0].ToString(),
                                SHOPID = lcshopids,
                                SHOPNAME = lcrr[0].ToString(),
                                SPREGIONTYPE_NAME = center.node.SPREGIONTYPE_NAME,
                                SERVERPART_ID = lcserverpartid,
                                SERVERPART_NAME = lcserverpartname,
                                CASHPAY_CURR = dtRevenue.Compute("sum(CASHPAY_CURR)", lcfilter).TryParseToDecimal(),
                                TOTALCOUNT_CURR = dtRevenue.Compute("sum(TOTALCOUNT_CURR)", lcfilter).TryParseToDecimal(),
                                TICKETCOUNT_CURR = dtRevenue.Compute("sum(TICKETCOUNT_CURR)", lcfilter).TryParseToDecimal(),
                                CASHPAY_MONTH = dtRevenue.Compute("sum(CASHPAY_MONTH)", lcfilter).TryParseToDecimal(),
                                TOTALCOUNT_MONTH = dtRevenue.Compute("sum(TOTALCOUNT_MONTH)", lcfilter).TryParseToDecimal(),
                                TICKETCOUNT_MONTH = dtRevenue.Compute("sum(TICKETCOUNT_MONTH)", lcfilter).TryParseToDecimal(),
                                CASHPAY_YEAR = dtRevenue.Compute("sum(CASHPAY_YEAR)", lcfilter).TryParseToDecimal(),
                                TOTALCOUNT_YEAR = dtRevenue.Compute("sum(TOTALCOUNT_YEAR)", lcfilter).TryParseToDecimal(),
                                TICKETCOUNT_YEAR = dtRevenue.Compute("sum(TICKETCOUNT_YEAR)", lcfilter).TryParseToDecimal(),
                                ShopTrade = dtRevenue.Select(lcfilter)[0]["SHOPTRADE"].TryParseToInt(),
                                ShopCount = lcshopids.Split(',').Distinct().Count(),
                            }
                        };
                        // Merchant fields come from the first row of this shop group that has a
                        // MERCHANTS_ID. When there is none, they keep their defaults.
                        if (dtRevenue.Select(lcfilter + " and MERCHANTS_ID is not null").Length > 0)
                        {
                            var lcmerchants = dtRevenue.Select(lcfilter + " and MERCHANTS_ID is not null")[0];
                            lcshop.node.MERCHANTS_ID = lcmerchants["MERCHANTS_ID"].TryParseToInt();
                            lcshop.node.MERCHANTS_NAME = lcmerchants["MERCHANTS_NAME"].ToString();
                        }
                        // Shop-level changes use the same rule as the area: skip when the
                        // comparison total is zero, otherwise give the percentage rounded to two
                        // places.
                        if (lcshop.node.CASHPAY_MONTH != 0M)
                            lcshop.node.MOM_YEARASHPAY_MONTH = Math.Round(((lcshop.node.CASHPAY_CURR / lcshop.node.CASHPAY_MONTH - lcy) * 100).Value, 2);
                        if (lcshop.node.CASHPAY_YEAR != 0M)
                            lcshop.node.MOM_YEARASHPAY_YEAR = Math.Round(((lcshop.node.CASHPAY_CURR / lcshop.node.CASHPAY_YEAR - lcy) * 100).Value, 2);
                        if (lcshop.node.TOTALCOUNT_MONTH != 0M)
                            lcshop.node.MOM_TOTALCOUNT_MONTH = Math.Round(((lcshop.node.TOTALCOUNT_CURR / lcshop.node.TOTALCOUNT_MONTH - lcy) * 100).Value, 2);
                        if (lcshop.node.TOTALCOUNT_YEAR != 0M)
                            lcshop.node.MOM_TOTALCOUNT_YEAR = Math.Round(((lcshop.node.TOTALCOUNT_CURR / lcshop.node.TOTALCOUNT_YEAR - lcy) * 100).Value, 2);
                        if (lcshop.node.TICKETCOUNT_MONTH != 0M)
                            lcshop.node.MOM_TICKETCOUNT_MONTH = Math.Round(((lcshop.node.TICKETCOUNT_CURR / lcshop.node.TICKETCOUNT_MONTH - lcy) * 100).Value, 2);
                        if (lcshop.node.TICKETCOUNT_YEAR != 0M)
                            lcshop.node.MOM_TICKETCOUNT_YEAR = Math.Round(((lcshop.node.TICKETCOUNT_CURR / lcshop.node.TICKETCOUNT_YEAR - lcy) * 100).Value, 2);
                        lcnestingmodel.children.Add(lcshop);
                    }
                }
                // The area count is the sum of its shop nodes' distinct-id counts, so it is 0 when
                // ShowShop is false and no children were built.
                lcnestingmodel.node.ShopCount = lcnestingmodel.children.Sum(s => s.node.ShopCount);
                // Areas are appended in the sorted order chosen above.
                center.children.Add(lcnestingmodel);
            }

        }

    }
}
