/*
 * Static helpers for a service-area merchant platform. They cache owner-unit and WeChat app
 * records in Redis, query sellers, images and area codes with hand-built Oracle SQL, roll up daily
 * revenue, and store base64 images on disk with one database row per file. Most methods take the
 * caller's Transaction and pass it to business entity classes whose ExecuteDataTable or
 * FillDataTable run the SQL, and none of them commits. The revenue helpers chain:
 * GetBusinessBrandList's table feeds GetBusinessList(BrandTable, details), whose result feeds
 * GetBusinessList(BusinessTable). Its columns also match what GetServerpartRevenue(DataTable)
 * reads. Several members read HttpContext.Current, so they need a live web request.
 */
using HZQR.Common;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System.Web;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using AlsaRen.Common.Model;
using System.IO;
using System.Text.RegularExpressions;
using IMAGE = SuperMap.RealEstate.Coop.Merchant.Business.IMAGE;

namespace AlsaRen.Common
{
    /// <summary>
    /// Holds only static members, so it keeps no per-instance state; the two configuration fields
    /// below are the only shared state, and they are read once when the type is first used.
    /// </summary>
    public class Base
    {
        #region ====属性方法====

        /// <summary>
        /// Prefix for relative IMAGE_PATH values in both GetImgUrl overloads. The setting must
        /// exist: on a missing key, ToString on null throws during type initialization, and then
        /// every member of Base fails.
        /// </summary>
        protected static string _CoopMerchantUrl = ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();
        /// <summary>
        /// Base URL put before IMAGE_PATH in the upload methods. No ToString here, so a missing key
        /// leaves null, and the concatenation then yields just the path.
        /// </summary>
        protected static string _AlsaRenPlatformApiUrls = ConfigurationManager.AppSettings["AlsaRenPlatformApiUrls"];

        /// <summary>
        /// 业主单位
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ownerUnitId"></param>
        /// <returns></returns>
        public static OwnerUnit GetOwnerUnitInfo(Transaction transaction,int ownerUnitId)
        {
            string ownerUnit = ownerUnitId.ToString();
            // Cache lookup in Redis database 5, hash "OwnerUnit", with the id as the field; a hit
            // skips the database entirely.
            OwnerUnit ownerUnitInfo = Redis.HashGet<OwnerUnit>(5, "OwnerUnit", ownerUnit);
            if (ownerUnitInfo == null)
            {
                ownerUnitInfo = new OwnerUnit();

                OWNERUNIT ownerU = new OWNERUNIT(transaction);
                ownerU.OWNERUNIT_ID = ownerUnitId;
                // Select loads the row by the primary key set just above and reports whether it
                // was found.
                if (ownerU.Select())
                {
                    ownerUnitInfo.ownerUnitId = ownerU.OWNERUNIT_ID.TryParseToInt();
                    ownerUnitInfo.ownerName = ownerU.OWNERUNIT_NAME;
                    ownerUnitInfo.provinceCode = ownerU.PROVINCE_CODE.TryParseToInt();
                    ownerUnitInfo.isSupportPoint = ownerU.ISSUPPORTPOINT.TryParseToInt();

                    // Only a found row is cached. For an unknown id the method returns an empty
                    // OwnerUnit, never null, and the next call queries the database again.
                    Redis.HashSet(5, "OwnerUnit", ownerUnit, ownerUnitInfo);
                }
            }
            return ownerUnitInfo;
        }

        /// <summary>
        /// 微信App信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="wechatAppAppId"></param>
        /// <returns></returns>
        public static WeChatAppSign GetWechatAppSignInfo(Transaction transaction, string wechatAppAppId)
        {
            string wechatAppSign = wechatAppAppId;
            // Same cache-aside pattern as GetOwnerUnitInfo, but in the "WechatApp" hash and keyed
            // by the app id string rather than a numeric id.
            WeChatAppSign wxAppSignInfo = Redis.HashGet<WeChatAppSign>(5, "WechatApp", wechatAppSign);
            if (wxAppSignInfo == null)
            {
                wxAppSignInfo = new WeChatAppSign();

                WECHATAPPSIGN wechatAppSignInfo = new WECHATAPPSIGN(transaction);
                wechatAppSignInfo.AddSearchParameter("WECHATAPP_APPID", wechatAppAppId);
                // Search filters on the app id parameter added above; if nothing matches, an empty
                // WeChatAppSign is returned and nothing is cached.
                if (wechatAppSignInfo.Search())
                {
                    wxAppSignInfo.weChatAppSignId = wechatAppSignInfo.WECHATAPPSIGN_ID.TryParseToInt();
                    wxAppSignInfo.weChatAppSignName = wechatAppSignInfo.WECHATAPPSIGN_NAME;
                    wxAppSignInfo.weChatAppSignAppId = wechatAppSignInfo.WECHATAPP_APPID;
                    wxAppSignInfo.wechatAppAppSecret = wechatAppSignInfo.WECHATAPP_APPSECRET;
                    wxAppSignInfo.ownerUnitId = wechatAppSignInfo.OWNERUNIT_ID.TryParseToInt();
                    wxAppSignInfo.weChatPublicSignId = wechatAppSignInfo.WECHATPUBLICSIGN_ID.TryParseToInt();

                    Redis.HashSet(5, "WechatApp", wechatAppSign, wxAppSignInfo);
                }
            }
            return wxAppSignInfo;
        }

