/*
 * Loads, saves and updates shop records in HIGHWAY_STORAGE.T_SERVERPARTSHOP.
 * GetServerPartShopNewDetail reads one shop and adds tax and bank data from its merchant. For
 * business regions 1000 or 2000 it also looks for one other valid shop at the same service area
 * and adds it to a business-state list. It then reads history rows from T_RTSERVERPARTSHOP for
 * every id in that list. SynchroServerPartShopNew goes the other way: it writes each list entry
 * back as its own shop row over shared fields, then commits and sends follow-up calls.
 * GetOPServerPartShop uses the same matching but returns only the matched other shop.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ServerpartShopHelper
    {
        /// <summary>
        /// 获取经营户详情
        /// </summary>
        /// <param name="serverPartShopId"></param>
        /// <returns></returns>
        public static ServerPartShopNewModel GetServerPartShopNewDetail(Transaction transaction, int serverPartShopId)
        {
            // Returned with default properties when no row matches the id, so callers always get a
            // non-null model.
            ServerPartShopNewModel model = new ServerPartShopNewModel();

            // Filled only for regions 1000 and 2000; while it stays empty, the lookup for another
            // shop is skipped.
            StringBuilder sbWhere = new StringBuilder();
            // The id is an int, so formatting it straight into the SQL yields only digits.
            string sql = string.Format("SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID = {0} ", serverPartShopId);
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable(sql, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                SERVERPARTSHOPModel spsInfo = new SERVERPARTSHOPModel();
                // BindDataRowToModel fills the full shop model first; the merchant lookup below
                // then overwrites the tax code and the two bank fields.
                BindDataRowToModel(dt.Rows[0], spsInfo);

                // If no merchant is found, the null-conditional sets all three fields to null,
                // replacing whatever the shop row held.
                var coopInfo = COOPMERCHANTSHelper.GetCOOPMERCHANTSDetail(transaction, dt.Rows[0]["SELLER_ID"].TryParseToInt());
                spsInfo.TAXPAYER_IDENTIFYCODE = coopInfo?.TAXPAYER_IDENTIFYCODE;
                spsInfo.BANK_ACCOUNT = coopInfo?.BANK_ACCOUNT;
                spsInfo.BANK_NAME = coopInfo?.BANK_NAME;
                model.ServerPartShop = spsInfo;

                ShopBusinessStateModel shopBusinessModel = new ShopBusinessStateModel();
                // The same row is also bound into the state model, which becomes the first list
                // entry; its BusinessEndDate is one day later than the stored value.
                BindDataRowToModelNew(dt.Rows[0], dt.Columns, shopBusinessModel);
                model.ShopBusinessStateList = new List<ShopBusinessStateModel>() { shopBusinessModel };

                // Only these two regions search for another shop. Other regions return a list with
                // one entry.
                if (model.ServerPartShop.BUSINESS_REGION == 1000 || model.ServerPartShop.BUSINESS_REGION == 2000)
                {
                    if (!string.IsNullOrWhiteSpace(model.ServerPartShop.SHOPSHORTNAME))
                    {
                        // A short name takes priority over brand plus seller. Single quotes are
                        // doubled, so O'Neil is embedded as O''Neil inside the literal.
                        sbWhere.Append(string.Format(" WHERE SERVERPART_ID = {0} \r\n                        AND SHOPSHORTNAME = '{1}'",
                            model.ServerPartShop.SERVERPART_ID, model.ServerPartShop.SHOPSHORTNAME.Replace("'", "''")));
                    }
                    else
                    {
                        // The fallback match needs both brand and seller. If either is null, no
                        // filter is built and the search is skipped.
                        if (model.ServerPartShop.BUSINESS_BRAND != null && model.ServerPartShop.SELLER_ID != null)
                        {
                            sbWhere.Append(string.Format(
                                " WHERE SERVERPART_ID = {0} \r\n                        AND BUSINESS_BRAND = {1} AND SELLER_ID = {2}",
                                 model.ServerPartShop.SERVERPART_ID,
                                model.ServerPartShop.BUSINESS_BRAND, model.ServerPartShop.SELLER_ID
                                ));
                        }
                    }

                    if (sbWhere.Length > 0)
                    {
                        // When present, the trade narrows either kind of match.
                        if (!string.IsNullOrWhiteSpace(model.ServerPartShop.SHOPTRADE))
                        {
                            sbWhere.Append(" AND SHOPTRADE = '" + model.ServerPartShop.SHOPTRADE.Replace("'", "''") + "' ");
                        }
                        // Excludes the shop itself and invalid rows. For shop 15 the clause ends
                        // with "AND ISVALID = 1 AND SERVERPARTSHOP_ID <> 15".
                        sbWhere.Append(" AND ISVALID = 1 AND SERVERPARTSHOP_ID <> " + serverPartShopId + "");

                        sql = $@"SELECT SERVERPARTSHOP_ID,SHOPREGION,SHOPNAME,BUSINESS_TYPE,BUSINESS_STATE,BUSINESS_DATE,BUSINESS_ENDDATE 
                            FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP {sbWhere}";
                        DataTable dtOldSPS = new HIGHWAYPROINST(transaction).ExecuteDataTable(sql, null, 0, 0);
                        // Only the first returned row is used, and the query sets no ORDER BY to
                        // choose it.
                        if (dtOldSPS.Rows.Count > 0)
                        {
                            // A JSON round trip builds an independent copy of the current shop's
                            // state, so editing it leaves the first entry untouched. Fields not
                            // overwritten below, including those whose column is NULL, keep the
                            // current shop's values.
                            ShopBusinessStateModel oldShopBusinessModel = JsonConvert.DeserializeObject<ShopBusinessStateModel>(JsonConvert.SerializeObject(shopBusinessModel));
                            if (!dtOldSPS.Rows[0].IsNull("SERVERPARTSHOP_ID"))
                            {
                                oldShopBusinessModel.ServerPartShopId = dtOldSPS.Rows[0]["SERVERPARTSHOP_ID"].TryParseToInt();
                            }
                            if (!dtOldSPS.Rows[0].IsNull("SHOPREGION"))
                            {
                                oldShopBusinessModel.ShopRegion = dtOldSPS.Rows[0]["SHOPREGION"].TryParseToInt();
                            }
                            if (!dtOldSPS.Rows[0].IsNull("BUSINESS_TYPE"))
                            {
                                oldShopBusinessModel.BusinessType = dtOldSPS.Rows[0]["BUSINESS_TYPE"].TryParseToShort();
                            }
                            if (!dtOldSPS.Rows[0].IsNull("BUSINESS_STATE"))
                            {
                                oldShopBusinessModel.BusinessState = dtOldSPS.Rows[0]["BUSINESS_STATE"].TryParseToShort();
                            }
                            if (!dtOldSPS.Rows[0].IsNull("BUSINESS_DATE"))
                            {
                                oldShopBusinessModel.BusinessDate = dtOldSPS.Rows[0]["BUSINESS_DATE"].TryParseToDateTime();
                            }
                            if (!dtOldSPS.Rows[0].IsNull("BUSINESS_ENDDATE"))
                            {
                                // Shifts the end date by one day, as BindDataRowToModelNew does,
                                // so both entries use the same convention.
                                oldShopBusinessModel.BusinessEndDate = dtOldSPS.Rows[0]["BUSINESS_ENDDATE"].TryParseToDateTime()?.AddDays(1);
                            }
                            // Read without a null check; a DBNull name becomes "".
                            oldShopBusinessModel.ShopName = dtOldSPS.Rows[0]["SHOPNAME"].ToString();
                            model.ShopBusinessStateList.Add(oldShopBusinessModel);
                        }
                    }

                }

                // The list always holds the current shop's id, so the IN clause is never empty;
                // with a second shop it reads like IN (15,22). Rows are grouped by shop, with the
                // latest end date first.
                sql = @"SELECT SERVERPARTSHOP_ID,SHOPNAME,BUSINESS_DATE,BUSINESS_ENDDATE,STAFF_NAME,OPERATE_DATE
                        FROM HIGHWAY_STORAGE.T_RTSERVERPARTSHOP WHERE SERVERPARTSHOP_ID IN (
                        " + string.Join(",", model.ShopBusinessStateList.Select(t => t.ServerPartShopId)) + @") 
                        ORDER BY SERVERPARTSHOP_ID,BUSINESS_ENDDATE DESC";
                DataTable dtRtSps = new HIGHWAYPROINST(transaction).ExecuteDataTable(sql, null, 0, 0);
                if (dtRtSps.Rows.Count > 0)
                {

                    // Left unassigned when no history rows exist. Dates become text such as 3月5日
                    // with the year in front; the end date is shifted one day.
                    model.RtServerPartShopList = dtRtSps.AsEnumerable().Select(
                        t => new RtServerPartShopModel()
                        {
                            ServerPartShopId = t["SERVERPARTSHOP_ID"].TryParseToInt(),
                            ShopName = t["SHOPNAME"].ToString(),
                            BusinessDate = ConvertDatetimeString(t["BUSINESS_DATE"].ToString()),
                            BusinessEndDate = ConvertDatetimeString(t["BUSINESS_ENDDATE"].ToString(), 1),
                            StaffName = t["STAFF_NAME"].ToString(),
                            OperateDate = t["OPERATE_DATE"].ToString(),
                        }
                        ).ToList();
                }
            }
            return model;
        }

        /// <summary>
        /// 行数据绑定
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="columns"></param>
        /// <param name="model"></param>
        public static void BindDataRowToModelNew(DataRow dr, DataColumnCollection columns, ShopBusinessStateModel model)
        {
            // Each field is set only when its column exists, so the method works with partial
            // SELECT results. Numeric and date fields also skip DBNull and keep their previous
            // value. String fields turn DBNull into "".
            if (columns.Contains("SERVERPARTSHOP_ID") && !dr.IsNull("SERVERPARTSHOP_ID"))
            {
                model.ServerPartShopId = dr["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            if (columns.Contains("SERVERPART_ID") && !dr.IsNull("SERVERPART_ID"))
            {
                model.ServerPartId = dr["SERVERPART_ID"].TryParseToInt();
            }
            if (columns.Contains("SERVERPART_NAME"))
            {
                model.ServerPartName = dr["SERVERPART_NAME"].ToString();
            }
            if (columns.Contains("SERVERPART_CODE"))
            {
                model.ServerPartCode = dr["SERVERPART_CODE"].ToString();
            }
            if (columns.Contains("SELLER_ID") && !dr.IsNull("SELLER_ID"))
            {
                model.SellerId = dr["SELLER_ID"].TryParseToInt();
            }
            if (columns.Contains("SELLER_NAME"))
            {
                model.SellerName = dr["SELLER_NAME"].ToString();
            }
            if (columns.Contains("TAXPAYER_IDENTIFYCODE"))
            {
                model.TaxPayerIdEntityCode = dr["TAXPAYER_IDENTIFYCODE"].ToString();
            }
            if (columns.Contains("BANK_ACCOUNT"))
            {
                model.BankAccount = dr["BANK_ACCOUNT"].ToString();
            }
            if (columns.Contains("BANK_NAME"))
            {
                model.BankName = dr["BANK_NAME"].ToString();
            }
            if (columns.Contains("BUSINESS_BRAND") && !dr.IsNull("BUSINESS_BRAND"))
            {
                model.BusinessBrand = dr["BUSINESS_BRAND"].TryParseToShort();
            }
            if (columns.Contains("TOPPERSON_MOBILE"))
            {
                model.TopPersonMobile = dr["TOPPERSON_MOBILE"].ToString();
            }
            if (columns.Contains("TOPPERSON_MOBILE"))
            {
                model.TopPersonMobile = dr["TOPPERSON_MOBILE"].ToString();
            }
            if (columns.Contains("TOPPERSON"))
            {
                model.TopPerson = dr["TOPPERSON"].ToString();
            }
            if (columns.Contains("LINKMAN"))
            {
                model.LinkMan = dr["LINKMAN"].ToString();
            }
            if (columns.Contains("LINKMAN_MOBILE"))
            {
                model.LinkManMobile = dr["LINKMAN_MOBILE"].ToString();
            }
            if (columns.Contains("SHOPTRADE"))
            {
                model.ShopTrade = dr["SHOPTRADE"].ToString();
            }
            if (columns.Contains("BUSINESS_TRADE"))
            {
                model.BusinessTrade = dr["BUSINESS_TRADE"].ToString();
            }
            if (columns.Contains("BRAND_NAME"))
            {
                model.BrandName = dr["BRAND_NAME"].ToString();
            }
            if (columns.Contains("SHOPSHORTNAME"))
            {
                model.ShopShortName = dr["SHOPSHORTNAME"].ToString();
            }
            if (columns.Contains("SERVERPARTSHOP_DESC"))
            {
                model.ServerPartShopDesc = dr["SERVERPARTSHOP_DESC"].ToString();
            }
            if (columns.Contains("ISVALID") && !dr.IsNull("ISVALID"))
            {
                model.IsValid = dr["ISVALID"].TryParseToInt();
            }
            if (columns.Contains("SALEAMOUNT_LIMIT") && !dr.IsNull("SALEAMOUNT_LIMIT"))
            {
                model.SaleAmountLimit = dr["SALEAMOUNT_LIMIT"].TryParseToInt();
            }
            if (columns.Contains("SALECOUNT_LIMIT") && !dr.IsNull("SALECOUNT_LIMIT"))
            {
                model.SaleCountLimit = dr["SALECOUNT_LIMIT"].TryParseToInt();
            }
            if (columns.Contains("RECORD_DISCOUNT") && !dr.IsNull("RECORD_DISCOUNT"))
            {
                model.RecordDiscount = dr["RECORD_DISCOUNT"].TryParseToShort();
            }
            if (columns.Contains("BUSINESS_REGION") && !dr.IsNull("BUSINESS_REGION"))
            {
                model.BusinessRegion = dr["BUSINESS_REGION"].TryParseToShort();
            }
            if (columns.Contains("SHOPREGION") && !dr.IsNull("SHOPREGION"))
            {
                model.ShopRegion = dr["SHOPREGION"].TryParseToShort();
            }
            if (columns.Contains("SHOPNAME"))
            {
                model.ShopName = dr["SHOPNAME"].ToString();
            }
            if (columns.Contains("BUSINESS_TYPE") && !dr.IsNull("BUSINESS_TYPE"))
            {
                model.BusinessType = dr["BUSINESS_TYPE"].TryParseToShort();
            }
            if (columns.Contains("BUSINESS_STATE") && !dr.IsNull("BUSINESS_STATE"))
            {
                model.BusinessState = dr["BUSINESS_STATE"].TryParseToShort();
            }
            if (columns.Contains("BUSINESS_DATE") && !dr.IsNull("BUSINESS_DATE"))
            {
                model.BusinessDate = dr["BUSINESS_DATE"].TryParseToDateTime();
            }
            if (columns.Contains("BUSINESS_ENDDATE") && !dr.IsNull("BUSINESS_ENDDATE"))
            {
                // The stored end date moves forward one day at the same time of day, for example
                // the 10th becomes the 11th.
                model.BusinessEndDate = dr["BUSINESS_ENDDATE"].TryParseToDateTime()?.AddDays(1);
            }
            if (columns.Contains("SHOPCODE"))
            {
                model.ShopCode = dr["SHOPCODE"].ToString();
            }
        }

        /// <summary>
        /// 日期格式转换
        /// </summary>
        /// <param name="datetimeString"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public static string ConvertDatetimeString(string datetimeString,int day = 0)
        {
            // Null, empty or whitespace input returns "". Because DBNull.ToString() gives "", null
            // database dates come out empty.
            if (!string.IsNullOrWhiteSpace(datetimeString))
            {
                // DateTime.Parse throws FormatException on unparsable text and depends on the
                // current culture. With day = 1, a March 31 value becomes 4月1日 with the year in
                // front. Month and day are not zero-padded.
                DateTime curTime = DateTime.Parse(datetimeString).AddDays(day);
                return string.Format("{0}年{1}月{2}日", curTime.Year, curTime.Month, curTime.Day);
            }
            else
                return "";
        }


        /// <summary>
        /// 更新经营户状态
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool ServerPartShopNewSaveState(Transaction transaction, ServerPartShopStateModel model)
        {
            // A null model returns false.
            if (model != null)
            {
                // Only states 1000, 2000 and 3000 are accepted. Any other value returns false
                // before the database is touched.
                if (model?.BusinessState != 1000 &&
                    model?.BusinessState != 2000 &&
                    model?.BusinessState != 3000)
                {
                    return false;
                }
                else
                {
                    // An unknown shop id falls through and returns false.
                    var spsModel = GetSERVERPARTSHOPDetail(transaction, model.ServerPartShopId);
                    if (spsModel != null)
                    {
                        // Only BUSINESS_STATE changes; the rest of the loaded record is passed
                        // back as read. The result of SynchroSERVERPARTSHOP is returned, and this
                        // method itself does not commit.
                        spsModel.BUSINESS_STATE = model.BusinessState.TryParseToShort();
                        return SynchroSERVERPARTSHOP(transaction, spsModel);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 同步修改经营户新
        /// </summary>
        /// <returns></returns>
        public static bool SynchroServerPartShopNew(Transaction transaction, ServerPartShopNewModel model)
        {
            // Returns false when the model or its shop is null; a null state list also returns
            // false.
            if (model?.ServerPartShop != null)
            {
                if (model.ShopBusinessStateList != null)
                {
                    string shopCode = string.Empty;
                    #region 保存数据
                    // Clears the per-shop fields on the shared template, so each copy below gets
                    // them only from its own list entry.
                    model.ServerPartShop.SHOPREGION = null;
                    model.ServerPartShop.SHOPNAME = "";
                    model.ServerPartShop.SHOPCODE = "";
                    model.ServerPartShop.BUSINESS_DATE = null;
                    model.ServerPartShop.BUSINESS_ENDDATE = null;
                    model.ServerPartShop.BUSINESS_TYPE = null;
                    model.ServerPartShop.BUSINESS_STATE = null;
                        // Each entry is saved as a separate row. The result of each save is
                        // ignored, so the method returns true whatever the individual saves
                        // return. An empty list saves nothing but still returns true.
                        foreach (var item in model.ShopBusinessStateList)
                    {
                        // A JSON round trip gives each entry its own copy, so changes made for one
                        // entry never leak into the next.
                        var spsInfo = JsonConvert.DeserializeObject<SERVERPARTSHOPModel>(JsonConvert.SerializeObject(model.ServerPartShop));
                        spsInfo.SERVERPARTSHOP_ID = item.ServerPartShopId;
                        spsInfo.SHOPREGION = item.ShopRegion;
                        spsInfo.SHOPNAME = item.ShopName;
                        spsInfo.SHOPCODE = item.ShopCode;
                        spsInfo.BUSINESS_DATE = item.BusinessDate;
                        spsInfo.BUSINESS_ENDDATE = item.BusinessEndDate;
                        spsInfo.BUSINESS_TYPE = item.BusinessType;
                        spsInfo.BUSINESS_STATE = item.BusinessState;
                        SynchroSERVERPARTSHOP(transaction, spsInfo);

                        // Overwritten on every qualifying pass, so the last entry that has a shop
                        // code wins. The value is the service-area code followed by that shop
                        // code.
                        if (!string.IsNullOrWhiteSpace(model.ServerPartShop.SHOPTRADE)&&
                            !string.IsNullOrWhiteSpace(spsInfo.SHOPCODE))
                        {
                            shopCode = model.ServerPartShop.SERVERPART_CODE + spsInfo.SHOPCODE;
                        }
                    }
                    // The notice, the commit and the statistics run only when the template has an
                    // id. Otherwise the saves remain uncommitted in the caller's transaction, and
                    // true is still returned.
                    if (model.ServerPartShop.SERVERPARTSHOP_ID != null)
                    {
                        #region 通知手机端
                        if (!string.IsNullOrWhiteSpace(shopCode))
                        {
                            // The socket notice goes out before the commit; if it throws, nothing
                            // is committed here.
                            CommonHelper.PostCommandToSocketService(shopCode,
                            ((int)WebSocketEnum.DownloadTable.门店表).ToString(),
                            model.ServerPartShop.OPERATE_DATE.ToString());
                        }
                        #endregion
                        //提交更改
                        transaction.Commit();
                        #region 定时器启动统计
                        // Starts the statistics run for the previous day after the commit has
                        // succeeded.
                        CommonHelper.RecordShopCount(model.ServerPartShop.SERVERPART_ID.ToString(),
                            DateTime.Now.AddDays(-1).ToShortDateString());
                        #endregion
                    }
                
                    return true;
                    #endregion
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// 对公经营户信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverPartShopId"></param>
        /// <returns></returns>
        public static SERVERPARTSHOPModel GetOPServerPartShop(Transaction transaction, int serverPartShopId)
        {
            // Stays empty when the shop is missing, is outside regions 1000 and 2000, has no match
            // criteria, or has no matching other shop. Otherwise it holds that other shop, not the
            // requested one.
            SERVERPARTSHOPModel model = new SERVERPARTSHOPModel();

            StringBuilder sbWhere = new StringBuilder();
            string sql = string.Format("SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID = {0}", serverPartShopId);
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable(sql, null, 0, 0);
            if (dt.Rows.Count > 0)
            {
                SERVERPARTSHOPModel spsInfo = new SERVERPARTSHOPModel();
                BindDataRowToModel(dt.Rows[0], spsInfo);

                // Uses the same matching as GetServerPartShopNewDetail, without the merchant
                // lookup or the one-day date shift.
                if (spsInfo.BUSINESS_REGION == 1000 || spsInfo.BUSINESS_REGION == 2000)
                {
                    if (!string.IsNullOrWhiteSpace(spsInfo.SHOPSHORTNAME))
                    {
                        sbWhere.Append(string.Format(" WHERE SERVERPART_ID = {0} \r\n                        AND SHOPSHORTNAME = '{1}'",
                            spsInfo.SERVERPART_ID, spsInfo.SHOPSHORTNAME.Replace("'", "''")));
                    }
                    else
                    {
                        if (spsInfo.BUSINESS_BRAND != null && spsInfo.SELLER_ID != null)
                        {
                            sbWhere.Append(string.Format(
                                " WHERE SERVERPART_ID = {0} \r\n                        AND BUSINESS_BRAND = {1} AND SELLER_ID = {2}",
                                spsInfo.SERVERPART_ID, spsInfo.BUSINESS_BRAND, spsInfo.SELLER_ID
                                ));
                        }
                    }

                    if (sbWhere.Length > 0)
                    {
                        if (!string.IsNullOrWhiteSpace(spsInfo.SHOPTRADE))
                        {
                            sbWhere.Append(" AND SHOPTRADE = '" + spsInfo.SHOPTRADE.Replace("'", "''") + "' ");
                        }
                        sbWhere.Append(" AND ISVALID = 1 AND SERVERPARTSHOP_ID <> " + serverPartShopId + "");

                        // SELECT * lets BindDataRowToModel fill the complete record of the first
                        // matching row.
                        sql = $"SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP {sbWhere}";
                        DataTable dtOldSPS = new HIGHWAYPROINST(transaction).ExecuteDataTable(sql, null, 0, 0);
                        if (dtOldSPS.Rows.Count > 0)
                        {
                            BindDataRowToModel(dtOldSPS.Rows[0], model);
                        }
                    }

                }
            }
            return model;
        }
    }
}