        /// <summary>
        /// 根据查询条件取得服务商店铺信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="totalCount"></param>
        /// <param name="serverpartId"></param>
        /// <param name="scancodeOrder"></param>
        /// <param name="isShow"></param>
        /// <param name="sorts"></param>
        /// <param name="rn"></param>
        /// <param name="rowNum"></param>
        /// <returns></returns>
        public static DataTable SellerList(Transaction transaction, ref int totalCount,
            string provinceCode = "", int? serverpartId = null, int? scancodeOrder = null, int? isShow = null, string sorts = "SELLER_INDEX ASC,SELLER_NAME ASC",
            int? rn = null, int? rowNum = null)
        {
            // Conditions are appended as " AND ..." fragments, so an empty string adds nothing to
            // either query below.
            string where = "";
            // The sort text goes into ORDER BY as raw SQL, so anything that is not a plain column
            // list falls back to the default ordering.
            if (!IsOrderByList(sorts))
            {
                sorts = "SELLER_INDEX ASC,SELLER_NAME ASC";
            }
            #region 拼接 where部分条件语句
            // The province code is a string and goes inside quotes, with single quotes doubled;
            // the integer filters below need no quoting.
            if (!string.IsNullOrEmpty(provinceCode))
            {
                where += " AND A.PROVINCE_CODE = '" + provinceCode.Replace("'", "''") + "'";
            }
            if (serverpartId.HasValue)
            {
                where += " AND A.SERVERPART_ID = " + serverpartId;
            }
            if (scancodeOrder.HasValue)
            {
                where += " AND B.SCANCODE_ORDER = " + scancodeOrder;
            }
            if (isShow.HasValue)
            {
                where += " AND B.ISSHOW = " + isShow;
            }
            #endregion

            #region 服务商查询总数
            // Total for paging; it is run before the page query and written to the ref parameter
            // whatever the page size.
            string sqlCount = $@"
                SELECT
                    Count(0) AS Count
                FROM MOBILESERVICE_PLATFORM.T_SERVERPARTSELLER A
                WHERE  A.ISVALID= 1 AND A.ISSHOW = 1 {where}";
            DataTable dt = new SERVERPARTSHOP(transaction).ExecuteDataTable(sqlCount);
            // A COUNT query always returns exactly one row, so Rows[0] is present even when
            // nothing matches.
            totalCount = dt.Rows[0]["Count"].TryParseToInt();
            #endregion

            #region 服务商店铺查询语句拼接
            // A seller can have several shops in table B, so the rows are grouped per seller, and
            // MAX picks one SCANCODE_ORDER for the group. SELLER_SCORE defaults to 5 when null and
            // is rounded to one decimal.
            string sql = $@"
                SELECT
                    A.SELLER_ID,A.SELLER_NAME,A.SELLER_TELEPHONE,SELLER_INDEX,
                    Round(NVL(SELLER_SCORE, 5), 1) AS SELLER_SCORE,
                    A.SERVERPART_ID,A.PROVINCE_CODE,SERVERPARTSHOP_IDS,
                    A.COMMENT_COUNT,A.SHOPTRADE,
                    MAX(B.SCANCODE_ORDER) AS SCANCODE_ORDER,
                    A.MONTHLYSALES,A.CASHPAY,A.PERCAPITA,ISSHOW,SELF_COMMENT
                FROM MOBILESERVICE_PLATFORM.T_SERVERPARTSELLER A,MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP B
                WHERE A.PROVINCE_CODE = B.PROVINCE_CODE AND A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.SELLER_ID = B.SELLER_ID AND A.ISVALID= 1 AND A.ISSHOW = 1 {where}
                GROUP BY SHOW_HOME,SHOW_HOME_INDEX,SELLER_INDEX,
                    A.SELLER_ID,A.SELLER_NAME,A.SELLER_TELEPHONE,
                    A.SELLER_ADDRESS,SELLER_DESC,A.BUS_STARTDATE,SELLER_SCORE,
                    A.SERVERPART_ID,A.PROVINCE_CODE,SERVERPARTSHOP_IDS,A.COMMENT_COUNT,A.SHOPTRADE,
                    A.MONTHLYSALES,A.CASHPAY,A.PERCAPITA,ISSHOW,SELF_COMMENT
                ORDER BY {sorts}";
            #endregion

            #region 分页
            // Oracle ROWNUM paging: rowNum is the last row kept, inclusive, and rn is how many
            // rows are skipped. For example rn=20 and rowNum=30 return rows 21 to 30. Paging is
            // applied only when both are given; otherwise every row is returned.
            if (rn.HasValue && rowNum.HasValue)
            {
                sql = $@"
                    SELECT * FROM (
                        SELECT ROWNUM RN,N.* FROM ({sql}) N   WHERE ROWNUM<={rowNum} 
                    ) M WHERE M.RN>{rn}";
            }
            #endregion

            return new SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
        }

        /// <summary>
        /// 判断排序语句是否仅由列名及排序方向组成
        /// </summary>
        /// <param name="sorts"></param>
        /// <returns></returns>
        private static bool IsOrderByList(string sorts)
        {
            // Null, empty or blank input is rejected, which makes SellerList use its default sort.
            if (string.IsNullOrWhiteSpace(sorts))
            {
                return false;
            }
            foreach (string item in sorts.Split(','))
            {
                // Each comma-separated item must be a column name, optionally table-qualified,
                // optionally followed by ASC or DESC and NULLS FIRST or LAST. For example
                // "A.SELLER_NAME DESC" passes, while "1=1" or anything with brackets or quotes
                // fails the whole list.
                if (!Regex.IsMatch(item, @"^\s*[A-Za-z_][A-Za-z0-9_$#]*(\.[A-Za-z_][A-Za-z0-9_$#]*)?(\s+(ASC|DESC))?(\s+NULLS\s+(FIRST|LAST))?\s*$", RegexOptions.IgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 服务商店铺信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="sellerId"></param>
        /// <returns></returns>
        public static SERVERPARTSELLER SellerDetail(Transaction transaction, int sellerId)
        {
            // Returns the entity even when no row exists; the Select result is ignored, so callers
            // cannot tell a missing seller from this return value.
            SERVERPARTSELLER sellerInfo = new SERVERPARTSELLER(transaction);

            sellerInfo.SELLER_ID = sellerId;
            sellerInfo.Select();

            return sellerInfo;
        }

        /// <summary>
        /// 获取服务区编码对应业主单位编码
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverparCode"></param>
        /// <returns></returns>
        public static int GetOwnerUnitId(Transaction transaction, string serverparCode)
        {
            // Zero is the value returned both when no row matches and when the query throws.
            int ownerUnitId = 0;

            try
            {
                // Joins across a database link to the owner-unit table and keeps only owners whose
                // OWNERUNIT_NATURE is 1000. If several match, the first row returned wins.
                string sql = $@"
                    SELECT 
                        A.OWNERUNIT_ID 
                    FROM 
                        MOBILESERVICE_PLATFORM.T_OWNERSERVERPART A,COOP_MERCHANT.T_OWNERUNIT@CM B
                    WHERE 
                        A.OWNERUNIT_ID = B.OWNERUNIT_ID AND B.OWNERUNIT_NATURE = 1000 AND 
                        A.SERVERPART_CODE='{serverparCode?.Replace("'", "''")}'";
                DataTable dt = new OWNERSERVERPART(transaction).ExecuteDataTable(sql);
                // A row whose OWNERUNIT_ID is null is treated like no row, so the result stays 0.
                if (dt.Rows.Count > 0 && dt.Rows[0][0] != DBNull.Value)
                {
                    ownerUnitId = dt.Rows[0]["OWNERUNIT_ID"].TryParseToInt();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the area code and swallowed, so callers only ever see 0.
                ErrorLogHelper.Write(ex, "Base", "查询服务区编码对应业主单位" + serverparCode);
            }

            return ownerUnitId;
        }

        /// <summary>
        /// 根据省份编码获取服务区编码集
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <returns></returns>
        public static List<string> GetServerpartCodebyProvinceCode(Transaction transaction, string ProvinceCode)
        {
            List<string> serverparts = new List<string>();
            // Returns codes in database order; a null province code turns into an empty quoted
            // string and matches nothing unless such rows exist.
            foreach (DataRow dr in new SERVERPART(transaction).FillDataTable("WHERE PROVINCE_CODE = '" + ProvinceCode?.Replace("'", "''") + "'").Rows)
            {
                serverparts.Add(dr["SERVERPART_CODE"].ToString());
            }
            return serverparts;
        }

        /// <summary>
        /// 图片集
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static DataTable ImageList(Transaction transaction, string tableName)
        {
            // Every image row of one source table is loaded; callers pick rows per record with
            // GetImgUrl or GetImgUrls, which avoids a query per record.
            return new IMAGE(transaction).FillDataTable("WHERE TABLE_NAME = '" + tableName?.Replace("'", "''") + "'");
        }

        /// <summary>
        /// 获取图片地址
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableId">id</param>
        /// <param name="imageType">类型 1签约图片 2场地图片 3规划图</param>
        /// <returns></returns>
        public static string GetImgUrl(DataTable dt, int tableId, int imageType)
        {
            string url = "";
            // DataTable.Select filters the preloaded rows in memory; both values are integers, so
            // no quoting is needed.
            DataRow[] drs = dt.Select(@"TABLE_ID = " + tableId + " AND IMAGE_TYPE = " + imageType);
            if (drs.Length > 0)
            {
                // Only the first match is used; it returns an empty string when there is no image,
                // never the bare prefix.
                url = _CoopMerchantUrl + drs[0]["IMAGE_PATH"].TryParseToString();
            }
            return url;
        }

        /// <summary>
        /// 获取烟店图片
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="tableName">表名</param>
        /// <param name="tableId">表 ID</param>
        /// <returns></returns>
        public static string GetImgUrl(Transaction transaction, string tableName, int tableId)
        {
            string url = "";
            // Queries the database directly for one record's images instead of filtering a
            // preloaded table.
            DataTable dt = new IMAGE(transaction).FillDataTable("WHERE TABLE_ID = " + tableId + " AND TABLE_NAME = '" + tableName?.Replace("'", "''") + "'");
            if (dt.Rows.Count > 0)
            {
                // The first row wins; with no row the result is an empty string.
                url = _CoopMerchantUrl + dt.Rows[0]["IMAGE_PATH"]?.ToString();
            }
            return url;
        }

        /// <summary>
        /// 返回图片地址
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableId"></param>
        /// <param name="imageType"></param>
        /// <returns></returns>
        public static List<ImagePath> GetImgUrls(DataTable dt, int tableId, int? imageType = null)
        {
            // Without imageType, every image of the record is returned regardless of type.
            string sql = "TABLE_ID = " + tableId;
            if (imageType.HasValue)
                sql += " AND IMAGE_TYPE = " + imageType;
            DataRow[] drs = dt.Select(sql);
            List<ImagePath> imgs = new List<ImagePath>();
            foreach (DataRow dr in drs)
            {
                ImagePath imgPath = new ImagePath();
                // Uses the stored IMAGE_URL as it is, unlike GetImgUrl, which builds the URL from
                // the prefix and IMAGE_PATH.
                imgPath.ImagPath = dr["IMAGE_URL"].ToString();
                imgs.Add(imgPath);
            }
            return imgs;
        }

        /// <summary>
        /// 调用本站接口并解析返回结果
        /// </summary>
        /// <param name="ActionName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static Result PiccAction(string ActionName, string parameters)
        {
            string localUrl = HttpContext.Current.Request.Url.ToString();
            string host = HttpContext.Current.Request.Url.Host.ToString();
            string port = HttpContext.Current.Request.Url.Port.ToString();
            // The text before the first colon of the full URL is the scheme, such as http or
            // https.
            string HTTP = localUrl.Substring(0, localUrl.IndexOf(":"));

            string url = HTTP + "://" + host + ":" + port + "/" + ActionName;
            // The parameters are sent as the POST body and are also appended to the URL, so
            // parameters must already be a query string that fits after ActionName.
            string json = HttpUtil.HttpUrlPost(parameters, url + parameters);
            Result result = new Result();
            JObject jo = new JObject();
            // On a reply that is not JSON, or lacks the fields, the error is logged with the
            // request and the raw reply, and a default Result is returned.
            try
            {
                jo = JObject.Parse(json);
                result.Result_Code = jo["Result_Code"].TryParseToInt();
                result.Result_Desc = jo["Result_Desc"].TryParseToString();
            }
            catch (Exception ex)
            {
                ErrorLogHelper.Write(ex, "接口【PiccAction】", "请求参数：" + parameters + "||" + json);
            }
            return result;
        }
        #endregion

        #region 收益统计
        /// <summary>
        /// 品牌商家收益
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="staticticsTime"></param>
        /// <param name="serverpartId"></param>
        /// <param name="businessType"></param>
        /// <param name="bussinessBrand"></param>
        /// <returns></returns>
        public static DataTable GetBusinessBrandList(Transaction transaction, DateTime staticticsTime, int? serverpartId = null, string businessType = null, string bussinessBrand = null)
        {
            string where = "";
            string dwhere = "";
            // DateTime.MinValue means no date filter. Otherwise the range covers the whole
            // calendar day of staticticsTime, from midnight up to but not including the next
            // midnight, whatever the time part.
            if (staticticsTime != DateTime.MinValue)
            {
                dwhere += " AND B.ENDACCOUNT_DATE >= TO_DATE('" + staticticsTime.ToString("yyyy/MM/dd") + "','YYYY/MM/DD') AND B.ENDACCOUNT_DATE < TO_DATE('" + staticticsTime.ToString("yyyy/MM/dd") + "','YYYY/MM/DD') + 1";
            }
            if (serverpartId != null)
            {
                where += " AND A.SERVERPART_ID = " + serverpartId;
            }
            // A comma list becomes an IN list: "10,20" becomes IN ('10','20'). Quotes are doubled
            // first, so the quotes added for the commas are not doubled.
            if (businessType != null)
            {
                where += " AND NVL(A.BUSINESS_TRADE,-1) IN ('" + businessType.Replace("'", "''").Replace(",", "','") + "')";
            }
            if (bussinessBrand != null)
            {
                where += " AND NVL(A.BUSINESS_BRAND,-1) = '" + bussinessBrand.Replace("'", "''") + "'";
            }
            // Shops with no trade or brand are grouped under -1 with a fallback name, so their
            // takings still appear. FACTAMOUNT is the summed CASHPAY per brand, trade and area,
            // and NVL keeps it from being null.
            string sql = $@"
                SELECT 
                    NVL(A.BUSINESS_TRADE,-1) AS BUSINESS_TRADE,
                    NVL(A.BUSINESS_BRAND,-1) AS BUSINESS_BRAND,
                    NVL(A.BRAND_NAME,'其他') AS BRAND_NAME,
                    NVL(A.BUSINESS_TRADENAME,'其他') AS BUSINESS_TRADENAME,
                    SUM(NVL(B.CASHPAY,0)) AS FACTAMOUNT,A.SERVERPART_ID,A.SERVERPART_NAME 
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP A,
                    HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND 
                    A.STATISTIC_TYPE = 1000 AND A.ISVALID = 1 AND B.VALID = 1 AND 
                    A.SHOPTRADE IS NOT NULL {dwhere} {where} 
                GROUP BY 
                    NVL(A.BUSINESS_TRADE,-1),NVL(A.BUSINESS_BRAND,-1),NVL(A.BRAND_NAME,'其他'),
                    NVL(A.BUSINESS_TRADENAME,'其他'),A.SERVERPART_ID,A.SERVERPART_NAME";
            // Uses the HighWay Storage SERVERPARTSHOP entity, not the Mobile Service Platform one
            // imported at the top, only to run the raw SQL.
            return new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
        }

        /// <summary>
        /// 业态商家收益
        /// </summary>
        /// <param name="BrandTable"></param>
        /// <param name="BusinessDetilsTable"></param>
        /// <returns></returns>
        public static DataTable GetBusinessList(DataTable BrandTable, DataTable BusinessDetilsTable)
        {
            // BUSINESS_TRADE is kept as a string because the brand table's trade column is read as
            // a string below.
            var BusinessTable = new DataTable();
            BusinessTable.Columns.Add("BUSINESS_TRADE", typeof(string));//业态ID
            BusinessTable.Columns.Add("BUSINESS_TRADENAME", typeof(string));//业态名称
            BusinessTable.Columns.Add("BUSINESS_TRADE_PID", typeof(int));//业态大类ID
            BusinessTable.Columns.Add("BUSINESS_TRADENAME_P", typeof(string));//业态大类名称
            BusinessTable.Columns.Add("FACTAMOUNT", typeof(decimal));

            // Groups the brand rows by trade and sums FACTAMOUNT. For example two brands of trade
            // 11 with 100 and 50 give one row: 11 and 150. Field<decimal> needs FACTAMOUNT to be
            // non-null, which the NVL in GetBusinessBrandList provides.
            var query = from t in BrandTable.AsEnumerable()
                        group t by new { t1 = t.Field<string>("BUSINESS_TRADE") } into m
                        select new
                        {
                            BUSINESS_TRADE = m.Key.t1,
                            BUSINESS_TRADENAME = "",
                            BUSINESS_TRADE_PID = 0,
                            BUSINESS_TRADENAME_P = "",
                            FACTAMOUNT = m.Sum(n => n.Field<decimal>("FACTAMOUNT")),
                        };
            // The query is re-run on each ToList, so the grouping is done twice; the result is the
            // same each time.
            if (query.ToList().Count > 0)
            {
                query.ToList().ForEach(q =>
                {
                    var dataRow = BusinessTable.NewRow();
                    dataRow["BUSINESS_TRADE"] = q.BUSINESS_TRADE;
                    if (!string.IsNullOrWhiteSpace(q.BUSINESS_TRADE))
                    {
                        // The trade id is put into the filter unquoted, so it must be numeric. A
                        // trade with no match in the details table keeps null names and a null
                        // parent.
                        if (BusinessDetilsTable.Select("AUTOSTATISTICS_ID = " + q.BUSINESS_TRADE).Length > 0)
                        {
                            var row = BusinessDetilsTable.Select("AUTOSTATISTICS_ID = " + q.BUSINESS_TRADE)[0];
                            dataRow["BUSINESS_TRADENAME"] = row["AUTOSTATISTICS_NAME"];
                            // A parent id of -1 marks a top-level trade. Such a trade keeps no
                            // parent, and the next GetBusinessList overload groups it under -1.
                            if (row["AUTOSTATISTICS_PID"].ToString() != "-1")
                            {
                                if (BusinessDetilsTable.Select("AUTOSTATISTICS_ID = " + row["AUTOSTATISTICS_PID"]?.ToString()).Length > 0)
                                {
                                    var drowP = BusinessDetilsTable.Select("AUTOSTATISTICS_ID = " + row["AUTOSTATISTICS_PID"]?.ToString())[0];
                                    dataRow["BUSINESS_TRADE_PID"] = drowP["AUTOSTATISTICS_ID"];
                                    dataRow["BUSINESS_TRADENAME_P"] = drowP["AUTOSTATISTICS_NAME"];
                                }
                            }
                        }
                    }
                    // The amount is set whether or not a name was found, so unmatched trades still
                    // carry their takings.
                    dataRow["FACTAMOUNT"] = q.FACTAMOUNT;
                    BusinessTable.Rows.Add(dataRow);
                });
            }
            return BusinessTable;
        }

        /// <summary>
        /// 业态商家收益
        /// </summary>
        /// <param name="BusinessTable"></param>
        /// <returns></returns>
        public static DataTable GetBusinessList(DataTable BusinessTable)
        {
            // Second stage of the rollup: it takes GetBusinessList(BrandTable, details) output and
            // sums it by parent trade.
            var BusinessTable_P = new DataTable();
            BusinessTable_P.Columns.Add("BUSINESS_TRADE", typeof(int));//业态ID
            BusinessTable_P.Columns.Add("BUSINESS_TRADENAME", typeof(string));//业态名称
            BusinessTable_P.Columns.Add("BUSINESS_TRADE_LIST", typeof(string));
            BusinessTable_P.Columns.Add("FACTAMOUNT", typeof(decimal));

            // Grouping key is the parent id and name. Example: trades 11 and 12 under parent 1
            // with 100 and 50 become one row: 1, "11,12", 150.
            var query = from t in BusinessTable.AsEnumerable()
                        group t by new { t1 = t.Field<int?>("BUSINESS_TRADE_PID"), t2 = t.Field<string>("BUSINESS_TRADENAME_P") } into m
                        select new
                        {
                            // Rows without a parent, whether top-level or unmatched, fall under -1
                            // with the fallback name.
                            BUSINESS_TRADE = m.Key.t1 == null ? -1 : m.Key.t1,
                            BUSINESS_TRADENAME = string.IsNullOrWhiteSpace(m.Key.t2) ? "其他" : m.Key.t2,
                            BUSINESS_TRADE_LIST = string.Join(",", m.Select(n => n.Field<string>("BUSINESS_TRADE")).ToArray()),
                            FACTAMOUNT = m.Sum(n => n.Field<decimal>("FACTAMOUNT")),
                        };
            if (query.ToList().Count > 0)
            {
                query.ToList().ForEach(q =>
                {
                    var dataRow = BusinessTable_P.NewRow();
                    dataRow["BUSINESS_TRADE"] = q.BUSINESS_TRADE;
                    dataRow["BUSINESS_TRADENAME"] = q.BUSINESS_TRADENAME;
                    dataRow["BUSINESS_TRADE_LIST"] = q.BUSINESS_TRADE_LIST;
                    dataRow["FACTAMOUNT"] = q.FACTAMOUNT;
                    BusinessTable_P.Rows.Add(dataRow);
                });
            }
            return BusinessTable_P;
        }

        /// <summary>
        /// 品牌店铺收益
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="staticticsTime"></param>
        /// <param name="serverpartId"></param>
        /// <param name="businessType"></param>
        /// <param name="bussinessBrand"></param>
        /// <returns></returns>
        public static List<BrandShopModel> GetBrandShopRevenue(Transaction transaction, DateTime staticticsTime, int? serverpartId = null, string businessType = null, string bussinessBrand = null)
        {
            // Fills one BrandShopModel per shop, each with its daily settlement rows, from a query
            // sorted so that rows of the same shop are adjacent.
            var BrandShopDate = new List<BrandShopModel>();
            // The area filter is always added; the other filters are skipped when blank or
            // MinValue.
            string where = " AND B.SERVERPART_ID = " + serverpartId;// 该基地
            if (!string.IsNullOrWhiteSpace(businessType))
            {
                where += " AND NVL(B.BUSINESS_TRADE,-1) IN ('" + businessType.Replace("'", "''").Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(bussinessBrand))
            {
                where += " AND NVL(B.BUSINESS_BRAND,-1) = '" + bussinessBrand.Replace("'", "''") + "'";
            }
            // Same whole-day range as GetBusinessBrandList, here on the revenue view's
            // ENDACCOUNT_DATE.
            if (staticticsTime != DateTime.MinValue)
            {
                where += " AND A.ENDACCOUNT_DATE >= TO_DATE('" + staticticsTime.ToString("yyyy/MM/dd") + "','YYYY/MM/DD') AND A.ENDACCOUNT_DATE < TO_DATE('" + staticticsTime.ToString("yyyy/MM/dd") + "','YYYY/MM/DD') + 1";
            }
            // The area, shop, settlement-text, check and amount columns are all read in the loop
            // below; removing any of them breaks the row reads or the in-memory Select filters.
            var sql = $@"
                SELECT
                    B.SERVERPARTSHOP_ID,A.ENDACCOUNT_DATE,A.SERVERPART_ID,A.SERVERPART_NAME,
                    A.SHOPNAME,B.BUSINESS_TYPE,A.WORKER_NAME,A.DESCRIPTION_STAFF,B.STATISTICS_TYPE,
                    A.ENDACCOUNT_STARTDATE,A.DIFFERENCE_REASON,A.APPROVE_STAFF,A.APPROVE_DATE,
                    A.APPROVED_INFO,A.FACTAMOUNT_SALE,A.FACTAMOUNT_CIGARETTE,A.CHECK_COUNT,
                    A.DIFFERENT_PRICE,A.CASHPAY_DOWNLORD,A.MOBILEPAYMENT,A.CASHPAY,A.TOTALSELLAMOUNT,
                    B.SHOPREGION,B.SHOPTRADE,B.SHOPCODE,A.EXCEPTION_COUNT,A.ENDACCOUNT_ID,A.DESCRIPTION_DATE
                FROM
                    HIGHWAY_SELLDATA.V_ENDACCOUNT_TEMP_REVENUE A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B
                WHERE
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPCODE = B.SHOPCODE AND
                    B.ISVALID = 1 AND B.STATISTIC_TYPE = 1000 AND B.SHOPTRADE IS NOT NULL " + where;
            DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                // Sorting in memory groups the rows by shop. The loop below starts a new model
                // whenever SERVERPARTSHOP_ID changes, so without this order one shop could appear
                // several times.
                dt.DefaultView.Sort = "SERVERPART_NAME,SHOPREGION,SHOPTRADE,SHOPCODE,ENDACCOUNT_DATE";
                dt = dt.DefaultView.ToTable();
                // This first instance is added on the first row only; later shops each get a fresh
                // instance.
                BrandShopModel shop = new BrandShopModel();
                string SSHOPID = "";
                foreach (DataRow dr in dt.Rows)
                {
                    bool isAdd = false;
                    // SSHOPID is blank only before the first row, so this branch runs once.
                    if (string.IsNullOrWhiteSpace(SSHOPID))
                    {
                        BrandShopDate.Add(shop);
                        isAdd = true;
                    }
                    else
                    {
                        // A new shop id starts a new model; further rows of the same shop only add
                        // settlement entries.
                        if (SSHOPID != dr["SERVERPARTSHOP_ID"].ToString())//不在同店铺内（店铺id相同的不用重复取店铺的信息
                        {
                            shop = new BrandShopModel();
                            BrandShopDate.Add(shop);
                            isAdd = true;
                        }
                    }
                    // Shop-level fields and flags are set once per shop, from its first row and
                    // from Select queries over all its rows.
                    if (isAdd)//须新增店铺，则取店铺信息
                    {
                        SSHOPID = dr["SERVERPARTSHOP_ID"].ToString();
                        shop.ENDACCOUNT_DATE = dr["ENDACCOUNT_DATE"].ToString();
                        shop.SERVERPART_ID = dr["SERVERPART_ID"].TryParseToInt();
                        shop.SERVERPART_NAME = dr["SERVERPART_NAME"].ToString();
                        shop.SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].TryParseToInt();
                        shop.SHOPNAME = dr["SHOPNAME"].ToString();
                        shop.BUSINESS_TYPE = dr["BUSINESS_TYPE"].TryParseToInt();
                        // The type code adds a label and a short marker to the shop name; other
                        // codes leave both untouched.
                        switch (shop.BUSINESS_TYPE)
                        {
                            case 1000: shop.BUSINESS_TYPENAME = "自营"; shop.SHOPNAME += "【自】"; break;
                            case 2000: shop.BUSINESS_TYPENAME = "合作经营"; shop.SHOPNAME += "【合】"; break;
                            case 3000: shop.BUSINESS_TYPENAME = "固定租金"; shop.SHOPNAME += "【固】"; break;
                            case 4000: shop.BUSINESS_TYPENAME = "展销"; shop.SHOPNAME += "【展】"; break;
                        }
                        shop.CASHPAY_TOTAL = 0;
                        shop.ShopEndAccountList = new List<WPDShopEndAccountList>();

                        // ENDACCOUNT_ID 0 on every row of the shop means no real settlement
                        // exists, so all flags are zeroed.
                        if (dt.Select("SERVERPARTSHOP_ID = " + SSHOPID + " AND ENDACCOUNT_ID <> 0").Length == 0)//未结账
                        {
                            shop.UNACCOUNT_SIGN = 0;//该店铺未结账
                            shop.SHOWSCAN_SIGN = 0;//该店铺未扫码
                            shop.SHOWLESS_SIGN = 0;//该店铺未少报
                            shop.SHOWMORE_SIGN = 0;//该店铺未多报
                            shop.SHOWABNORMAL_SIGN = 0;//该店铺无异常处理
                            shop.INTERFACE_SIGN = 0;//该店铺不是系统对接
                            shop.SHOWSSUPPLY_SIGN = 0;//该店铺不显示补结账
                            shop.SHOWCHECK_SIGN = 0;//该店铺不显示审核
                            shop.SHOWDEAL_SIGN = 0;//该店铺不显示处理
                        }
                        else
                        {
                            // At least one real settlement exists. Each flag below is set if any
                            // row of the shop matches, and flags not set stay at the model's
                            // default.
                            shop.UNACCOUNT_SIGN = 1;//该店铺已结账
                            if (dt.Select("SERVERPARTSHOP_ID = " + SSHOPID + " AND EXCEPTION_COUNT > 0").Length != 0)
                            {
                                shop.SHOWABNORMAL_SIGN = 1;//该店铺异常处理
                            }
                            // The scan-code markers in WORKER_NAME take priority; the interface
                            // check, STATISTICS_TYPE containing 1020, is used only when no row has
                            // them.
                            if (dt.Select("SERVERPARTSHOP_ID = " + SSHOPID + @" AND (WORKER_NAME LIKE '%【扫】%' OR WORKER_NAME LIKE '%【扫码】%')").Length != 0)
                            {
                                shop.SHOWSCAN_SIGN = 1;//该店铺扫码
                                shop.INTERFACE_SIGN = 0;//该店铺不是系统对接
                            }
                            else if (dt.Select("SERVERPARTSHOP_ID = " + SSHOPID + @" AND STATISTICS_TYPE LIKE '%1020%'").Length != 0)
                            {
                                shop.SHOWSCAN_SIGN = 0;//该店铺不扫码
                                shop.INTERFACE_SIGN = 1;//该店铺是系统对接
                            }
                            else
                            {
                                shop.SHOWSCAN_SIGN = 0;//该店铺不扫码
                                shop.INTERFACE_SIGN = 0;//该店铺不是系统对接
                            }
                            if (dt.Select("SERVERPARTSHOP_ID = " + SSHOPID + @" AND DESCRIPTION_STAFF LIKE '%【补】%'").Length != 0)
                            {
                                shop.SHOWSSUPPLY_SIGN = 1;//该店铺显示补结账
                            }
                            if (dt.Select("SERVERPARTSHOP_ID = " + SSHOPID + @" AND CHECK_COUNT > 0").Length != 0)
                            {
                                shop.SHOWCHECK_SIGN = 1;//该店铺显示审核
                            }
                            // Any non-null CHECK_COUNT shows the handling flag, while the check
                            // flag above needs a count above zero.
                            if (dt.Select("SERVERPARTSHOP_ID = " + SSHOPID + @" AND CHECK_COUNT IS NOT NULL").Length != 0)
                            {
                                shop.SHOWDEAL_SIGN = 1;//该店铺显示处理
                            }
                        }
                    }
                    // One settlement entry per row. TRANSFER_TYPE checks scan, then supplement,
                    // then interface, and the first match wins; rows that match none keep the
                    // default.
                    WPDShopEndAccountList EAList = new WPDShopEndAccountList();
                    // Only checks the short marker; rows carrying just the longer scan marker
                    // still count for the shop flag above but not here.
                    if (dr["WORKER_NAME"].ToString().Contains("【扫】"))
                    {
                        EAList.TRANSFER_TYPE = 1;
                    }
                    else if (dr["DESCRIPTION_STAFF"].ToString().Contains("【补】"))
                    {
                        EAList.TRANSFER_TYPE = 2;
                    }
                    else if (!string.IsNullOrWhiteSpace(dr["STATISTICS_TYPE"].ToString()) && (dr["STATISTICS_TYPE"].ToString().Contains("1020")))
                    {
                        EAList.TRANSFER_TYPE = 3;
                    }
                    EAList.ENDACCOUNT_STARTDATE = dr["ENDACCOUNT_STARTDATE"].ToString();//营业开始日期
                    EAList.ENDACCOUNT_DATE = dr["ENDACCOUNT_DATE"].ToString();//结账日期
                    EAList.DESCRIPTION_STAFF = dr["DESCRIPTION_STAFF"].ToString();//结账说明
                    EAList.DIFFERENCE_REASON = dr["DIFFERENCE_REASON"].ToString();//对账说明
                    EAList.DESCRIPTION_DATE = dr["DESCRIPTION_DATE"].ToString();//对账时间
                    EAList.APPROVE_STAFF = dr["APPROVE_STAFF"].ToString();//审核说明
                    EAList.APPROVED_INFO = dr["APPROVED_INFO"].ToString();//审核信息
                    EAList.APPROVE_DATE = dr["APPROVE_DATE"].ToString();//审核时间
                    // Blank values skip these three fields and leave their defaults; the fields
                    // that follow are always parsed.
                    if (!string.IsNullOrWhiteSpace(dr["FACTAMOUNT_SALE"].ToString()))
                    {
                        EAList.FACTAMOUNT_SALE = dr["FACTAMOUNT_SALE"].ToString().TryParseToDecimal();//商品销售额
                    }
                    if (!string.IsNullOrWhiteSpace(dr["FACTAMOUNT_CIGARETTE"].ToString()))
                    {
                        EAList.FACTAMOUNT_CIGARETTE = dr["FACTAMOUNT_CIGARETTE"].ToString().TryParseToDecimal();//烟酒商品销售额
                    }
                    if (!string.IsNullOrWhiteSpace(dr["CHECK_COUNT"].ToString()))
                    {
                        EAList.CHECK_COUNT = dr["CHECK_COUNT"].ToString().TryParseToDecimal();//审核次数
                    }
                    EAList.DIFFERENT_PRICE = dr["DIFFERENT_PRICE"].ToString().TryParseToDecimal();//真实收益差异额
                    EAList.CASHPAY_DOWNLORD = dr["CASHPAY_DOWNLORD"].ToString().TryParseToDecimal();//下载场费
                    EAList.MOBILEPAYMENT = dr["MOBILEPAYMENT"].ToString().TryParseToDecimal();//扫码收款额
                    EAList.CASHPAY = dr["CASHPAY"].ToString().TryParseToDecimal();//场地使用费
                    // The running total adds up site-use fees over all settlement rows of the
                    // shop.
                    shop.CASHPAY_TOTAL += EAList.CASHPAY;
                    // The difference is compared with the total sale amount. Example: a difference
                    // of 5 on 1000 is 0.5%, above 0.3%, so the over- or under-report flag becomes
                    // 2; a difference of 2 is 0.2% and takes the else branch.
                    if (Math.Abs(dr["DIFFERENT_PRICE"].ToString().TryParseToDouble() / dr["TOTALSELLAMOUNT"].ToString().TryParseToDouble()) > 0.003)
                    {//差异额大于总支付额0.3%预警
                        if (EAList.DIFFERENT_PRICE > 0)
                        {//多报了
                            shop.SHOWMORE_SIGN = 2;
                        }
                        else if (EAList.DIFFERENT_PRICE < 0)
                        {//少报了
                            shop.SHOWLESS_SIGN = 2;
                        }
                    }
                    else
                    {
                        // Small differences set level 1 only while SHOWMORE_SIGN is still 0, so a
                        // level already reached on an earlier row is kept for the over-report
                        // flag.
                        if (shop.SHOWMORE_SIGN == 0)
                        {
                            if (EAList.DIFFERENT_PRICE > 0)
                            {
                                shop.SHOWMORE_SIGN = 1;
                            }
                            else if (EAList.DIFFERENT_PRICE < 0)
                            {
                                shop.SHOWLESS_SIGN = 1;
                            }
                        }
                    }
                    // Always non-null here because every new shop gets a list above; the check
                    // only guards that assumption.
                    if (shop.ShopEndAccountList == null)
                    {
                        shop.ShopEndAccountList = new List<WPDShopEndAccountList>();
                    }
                    shop.ShopEndAccountList.Add(EAList);
                }
            }
            return BrandShopDate;
        }

        /// <summary>
        /// 基地市场收益
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="staticticsTime"></param>
        /// <param name="serverpartId"></param>
        /// <returns></returns>
        public static DataTable GetServerpartRevenue(Transaction transaction, DateTime staticticsTime, int? serverpartId = null)
        {
            // The area filter is used in both halves of the union, and the date filter goes into
            // the left join's ON clause.
            string where = "";
            string dwhere = "";
            if (serverpartId != null)
            {
                where += " AND A.SERVERPART_ID = " + serverpartId;// 该基地
            }
            if (staticticsTime != DateTime.MinValue)
            {
                // Keeping the date test in the ON clause means open shops with no settlement that
                // day still produce a row with amount 0.
                dwhere += " AND TRUNC(C.ENDACCOUNT_DATE) = TRUNC(TO_DATE('" + staticticsTime.ToString() + "','YYYY/MM/DD HH24:MI:SS'))";
            }
            // The first half lists every open shop (BUSINESS_STATE 1000), even with no takings.
            // The second adds shops in other states only when they have a positive CASHPAY, and
            // the outer query sums both per area.
            string sql = $@"
                SELECT 
                    SUM(FACTAMOUNT) AS FACTAMOUNT,SERVERPART_ID,SERVERPART_NAME 
                FROM 
                    (
                        SELECT 
                            A.SERVERPART_ID,A.SERVERPART_NAME,NVL(C.CASHPAY,0) AS FACTAMOUNT 
                        FROM 
                            HIGHWAY_STORAGE.T_SERVERPART A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        LEFT JOIN 
                            HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP C 
                        ON 
                            B.SERVERPART_ID = C.SERVERPART_ID AND C.VALID = 1 AND 
                            B.SHOPCODE = C.SHOPCODE {dwhere} 
                        WHERE 
                            A.SERVERPART_ID = B.SERVERPART_ID AND B.ISVALID = 1 AND B.BUSINESS_STATE = 1000 AND 
                            B.STATISTIC_TYPE = 1000 AND B.SHOPTRADE IS NOT NULL {where} 
                        UNION ALL 
                        SELECT 
                            A.SERVERPART_ID,A.SERVERPART_NAME,NVL(C.CASHPAY,0) AS FACTAMOUNT 
                        FROM 
                            HIGHWAY_STORAGE.T_SERVERPART A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_SELLDATA.T_ENDACCOUNT_TEMP C 
                        WHERE 
                            A.SERVERPART_ID = B.SERVERPART_ID AND B.ISVALID = 1 AND B.STATISTIC_TYPE = 1000 AND 
                            B.SERVERPART_ID = C.SERVERPART_ID AND C.VALID = 1 AND B.SHOPCODE = C.SHOPCODE AND 
                            B.BUSINESS_STATE != 1000 AND B.SHOPTRADE IS NOT NULL AND NVL(C.CASHPAY,0)> 0 
                            {dwhere} {where} 
                    )
                GROUP BY
                    SERVERPART_ID,SERVERPART_NAME";
            return new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
        }

        /// <summary>
        /// 基地市场收益
        /// </summary>
        /// <param name="BrandTable"></param>
        /// <returns></returns>
        public static DataTable GetServerpartRevenue(DataTable BrandTable)
        {
            // SERVERPART_ID is a decimal to match the type read from the brand table;
            // Field<decimal> throws if the source column holds another type.
            var ServerpartTable = new DataTable();
            ServerpartTable.Columns.Add("SERVERPART_ID", typeof(decimal));//基地ID
            ServerpartTable.Columns.Add("SERVERPART_NAME", typeof(string));//基地名称
            ServerpartTable.Columns.Add("FACTAMOUNT", typeof(decimal));

            // Sums the brand rows per area, with the same output shape as the SQL overload, but
            // from an already loaded table.
            var query = from t in BrandTable.AsEnumerable()
                        group t by new { t1 = t.Field<decimal>("SERVERPART_ID"), t2 = t.Field<string>("SERVERPART_NAME") } into m
                        select new
                        {
                            SERVERPART_ID = m.Key.t1,
                            SERVERPART_NAME = m.Key.t2,
                            FACTAMOUNT = m.Sum(n => n.Field<decimal>("FACTAMOUNT")),
                        };
            if (query.ToList().Count > 0)
            {
                query.ToList().ForEach(q =>
                {
                    var dataRow = ServerpartTable.NewRow();
                    dataRow["SERVERPART_ID"] = q.SERVERPART_ID;
                    dataRow["SERVERPART_NAME"] = q.SERVERPART_NAME;
                    dataRow["FACTAMOUNT"] = q.FACTAMOUNT;
                    ServerpartTable.Rows.Add(dataRow);
                });
            }
            return ServerpartTable;
        }

        /// <summary>
        /// 品牌
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="pushProvinceCode"></param>
        /// <returns></returns>
        public static DataTable GetBrandList(Transaction transaction, string pushProvinceCode = "")
        {
            // Only brands with BRAND_STATE 1; a blank province code loads them for all provinces.
            return new BRAND(transaction).FillDataTable("WHERE BRAND_STATE = 1" + (string.IsNullOrWhiteSpace(pushProvinceCode) ? "" : " AND PROVINCE_CODE = '" + pushProvinceCode.Replace("'", "''") + "'"));
        }
        /// <summary>
        /// 业态
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="pushProvinceCode"></param>
        /// <returns></returns>
        public static DataTable GetBusinessList(Transaction transaction, string pushProvinceCode = "")
        {
            // Loads the trade categories, AUTOSTATISTICS_TYPE 2000; the details table in
            // GetBusinessList(BrandTable, details) looks up AUTOSTATISTICS_ID, NAME and PID in a
            // table like this.
            return new AUTOSTATISTICS(transaction).FillDataTable("WHERE AUTOSTATISTICS_TYPE = 2000" + (string.IsNullOrWhiteSpace(pushProvinceCode) ? "" : " AND PROVINCE_CODE = '" + pushProvinceCode.Replace("'", "''") + "'"));
        }

        /// <summary>
        /// 业态信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="businessTypeLevel">业态级次</param>
        /// <param name="pushProvinceCode">省份Code</param>
        /// <returns></returns>
        public static DataTable GetBusinessInfo(Transaction transaction, int businessTypeLevel, string pushProvinceCode)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("AUTOSTATISTICS_NAME");
            dt.Columns.Add("AUTOSTATISTICS_ID");
            dt.Columns.Add("AUTOSTATISTICS_IDS");

            // For each category of the province, WM_CONCAT lists the ids of its direct children;
            // the left join keeps categories with no children, with an empty list.
            DataTable dtBusiness = new AUTOSTATISTICS(transaction).ExecuteDataTable($@" 
                SELECT
                    A.AUTOSTATISTICS_NAME,A.AUTOSTATISTICS_ID,A.AUTOSTATISTICS_PID,
                    WM_CONCAT(B.AUTOSTATISTICS_ID) AS AUTOSTATISTICS_IDS
                FROM
                    COOP_MERCHANT.T_AUTOSTATISTICS A
                LEFT JOIN
                    COOP_MERCHANT.T_AUTOSTATISTICS B 
                ON 
                    A.AUTOSTATISTICS_ID = B.AUTOSTATISTICS_PID
                WHERE 
                    A.PROVINCE_CODE = '{pushProvinceCode?.Replace("'", "''")}' AND A.AUTOSTATISTICS_TYPE = 2000
                GROUP BY
                    A.AUTOSTATISTICS_NAME,A.AUTOSTATISTICS_ID,A.AUTOSTATISTICS_PID");
            // The walk starts from -1, the parent id of top-level categories, so after one pass
            // the set holds the top level.
            string AUTOSTATISTICS_IDS = "-1";
            // Each pass replaces the set with the children of the current set. For example a level
            // of 2 gives the children of the top-level categories. If a pass finds no children,
            // the set from the previous level is kept.
            for (int i = 0; i < businessTypeLevel; i++)
            {
                DataRow[] drs = dtBusiness.Select("AUTOSTATISTICS_PID IN (" + AUTOSTATISTICS_IDS + ") ");
                if (drs.Length > 0)
                {
                    AUTOSTATISTICS_IDS = "";
                    foreach (DataRow dr in drs)
                    {
                        AUTOSTATISTICS_IDS += (AUTOSTATISTICS_IDS == "" ? "" : ",") + dr["AUTOSTATISTICS_ID"]?.ToString();
                    }
                }
            }

            // One output row per category at the chosen level; each id must exist in the loaded
            // table for drs[0] to be present.
            string[] autostatisticsIDsStr = AUTOSTATISTICS_IDS.Split(',');
            foreach (string autostatisticsID in autostatisticsIDsStr)
            {
                DataRow drNew = dt.NewRow();
                DataRow[] drs = dtBusiness.Select("AUTOSTATISTICS_ID = " + autostatisticsID);
                drNew["AUTOSTATISTICS_NAME"] = drs[0]["AUTOSTATISTICS_NAME"];
                drNew["AUTOSTATISTICS_ID"] = drs[0]["AUTOSTATISTICS_ID"];
                // A category with no children lists itself, so the IDS column always holds at
                // least one id to filter on.
                drNew["AUTOSTATISTICS_IDS"] = drs[0]["AUTOSTATISTICS_IDS"].ToString() == "" ? drs[0]["AUTOSTATISTICS_ID"] : drs[0]["AUTOSTATISTICS_IDS"];
                dt.Rows.Add(drNew);
            }
            // A fixed catch-all row with id -1 is appended, matching the -1 that the revenue
            // queries use for shops with no trade.
            var drAdd = dt.NewRow();
            drAdd["AUTOSTATISTICS_NAME"] = "其他类";
            drAdd["AUTOSTATISTICS_ID"] = -1;
            drAdd["AUTOSTATISTICS_IDS"] = "-1";
            dt.Rows.Add(drAdd);
            return dt;
        }
        #endregion

        #region === 图片上传 ===

        /// <summary>
        /// 高速服务区上传商家、商铺等图片
        /// </summary>
        /// <param name="_Transaction">事务处理类</param>
        /// <param name="Base64Str">base64图片数据</param>
        /// <param name="Table_Id"></param>
        /// <param name="Table_Name"></param>
        /// <param name="FilePath">保存的路径</param>
        public static void UploadHWSImage(Transaction _Transaction, string Base64Str, int Table_Id, string Table_Name, string FilePath)
        {
            // Does nothing on null or empty input, and returns no status either way.
            if (!string.IsNullOrEmpty(Base64Str))
            {
                try
                {
                    // Several images can be sent at once, separated by '|'; each one gets its own
                    // file and its own database row.
                    string[] imgs = Base64Str.Split('|');

                    foreach (string base64Str in imgs)
                    {
                        string base64image = base64Str;

                        SuperMap.RealEstate.HighWay.Storage.Business.IMAGE IMAGEInfo = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(_Transaction);
                        // Uses the HighWay Storage IMAGE entity and the Normal type;
                        // AppletUploadImage writes to the Coop Merchant image table with the
                        // Applet type instead.
                        IMAGEInfo.IMAGE_TYPE = (short)ImageType.Normal;

                        Uri ri = HttpContext.Current.Request.Url;

                        // Strips a data URI header such as "data:image/png;base64," so that only
                        // the payload is decoded.
                        if (base64image.Split(new string[] { ";base64," }, StringSplitOptions.None).Length > 1)
                        {
                            base64image = base64image.Split(new string[] { ";base64," }, StringSplitOptions.None)[1];
                        }
                        // Removes percent signs and commas and turns spaces back into '+', since
                        // form decoding turns '+' into spaces; any other stray character makes
                        // FromBase64String throw.
                        base64image = base64image.Trim().Replace("%", "").Replace(",", "").Replace(" ", "+");
                        // The file name is the current time down to ten-thousandths of a second,
                        // and ".jpg" is always added, whatever the real image format.
                        string fileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_ffff");
                        byte[] byteStr = Convert.FromBase64String(base64image);

                        // FilePath is a site-relative folder: it is mapped under the application
                        // root with "~" and joined directly to the file name, so it must end with
                        // a slash, as in "/Upload/".
                        if (!Directory.Exists(System.Web.HttpContext.Current.Server.MapPath("~" + FilePath)))
                        {
                            Directory.CreateDirectory(System.Web.HttpContext.Current.Server.MapPath("~" + FilePath));
                        }
                        // Writes the file first; the database row is inserted only after the bytes
                        // are on disk.
                        bool uploadResult = Base.UploadImg(byteStr, System.Web.HttpContext.Current.Server.MapPath("~" + FilePath), fileName);
                        IMAGEInfo.IMAGE_PATH = FilePath + fileName + ".jpg";
                        IMAGEInfo.IMAGE_URL = ri.Scheme + "://" + ri.Authority + IMAGEInfo.IMAGE_PATH;
                        // On success the URL set just above is replaced with one built from the
                        // configured platform base URL.
                        if (uploadResult)
                        {
                            IMAGEInfo.IMAGE_PATH = FilePath + fileName + ".jpg";
                            IMAGEInfo.IMAGE_URL = _AlsaRenPlatformApiUrls + IMAGEInfo.IMAGE_PATH;
                            IMAGEInfo.IMAGE_TITLE = fileName;
                            IMAGEInfo.Table_ID = Table_Id;
                            IMAGEInfo.Table_Name = Table_Name;
                            IMAGEInfo.IMAGE_DATE = DateTime.Now;
                            IMAGEInfo.ISVALID = 1;
                            IMAGEInfo.Insert();
                        }
                        else
                        {
                            // A failed write rolls back the caller's whole transaction, including
                            // rows inserted for earlier images in this call, and the loop goes on.
                            _Transaction.Rollback();
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="fileBytes"></param>
        /// <returns></returns>
        public static bool UploadImg(byte[] fileBytes, string FilePath, string FileName)
        {
            bool z = false;
            try
            {
                // FilePath and FileName are joined with no separator, so FilePath must end with a
                // directory separator.
                string fileFullName = FilePath + FileName + ".jpg";
                using (MemoryStream ms = new MemoryStream(fileBytes))
                {
                    // FileMode.Create replaces an existing file of the same name.
                    using (FileStream fs = new FileStream(fileFullName, FileMode.Create))
                    {
                        ms.WriteTo(fs);
                        // True is set only after the write returns, so any exception leaves the
                        // result false.
                        z = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported only through the false return value.
                ErrorLogHelper.Write(ex);
            }
            return z;
        }

        #region 烟草小程序调用
        /// <summary>
        /// 高速服务区上传商家、商铺等图片
        /// </summary>
        /// <param name="_Transaction">事务处理类</param>
        /// <param name="Base64Str">base64图片数据</param>
        /// <param name="Table_Id"></param>
        /// <param name="Table_Name"></param>
        /// <param name="FilePath">保存的路径</param>
        public static void AppletUploadImage(Transaction _Transaction, string Base64Str, int Table_Id, string Table_Name, string FilePath)
        {
            // Same flow as UploadHWSImage, step for step, except for the entity, image type and
            // property names noted below.
            if (!string.IsNullOrEmpty(Base64Str))
            {
                try
                {
                    string[] imgs = Base64Str.Split('|');

                    foreach (string base64Str in imgs)
                    {
                        string base64image = base64Str;

                        SuperMap.RealEstate.Coop.Merchant.Business.IMAGE IMAGEInfo = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(_Transaction);
                        // The Applet image type tells these rows apart from the Normal rows
                        // written by UploadHWSImage.
                        IMAGEInfo.IMAGE_TYPE = (short)ImageType.Applet;

                        Uri ri = HttpContext.Current.Request.Url;

                        if (base64image.Split(new string[] { ";base64," }, StringSplitOptions.None).Length > 1)
                        {
                            base64image = base64image.Split(new string[] { ";base64," }, StringSplitOptions.None)[1];
                        }
                        base64image = base64image.Trim().Replace("%", "").Replace(",", "").Replace(" ", "+");
                        string fileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_ffff");
                        byte[] byteStr = Convert.FromBase64String(base64image);

                        if (!Directory.Exists(System.Web.HttpContext.Current.Server.MapPath("~" + FilePath)))
                        {
                            Directory.CreateDirectory(System.Web.HttpContext.Current.Server.MapPath("~" + FilePath));
                        }
                        // Calls the applet copy of the file writer, which behaves the same as
                        // UploadImg.
                        bool uploadResult = Base.AppletUploadImg(byteStr, System.Web.HttpContext.Current.Server.MapPath("~" + FilePath), fileName);
                        IMAGEInfo.IMAGE_PATH = FilePath + fileName + ".jpg";
                        IMAGEInfo.IMAGE_URL = ri.Scheme + "://" + ri.Authority + IMAGEInfo.IMAGE_PATH;
                        if (uploadResult)
                        {
                            IMAGEInfo.IMAGE_PATH = FilePath + fileName + ".jpg";
                            IMAGEInfo.IMAGE_URL = _AlsaRenPlatformApiUrls + IMAGEInfo.IMAGE_PATH;
                            IMAGEInfo.IMAGE_TITLE = fileName;
                            // The Coop Merchant entity names these properties TABLE_ID and
                            // TABLE_NAME, in upper case, unlike the HighWay Storage entity.
                            IMAGEInfo.TABLE_ID = Table_Id;
                            IMAGEInfo.TABLE_NAME = Table_Name;
                            IMAGEInfo.IMAGE_DATE = DateTime.Now;
                            IMAGEInfo.ISVALID = 1;
                            IMAGEInfo.Insert();
                        }
                        else
                        {
                            // As in UploadHWSImage, a failed write rolls back the caller's
                            // transaction and the loop goes on.
                            _Transaction.Rollback();
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="fileBytes"></param>
        /// <returns></returns>
        public static bool AppletUploadImg(byte[] fileBytes, string FilePath, string FileName)
        {
            bool z = false;
            try
            {
                // Same path rule as UploadImg: FilePath must end with a separator, and an existing
                // file is overwritten.
                string fileFullName = FilePath + FileName + ".jpg";
                using (MemoryStream ms = new MemoryStream(fileBytes))
                {
                    using (FileStream fs = new FileStream(fileFullName, FileMode.Create))
                    {
                        ms.WriteTo(fs);
                        z = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogHelper.Write(ex);
            }

            return z;
        }

        #endregion
        #endregion

    }
}
