/*
 * Reads brand rows from the brand table and turns them into view models. Each model gets its
 * industry name, an active cooperating merchant and the service areas whose valid shops carry the
 * brand. The list methods build a SQL filter from the search fields and can narrow brand IDs to
 * brands found in shops of the chosen region types or service areas. Keyword filtering, sorting
 * and paging then run in memory on a DataTable. The combined list groups brands by
 * WECHATAPPSIGN_ID and, when service areas are given, adds revenue, royalty and daily averages
 * plus entries for projects that have ended. Other methods save or soft-delete a brand and build
 * industry and brand trees recursively from tables loaded once, with every query run through the
 * caller's Transaction.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.Contract.Storage.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    ///品牌业务逻辑类
    /// </summary>
    public class BRANDHelper
    {
        #region 获取品牌列表
        /// <summary>
        /// 获取品牌列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="totalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<BRANDModel> GetBRANDList(Transaction transaction, ref int TotalCount, SearchModel<BRANDModel> searchModel)
        {
            // Returns one page of BRANDModel rows and sets TotalCount to the number of rows after
            // the keyword filter and before paging, so the caller can compute the page count.
            List<BRANDModel> result = new List<BRANDModel>();
            string whereString = "";
            string filterString = "";
            if (searchModel.SearchParameter != null)
            {
                // The three excluded fields are not plain column matches and are handled below.
                // BRAND_INDUSTRY goes through the industry lookup, and the two ID lists drive a
                // service-area join.
                whereString = OperationDataHelper<BRANDModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "BRAND_INDUSTRY", "SPREGIONTYPE_IDS", "SERVERPART_IDS" });
                // GetWhereSQL returns the bare condition, so WHERE is added only when it is
                // non-empty. Each later clause checks for an empty string to choose between WHERE
                // and AND.
                whereString = whereString == "" ? "" : " WHERE " + whereString;
                if (searchModel.SearchParameter.BRAND_INDUSTRY != null)
                {
                    string AUTOSTATISTICS_IDs = searchModel.SearchParameter.BRAND_INDUSTRY.ToString();
                    // The chosen industry ID goes in through the ref argument, and whatever
                    // GetSubType writes back is pasted verbatim as the IN list on the next line.
                    new AUTOSTATISTICS(transaction).GetSubType(ref AUTOSTATISTICS_IDs, AUTOSTATISTICS_IDs);
                    // Example: with no other conditions and an industry list of "5,6", this yields
                    // " WHERE BRAND_INDUSTRY IN (5,6)". With an earlier condition it appends " AND
                    // ..." instead.
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "BRAND_INDUSTRY IN (" + AUTOSTATISTICS_IDs + ")";
                }
                string whereString1 = "";
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SPREGIONTYPE_IDS))
                {
                    // SafeIdList turns a list that fails its numeric pattern into the literal
                    // NULL. The result is "IN (NULL)", which matches no row, so a malformed list
                    // gives an empty result rather than broken SQL.
                    whereString1 += " AND A.SPREGIONTYPE_ID IN (" + SafeIdList(searchModel.SearchParameter.SPREGIONTYPE_IDS) + ")";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_IDS))
                {
                    whereString1 += " AND A.SERVERPART_ID IN (" + SafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (whereString1 != "")
                {
                    // WM_CONCAT(DISTINCT ...) collapses the matching shops into one row holding a
                    // comma-joined list of brand IDs. Only valid shops in business state 1000 or
                    // 2000 count. Example: shops with brands 5, 7 and 5 give "5,7".
                    string strSql = @"SELECT WM_CONCAT(DISTINCT BUSINESS_BRAND) 
                        FROM HIGHWAY_STORAGE.T_SERVERPART A,HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.ISVALID = 1 AND 
                            B.BUSINESS_BRAND IS NOT NULL AND B.BUSINESS_STATE IN (1000,2000)" + whereString1;
                    System.Data.DataTable dt_shop = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql, null);
                    // If no shop in the chosen areas carries a brand, the always-false "1 = 2" is
                    // added. Dropping the area filter instead would return every brand.
                    if (dt_shop.Rows.Count > 0 && dt_shop.Rows[0][0].ToString() != "")
                    {
                        whereString += (whereString == "" ? " WHERE " : " AND ") + "BRAND_ID IN (" + dt_shop.Rows[0][0] + ")";
                    }
                    else
                    {
                        whereString += (whereString == "" ? " WHERE " : " AND ") + "1 = 2";
                    }
                }
            }
            // The whole filtered brand table is loaded, because the keyword filter, sort and
            // paging below all run on the DataTable in memory.
            DataTable dtAllBRAND = new OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_BRAND" + whereString, null);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma-separated list of column names, and each is OR-ed with
                // LIKE on the same value. Example: Key "BRAND_NAME,BRAND_DESC" and Value "tea"
                // give "BRAND_NAME like '%tea%' or BRAND_DESC like '%tea%'". Single quotes in the
                // value are doubled.
                foreach (var key in searchModel.keyWord.Key.Split(','))
                {
                    filterString += (filterString == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (filterString != "")
            {
                dtAllBRAND.DefaultView.RowFilter = filterString;
            }
            // ToTable materializes the view, so the row filter and the SortStr order are baked
            // into the table that is counted and paged next.
            dtAllBRAND.DefaultView.Sort = searchModel.SortStr;
            dtAllBRAND = dtAllBRAND.DefaultView.ToTable();
            // The count is taken before paging, so it reflects every row that passed the SQL and
            // keyword filters.
            TotalCount = dtAllBRAND.Rows.Count;
            // GetDataTableWithPageSize cuts the sorted table down to the requested PageIndex and
            // PageSize. All enrichment below touches only these rows.
            dtAllBRAND = CommonHelper.GetDataTableWithPageSize(dtAllBRAND, searchModel.PageSize, searchModel.PageIndex);
            if (dtAllBRAND.Rows.Count > 0)
            {
                // Merchant links and shop rows are each loaded once for the whole page. Each brand
                // is then matched with DataTable.Select, so the number of queries does not grow
                // with the page size.
                string strSql = @"SELECT 
                        A.COOPMERCHANTS_ID,A.COOPMERCHANTS_NAME,B.BUSINESS_BRAND 
                    FROM 
                        COOP_MERCHANT.T_COOPMERCHANTS A,
                        COOP_MERCHANT.T_RTCOOPMERCHANTS B 
                    WHERE 
                        A.COOPMERCHANTS_ID = B.COOPMERCHANTS_ID AND 
                        A.COOPMERCHANTS_STATE = 1";
                System.Data.DataTable dtMerchan = new COOPMERCHANTS(transaction).ExecuteDataTable(strSql, null);
                // Valid shops in business state 1000 only, excluding one service-area code. The
                // GROUP BY removes repeated rows for the same service area and brand.
                strSql = @"SELECT SERVERPART_ID,SERVERPART_NAME,BUSINESS_BRAND 
                    FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP 
                    WHERE ISVALID = 1 AND BUSINESS_STATE IN (1000) AND 
                        SERVERPART_CODE NOT IN ('348888') 
                    GROUP BY SERVERPART_ID,SERVERPART_NAME,BUSINESS_BRAND";
                System.Data.DataTable dtShop = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql, null);
                foreach (DataRow dr in dtAllBRAND.Rows)
                {
                    BRANDModel brandModel = new BRANDModel();
                    BindDataRowToModel(transaction, dr, brandModel);
                    // The industry name is looked up by primary key for each brand.
                    // BUSINESSTRADE_NAME stays unset when Select finds no record.
                    AUTOSTATISTICS _AUTOSTATISTICS = new AUTOSTATISTICS(transaction);
                    _AUTOSTATISTICS.AUTOSTATISTICS_ID = brandModel.BRAND_INDUSTRY;
                    if (_AUTOSTATISTICS.Select())
                    {
                        brandModel.BUSINESSTRADE_NAME = _AUTOSTATISTICS.AUTOSTATISTICS_NAME;
                    }
                    // A brand linked to several active merchants takes the first row returned.
                    // MerchantID_Encrypt holds the encrypted form of the same ID.
                    if (dtMerchan.Select("BUSINESS_BRAND = " + brandModel.BRAND_ID).Length != 0)
                    {
                        var drMerchan = dtMerchan.Select("BUSINESS_BRAND = " + brandModel.BRAND_ID)[0];
                        brandModel.MerchantID = drMerchan["COOPMERCHANTS_ID"].ToString();
                        brandModel.MerchantID_Encrypt = drMerchan["COOPMERCHANTS_ID"].ToEncrypt();
                        brandModel.MerchantName = drMerchan["COOPMERCHANTS_NAME"].ToString();
                    }
                    brandModel.ServerpartList = new List<CommonModel>();
                    // Service areas are deduplicated by ID. The Count == 0 test only skips the
                    // Exists scan for the first entry.
                    foreach (var drServerpart in dtShop.Select("BUSINESS_BRAND = " + brandModel.BRAND_ID))
                    {
                        if (brandModel.ServerpartList.Count == 0 || !brandModel.ServerpartList.Exists(o => o.value == drServerpart[0].ToString()))
                        {
                            brandModel.ServerpartList.Add(new CommonModel() { label = drServerpart[1].ToString(), value = drServerpart[0].ToString() });
                        }
                    }
                    result.Add(brandModel);
                }
                // Reordering by service-area count happens after paging, so it reorders only the
                // rows of this page. The SortStr order still decides which rows land on the page.
                result = result.OrderByDescending(o => o.ServerpartList.Count).ToList();
            }
            return result;
        }

        /// <summary>
        /// 获取系列品牌列表（展示系列品牌第一个品牌信息，合并品牌店铺完善信息）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PROVINCE_CODE"></param>
        /// <param name="SPREGIONTYPE_IDS"></param>
        /// <param name="SERVERPART_IDS"></param>
        /// <param name="BRAND_INDUSTRY"></param>
        /// <param name="BRAND_TYPE"></param>
        /// <param name="BRAND_STATE"></param>
        /// <param name="BRAND_NAME"></param>
        /// <returns></returns>
        public static List<BrandCombineModel> GetCombineBrandList(Transaction transaction, int? PROVINCE_CODE, string SPREGIONTYPE_IDS, string SERVERPART_IDS,
            string BRAND_INDUSTRY, string BRAND_TYPE, string BRAND_STATE, string BRAND_NAME, ref List<BrandCombineModel> HisProjectList)
        {
            // Returns one BrandCombineModel per WECHATAPPSIGN_ID group of matching brands.
            // HisProjectList gains one extra entry per group whose brands have a project that has
            // already ended, and only when SERVERPART_IDS is given.
            List<BrandCombineModel> result = new List<BrandCombineModel>();
            List<BRANDModel> brandList = new List<BRANDModel>();
            // Every ID-list argument goes through SafeIdList before being pasted into SQL or
            // DataTable filters. Blank lists stay blank and skip their clause, and malformed ones
            // become NULL and match nothing. BRAND_NAME is quote-escaped separately below.
            SPREGIONTYPE_IDS = SafeIdList(SPREGIONTYPE_IDS);
            SERVERPART_IDS = SafeIdList(SERVERPART_IDS);
            BRAND_INDUSTRY = SafeIdList(BRAND_INDUSTRY);
            BRAND_TYPE = SafeIdList(BRAND_TYPE);
            BRAND_STATE = SafeIdList(BRAND_STATE);
            // The province condition is always present. A null PROVINCE_CODE is parsed with 0 as
            // the fallback, giving "PROVINCE_CODE = 0".
            string whereString = "PROVINCE_CODE = " + (PROVINCE_CODE.TryParseToInt(0));
            string whereString_Region = "";
            if (!string.IsNullOrWhiteSpace(BRAND_INDUSTRY))
            {
                // GetSubType rewrites BRAND_INDUSTRY in place, and the rewritten list is used both
                // here and nowhere else in the method.
                new AUTOSTATISTICS(transaction).GetSubType(ref BRAND_INDUSTRY, BRAND_INDUSTRY);
                whereString += " AND BRAND_INDUSTRY IN (" + BRAND_INDUSTRY + ")";
            }
            if (!string.IsNullOrWhiteSpace(BRAND_TYPE))
            {
                whereString += " AND BRAND_TYPE IN (" + BRAND_TYPE + ")";
            }
            if (!string.IsNullOrWhiteSpace(BRAND_STATE))
            {
                whereString += " AND BRAND_STATE IN (" + BRAND_STATE + ")";
            }
            if (!string.IsNullOrWhiteSpace(SPREGIONTYPE_IDS))
            {
                whereString_Region += " AND A.SPREGIONTYPE_ID IN (" + SPREGIONTYPE_IDS + ")";
            }
            if (!string.IsNullOrWhiteSpace(SERVERPART_IDS))
            {
                whereString_Region += " AND A.SERVERPART_ID IN (" + SERVERPART_IDS + ")";
            }
            if (whereString_Region != "")
            {
                // Unlike GetBRANDList, this query has no business-state condition, so shops in any
                // business state count when narrowing brands by area.
                string strSql = @"SELECT WM_CONCAT(DISTINCT BUSINESS_BRAND) 
                    FROM HIGHWAY_STORAGE.T_SERVERPART A,HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.ISVALID = 1 AND 
                        B.BUSINESS_BRAND IS NOT NULL" + whereString_Region;
                System.Data.DataTable dt_shop = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql, null);
                if (dt_shop.Rows.Count > 0 && dt_shop.Rows[0][0].ToString() != "")
                {
                    whereString += " AND BRAND_ID IN (" + dt_shop.Rows[0][0] + ")";
                }
                else
                {
                    // The whole condition, province filter included, is replaced with "1 = 2". The
                    // brand query then returns no rows, and the method returns an empty list
                    // without filling HisProjectList.
                    whereString = "1 = 2";
                }
            }
            // whereString always holds at least the province condition or "1 = 2", so the fixed
            // WHERE keyword is always followed by a condition.
            DataTable dtAllBRAND = new OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_BRAND WHERE " + whereString, null);
            if (!string.IsNullOrWhiteSpace(BRAND_NAME))
            {
                // The name filter runs in memory on the loaded rows. Quotes are doubled so a name
                // like O'Neil stays a valid filter literal.
                dtAllBRAND.DefaultView.RowFilter = "BRAND_NAME like '%" + BRAND_NAME.Replace("'", "''") + "%'";
            }
            dtAllBRAND = dtAllBRAND.DefaultView.ToTable();
            foreach (DataRow dr in dtAllBRAND.Rows)
            {
                BRANDModel brandModel = new BRANDModel();
                BindDataRowToModel(transaction, dr, brandModel);
                brandList.Add(brandModel);
            }
            // Everything below runs only when at least one brand matched. Otherwise result stays
            // empty and the DataTables created below are never loaded.
            if (brandList.Count > 0)
            {
                // TotalList holds every brand of the province, filtered only by state. The group's
                // industry, type, state and description therefore reflect all brands sharing the
                // WECHATAPPSIGN_ID, not just those that passed the other filters.
                List<BRAND> TotalList = new BRAND(transaction).FillCollection("WHERE PROVINCE_CODE = " + (PROVINCE_CODE.TryParseToInt(0)) + (string.IsNullOrWhiteSpace(BRAND_STATE) ? "" : " AND BRAND_STATE IN (" + BRAND_STATE + ")"), null);
                // WECHATAPPSIGN_NAME is reused to carry the group's distinct brand IDs. Example:
                // brands 11 and 12 with WECHATAPPSIGN_ID 3 give "11,12", and the other fields come
                // from brand 11, the first in table order. Brands with no WECHATAPPSIGN_ID form
                // one group together. BRAND_STATE and BRAND_DESC take the Max over the whole
                // series, and for strings Max is the greatest in string order.
                result = brandList.AsEnumerable().GroupBy(t => new { WECHATAPPSIGN_ID = t.WECHATAPPSIGN_ID }).Select(m => new BrandCombineModel
                {
                    WECHATAPPSIGN_ID = m.Key.WECHATAPPSIGN_ID,
                    WECHATAPPSIGN_NAME = string.Join(",", m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).Select(o => o.BRAND_ID).Distinct()),
                    BRAND_ID = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().BRAND_ID,
                    BRAND_PID = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().BRAND_PID,
                    BRAND_INDEX = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().BRAND_INDEX,
                    BRAND_NAME = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().BRAND_NAME,
                    BRAND_CATEGORY = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().BRAND_CATEGORY,
                    BRAND_INTRO = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().BRAND_INTRO,
                    OWNERUNIT_ID = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().OWNERUNIT_ID,
                    OWNERUNIT_NAME = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().OWNERUNIT_NAME,
                    PROVINCE_CODE = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().PROVINCE_CODE,
                    STAFF_ID = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().STAFF_ID,
                    STAFF_NAME = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().STAFF_NAME,
                    OPERATE_DATE = m.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).FirstOrDefault().OPERATE_DATE,
                    BRAND_INDUSTRY = string.Join(",", TotalList.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).Select(o => o.BRAND_INDUSTRY).Distinct()),
                    BRAND_TYPE = string.Join(",", TotalList.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).Select(o => o.BRAND_TYPE).Distinct()),
                    BRAND_STATE = TotalList.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).Max(o => o.BRAND_STATE),
                    BRAND_DESC = TotalList.Where(o => o.WECHATAPPSIGN_ID == m.Key.WECHATAPPSIGN_ID).Max(o => o.BRAND_DESC),
                }).ToList();
                // Industry names and brand-type enum names are loaded once and resolved per group
                // by in-memory Select, not by a query per group.
                var dtAUTOSTATISTICS = new AUTOSTATISTICS(transaction).FillDataTable($"WHERE PROVINCE_CODE = {(PROVINCE_CODE.TryParseToInt(0))}", null);
                // GetFieldExplain finds the dictionary field named BRAND_TYPE. Its FieldExplain_ID
                // then selects the enum rows that map type values to names.
                var field = DictionaryHelper.GetFieldExplain("BRAND_TYPE", transaction);
                var dtBRAND_TYPE = new FieldEnum(transaction).FillDataTable($"WHERE FieldExplain_ID = {field.FieldExplain_ID}", null);
                string strSql = @"SELECT 
                        A.COOPMERCHANTS_ID,A.COOPMERCHANTS_NAME,B.BUSINESS_BRAND 
                    FROM 
                        COOP_MERCHANT.T_COOPMERCHANTS A,
                        COOP_MERCHANT.T_RTCOOPMERCHANTS B 
                    WHERE 
                        A.COOPMERCHANTS_ID = B.COOPMERCHANTS_ID AND 
                        A.COOPMERCHANTS_STATE = 1";
                System.Data.DataTable dtMerchan = new COOPMERCHANTS(transaction).ExecuteDataTable(strSql, null);
                // One row per service area and brand, with that pair's distinct shop trades joined
                // by WM_CONCAT and the lowest business type and state. The query is limited to the
                // chosen service areas when any are given.
                strSql = $@"SELECT 
                        SERVERPART_ID,SERVERPART_NAME,BUSINESS_BRAND,
                        WM_CONCAT(DISTINCT SHOPTRADE) AS SHOPTRADE,
                        MIN(BUSINESS_TYPE) AS BUSINESS_TYPE,
                        MIN(BUSINESS_STATE) AS BUSINESS_STATE 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP 
                    WHERE 
                        ISVALID = 1 AND BUSINESS_BRAND IS NOT NULL AND 
                        SERVERPART_CODE NOT IN ('348888'){(string.IsNullOrWhiteSpace(SERVERPART_IDS) ? "" : " AND SERVERPART_ID IN (" + SERVERPART_IDS + ")")} 
                    GROUP BY 
                        SERVERPART_ID,SERVERPART_NAME,BUSINESS_BRAND";
                System.Data.DataTable dtShop = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql, null);
                // Both tables start empty so that the later Select and Dispose calls work when
                // SERVERPART_IDS is blank and neither table is queried.
                System.Data.DataTable dtRevenuedaily = new System.Data.DataTable();
                System.Data.DataTable dtBusinessProject = new System.Data.DataTable();
                if (!string.IsNullOrWhiteSpace(SERVERPART_IDS))
                {
                    // Daily revenue is loaded only if at least one shop row has business type
                    // 1000. The EXISTS clause keeps only trades that belong to such shops. The
                    // days count is the number of distinct statistics dates.
                    if (dtShop.Select("BUSINESS_TYPE = 1000").Length != 0)
                    {
                        strSql = $@"SELECT 
                                MIN(STATISTICS_DATE) AS STATISTICS_DATE,
                                MAX(STATISTICS_DATE) AS STATISTICS_ENDDATE,
                                COUNT(DISTINCT STATISTICS_DATE) AS BUSINESSDAYS,
                                SUM(REVENUE_AMOUNT) AS REVENUE_AMOUNT,
                                SHOPTRADE,SERVERPART_ID 
                            FROM 
                                PLATFORM_DASHBOARD.T_REVENUEDAILY A 
                            WHERE 
                                A.SERVERPART_ID IN ({SERVERPART_IDS}) AND 
                                EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                                WHERE A.SERVERPART_ID = B.SERVERPART_ID AND 
                                    A.SHOPTRADE = B.SHOPTRADE AND B.BUSINESS_TYPE = 1000) 
                            GROUP BY SHOPTRADE,SERVERPART_ID";
                        dtRevenuedaily = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql, null);
                    }
                    // Projects are tied to shops by finding the shop ID inside the project's comma
                    // list. Both sides are wrapped in commas, so ",4,15," matches "%,15,%" but
                    // ",4,150," does not. Dates come back as 'YYYY/MM/DD' text for the string
                    // comparisons below.
                    strSql = $@"SELECT 
                            A.BUSINESS_TRADE,A.SETTLEMENT_MODES,C.BUSINESSPROJECT_ID,C.MERCHANTS_NAME,
                            TO_CHAR(C.PROJECT_STARTDATE,'YYYY/MM/DD') AS PROJECT_STARTDATE,
                            TO_CHAR(C.PROJECT_ENDDATE,'YYYY/MM/DD') AS PROJECT_ENDDATE,D.BUSINESS_BRAND 
                        FROM 
                            CONTRACT_STORAGE.T_REGISTERCOMPACTSUB A,
                            CONTRACT_STORAGE.T_RTBUSINESSPROJECT B,
                            CONTRACT_STORAGE.T_BUSINESSPROJECT C,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP D 
                        WHERE 
                            A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND 
                            B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                            ',' || C.SERVERPARTSHOP_ID || ',' LIKE '%,' || D.SERVERPARTSHOP_ID || ',%' AND 
                            C.PROJECT_VALID <> 0 AND D.ISVALID = 1 AND 
                            D.BUSINESS_BRAND IS NOT NULL AND D.SERVERPART_ID IN ({SERVERPART_IDS}) 
                        GROUP BY 
                            A.BUSINESS_TRADE,A.SETTLEMENT_MODES,C.BUSINESSPROJECT_ID,C.MERCHANTS_NAME,
                            C.PROJECT_STARTDATE,C.PROJECT_ENDDATE,D.BUSINESS_BRAND";
                    dtBusinessProject = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql, null);
                }
                foreach (var model in result)
                {
                    // The filter covers every brand ID in the group, so merchant, shop and project
                    // lookups apply to the whole series. Example: "BUSINESS_BRAND in (11,12)".
                    string whereString1 = $"BUSINESS_BRAND in ({model.WECHATAPPSIGN_NAME})";
                    // Compute returns DBNull when no shop carries these brands, and that parses to
                    // the fallback 0. Otherwise this is the lowest business state across the
                    // group's shops.
                    model.BusinessState = dtShop.Compute("min(BUSINESS_STATE)", whereString1).TryParseToInt(0);
                    model.BUSINESSTRADE_NAME = "";
                    if (!string.IsNullOrWhiteSpace(model.BRAND_INDUSTRY))
                    {
                        // BRAND_INDUSTRY here is the comma list built from TotalList, so the group
                        // gets every matching industry name, joined with commas in table order.
                        foreach (var dr in dtAUTOSTATISTICS.Select($"AUTOSTATISTICS_ID in ({model.BRAND_INDUSTRY})"))
                        {
                            model.BUSINESSTRADE_NAME += (model.BUSINESSTRADE_NAME == "" ? "" : ",") + dr["AUTOSTATISTICS_NAME"];
                        }
                    }
                    model.BRAND_TYPENAME = "";
                    if (!string.IsNullOrWhiteSpace(model.BRAND_TYPE))
                    {
                        // Enum values are compared as text, so each type is quoted. Example:
                        // "1000,2000" becomes "FIELDENUM_VALUE in ('1000','2000')".
                        foreach (var dr in dtBRAND_TYPE.Select($"FIELDENUM_VALUE in ('{model.BRAND_TYPE.Replace(",", "','")}')"))
                        {
                            model.BRAND_TYPENAME += (model.BRAND_TYPENAME == "" ? "" : ",") + dr["FIELDENUM_NAME"];
                        }
                    }
                    // The merchant name from the first active link is a default. When a project is
                    // found below, the project's merchant name overwrites it.
                    if (dtMerchan.Select(whereString1).Length != 0)
                    {
                        model.MerchantName = dtMerchan.Select(whereString1)[0]["COOPMERCHANTS_NAME"].ToString();
                    }
                    // With service areas selected, the group gets revenue figures from a project
                    // or from daily revenue. Without them, it gets the list of service areas where
                    // it operates.
                    if (!string.IsNullOrWhiteSpace(SERVERPART_IDS))
                    {
                        if (dtBusinessProject.Select(whereString1).Length != 0)
                        {
                            DataRow drproject = null;
                            // The chosen project is the earliest-starting one that began on or
                            // before yesterday, or the earliest-starting one overall if none has
                            // begun. The dates are zero-padded 'yyyy/MM/dd' strings, so string
                            // comparison and sorting follow date order.
                            if (dtBusinessProject.Select(whereString1 + " and PROJECT_STARTDATE <= '" + DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd") + "'").Length != 0)
                            {
                                drproject = dtBusinessProject.Select(whereString1 + " and PROJECT_STARTDATE <= '" + DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd") + "'", "PROJECT_STARTDATE")[0];
                            }
                            else
                            {
                                drproject = dtBusinessProject.Select(whereString1, "PROJECT_STARTDATE")[0];
                            }
                            if (drproject["BUSINESS_TRADE"].ToString() != "")
                            {
                                model.BUSINESS_TRADE = drproject["BUSINESS_TRADE"].TryParseToInt(0);
                            }
                            if (drproject["SETTLEMENT_MODES"].ToString() != "")
                            {
                                model.SETTLEMENT_MODES = drproject["SETTLEMENT_MODES"].TryParseToInt(0);
                            }
                            model.MerchantName = drproject["MERCHANTS_NAME"].ToString();
                            // Split rows for the chosen project, limited to rows with a revenue
                            // amount and account type 1000. When none exist, the revenue-confirm
                            // fallback below is used.
                            strSql = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECT_ID = " + drproject["BUSINESSPROJECT_ID"] + " AND REVENUE_AMOUNT IS NOT NULL AND ACCOUNT_TYPE = 1000";
                            var dtProjectDetail = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql, null);
                            if (dtProjectDetail.Rows.Count > 0)
                            {
                                // When split rows carry a royalty ID, only the latest row of each
                                // royalty ID is summed. Example: royalty 1's latest row has
                                // revenue 100 over 10 days and royalty 2's has 50 over 5 days.
                                // That gives revenue 150, 15 days and a daily amount of 10.00.
                                if (dtProjectDetail.Select("SHOPROYALTY_ID is not null").Length != 0)
                                {
                                    int totalDays1 = 0;
                                    model.REVENUE_AMOUNT = 0;
                                    model.ROYALTY_PRICE = 0;
                                    foreach (DataRow dritem in dtProjectDetail.DefaultView.ToTable(true, "SHOPROYALTY_ID").Rows)
                                    {
                                        var drdetail = dtProjectDetail.Select("SHOPROYALTY_ID = " + dritem[0], "STATISTICS_DATE desc")[0];
                                        model.REVENUE_AMOUNT += drdetail["REVENUE_AMOUNT"].TryParseToDecimal(0);
                                        model.ROYALTY_PRICE += drdetail["ROYALTY_PRICE"].TryParseToDecimal(0);
                                        totalDays1 += drdetail["BUSINESSDAYS"].TryParseToInt(0);
                                    }
                                    if (totalDays1 > 0)
                                    {
                                        model.REVENUE_DAILYAMOUNT = Math.Round((model.REVENUE_AMOUNT.Value / totalDays1), 2);
                                    }
                                    // The commission ratio comes from the single latest split row
                                    // across all royalty IDs.
                                    model.COMMISSION_RATIO = dtProjectDetail.Select("", "STATISTICS_DATE desc")[0]["GUARANTEERATIO"].ToString();
                                }
                                else
                                {
                                    // Without royalty IDs, the first row in query order supplies
                                    // revenue, royalty and days as they are. Rows are not summed
                                    // or sorted.
                                    model.REVENUE_AMOUNT = dtProjectDetail.Rows[0]["REVENUE_AMOUNT"].TryParseToDecimal(0);
                                    model.ROYALTY_PRICE = dtProjectDetail.Rows[0]["ROYALTY_PRICE"].TryParseToDecimal(0);
                                    if (dtProjectDetail.Rows[0]["BUSINESSDAYS"].TryParseToInt(0) > 0)
                                    {
                                        model.REVENUE_DAILYAMOUNT = Math.Round((model.REVENUE_AMOUNT.Value / dtProjectDetail.Rows[0]["BUSINESSDAYS"].TryParseToInt(0)), 2);
                                    }
                                }
                            }
                            else
                            {
                                // The fallback reads revenue-confirm rows of the chosen project
                                // whose period started by yesterday. The rows are summed below.
                                strSql = $"SELECT A.*,B.GUARANTEERATIO FROM CONTRACT_STORAGE.T_REVENUECONFIRM A,CONTRACT_STORAGE.T_SHOPROYALTY B WHERE BUSINESSPROJECT_ID = {drproject["BUSINESSPROJECT_ID"]} AND BUSINESS_STARTDATE <= {"TRUNC(SYSDATE) - 1"}";
                                var dtConfirm = new REVENUECONFIRM(transaction).ExecuteDataTable(strSql, null);
                                if (dtConfirm.Rows.Count > 0)
                                {
                                    model.REVENUE_AMOUNT = dtConfirm.Compute("sum(ACTUAL_REVENUE)", "").TryParseToDecimal(0);
                                    model.ROYALTY_PRICE = dtConfirm.Compute("sum(PARTYA_SHAREPROFIT)", "").TryParseToDecimal(0);
                                    // Only periods with actual revenue above zero add to the day
                                    // count, so periods without revenue do not dilute the daily
                                    // average.
                                    int businessDays = dtConfirm.Compute("sum(BUSINESS_DAYS)", "ACTUAL_REVENUE > 0").TryParseToInt(0);
                                    // If the latest revenue period ends after yesterday, the days
                                    // not yet elapsed are removed. Example: 30 summed days in a
                                    // period ending 10 days after yesterday leave 20, so revenue
                                    // 600 gives 30.00 a day.
                                    var drEndDate = (dtConfirm.Select("ACTUAL_REVENUE > 0", "BUSINESS_STARTDATE desc"))[0];
                                    if (drEndDate["BUSINESS_ENDDATE"].TryParseToDateTime() > DateTime.Now.AddDays(-1).Date)
                                    {
                                        businessDays -= (drEndDate["BUSINESS_ENDDATE"].TryParseToDateTime() - DateTime.Now.AddDays(-1).Date).Value.Days;
                                    }
                                    if (businessDays > 0)
                                    {
                                        model.REVENUE_DAILYAMOUNT = Math.Round((model.REVENUE_AMOUNT.Value / businessDays), 2);
                                    }
                                    model.COMMISSION_RATIO = dtConfirm.Select("", "BUSINESS_STARTDATE desc")[0]["GUARANTEERATIO"].ToString();
                                }
                            }
                            // Adds the percent sign for display only when a ratio was found, so an
                            // empty ratio stays empty.
                            if (!string.IsNullOrWhiteSpace(model.COMMISSION_RATIO))
                            {
                                model.COMMISSION_RATIO += "%";
                            }
                            // For the group's project that ended earliest before yesterday, a copy
                            // of the group model is built. Its revenue and ratio are computed the
                            // same way from that project's split or confirm rows, and it is added
                            // to HisProjectList.
                            if (dtBusinessProject.Select(whereString1 + " and PROJECT_ENDDATE < '" + DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd") + "'").Length != 0)
                            {
                                var drproject1 = dtBusinessProject.Select(whereString1 + " and PROJECT_ENDDATE < '" + DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd") + "'", "PROJECT_ENDDATE")[0];
                                BrandCombineModel modelhis = new BrandCombineModel()
                                {
                                    WECHATAPPSIGN_ID = model.WECHATAPPSIGN_ID,
                                    WECHATAPPSIGN_NAME = model.WECHATAPPSIGN_NAME,
                                    BRAND_ID = model.BRAND_ID,
                                    BRAND_PID = model.BRAND_PID,
                                    BRAND_INDEX = model.BRAND_INDEX,
                                    BRAND_NAME = model.BRAND_NAME,
                                    BRAND_CATEGORY = model.BRAND_CATEGORY,
                                    BRAND_INTRO = model.BRAND_INTRO,
                                    COMMISSION_RATIO = model.COMMISSION_RATIO,
                                    OWNERUNIT_ID = model.OWNERUNIT_ID,
                                    OWNERUNIT_NAME = model.OWNERUNIT_NAME,
                                    PROVINCE_CODE = model.PROVINCE_CODE,
                                    STAFF_ID = model.STAFF_ID,
                                    STAFF_NAME = model.STAFF_NAME,
                                    OPERATE_DATE = model.OPERATE_DATE,
                                    BRAND_INDUSTRY = model.BRAND_INDUSTRY,
                                    BRAND_TYPE = model.BRAND_TYPE,
                                    BRAND_STATE = model.BRAND_STATE,
                                    BRAND_DESC = model.BRAND_DESC,
                                };
                                // Reuses the split-row source for the ended project, so its
                                // figures are computed independently of the current project's
                                // above.
                                strSql = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECT_ID = " + drproject1["BUSINESSPROJECT_ID"] + " AND REVENUE_AMOUNT IS NOT NULL AND ACCOUNT_TYPE = 1000";
                                dtProjectDetail = new SERVERPARTSHOP(transaction).ExecuteDataTable(strSql, null);
                                if (dtProjectDetail.Rows.Count > 0)
                                {
                                    if (dtProjectDetail.Select("SHOPROYALTY_ID is not null").Length != 0)
                                    {
                                        int totalDays1 = 0;
                                        modelhis.REVENUE_AMOUNT = 0;
                                        modelhis.ROYALTY_PRICE = 0;
                                        foreach (DataRow dritem in dtProjectDetail.DefaultView.ToTable(true, "SHOPROYALTY_ID").Rows)
                                        {
                                            var drdetail = dtProjectDetail.Select("SHOPROYALTY_ID = " + dritem[0], "STATISTICS_DATE desc")[0];
                                            modelhis.REVENUE_AMOUNT += drdetail["REVENUE_AMOUNT"].TryParseToDecimal(0);
                                            modelhis.ROYALTY_PRICE += drdetail["ROYALTY_PRICE"].TryParseToDecimal(0);
                                            totalDays1 += drdetail["BUSINESSDAYS"].TryParseToInt(0);
                                        }
                                        if (totalDays1 > 0)
                                        {
                                            modelhis.REVENUE_DAILYAMOUNT = Math.Round((modelhis.REVENUE_AMOUNT.Value / totalDays1), 2);
                                        }
                                        modelhis.COMMISSION_RATIO = dtProjectDetail.Select("", "STATISTICS_DATE desc")[0]["GUARANTEERATIO"].ToString();
                                    }
                                    else
                                    {
                                        modelhis.REVENUE_AMOUNT = dtProjectDetail.Rows[0]["REVENUE_AMOUNT"].TryParseToDecimal(0);
                                        modelhis.ROYALTY_PRICE = dtProjectDetail.Rows[0]["ROYALTY_PRICE"].TryParseToDecimal(0);
                                        if (dtProjectDetail.Rows[0]["BUSINESSDAYS"].TryParseToInt(0) > 0)
                                        {
                                            modelhis.REVENUE_DAILYAMOUNT = Math.Round((modelhis.REVENUE_AMOUNT.Value / dtProjectDetail.Rows[0]["BUSINESSDAYS"].TryParseToInt(0)), 2);
                                        }
                                    }
                                }
                                else
                                {
                                    // Fallback for the ended project when it has no split rows. It
                                    // sums revenue-confirm rows that started by yesterday, as in
                                    // the current-project branch.
                                    strSql = $"SELECT * FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE BUSINESSPROJECT_ID = {drproject1["BUSINESSPROJECT_ID"]} AND BUSINESS_STARTDATE <= {"TRUNC(SYSDATE) - 1"}";
                                    var dtConfirm = new REVENUECONFIRM(transaction).ExecuteDataTable(strSql, null);
                                    if (dtConfirm.Rows.Count > 0)
                                    {
                                        modelhis.REVENUE_AMOUNT = dtConfirm.Compute("sum(ACTUAL_REVENUE)", "").TryParseToDecimal(0);
                                        modelhis.ROYALTY_PRICE = dtConfirm.Compute("sum(PARTYA_SHAREPROFIT)", "").TryParseToDecimal(0);
                                        int businessDays = dtConfirm.Compute("sum(BUSINESS_DAYS)", "ACTUAL_REVENUE > 0").TryParseToInt(0);
                                        var drEndDate = (dtConfirm.Select("ACTUAL_REVENUE > 0", "BUSINESS_STARTDATE desc"))[0];
                                        if (drEndDate["BUSINESS_ENDDATE"].TryParseToDateTime() > DateTime.Now.AddDays(-1).Date)
                                        {
                                            businessDays -= (drEndDate["BUSINESS_ENDDATE"].TryParseToDateTime() - DateTime.Now.AddDays(-1).Date).Value.Days;
                                        }
                                        if (businessDays > 0)
                                        {
                                            modelhis.REVENUE_DAILYAMOUNT = Math.Round((modelhis.REVENUE_AMOUNT.Value / businessDays), 2);
                                        }
                                        modelhis.COMMISSION_RATIO = dtConfirm.Select("", "BUSINESS_STARTDATE desc")[0]["GUARANTEERATIO"].ToString();
                                    }
                                }
                                if (!string.IsNullOrWhiteSpace(modelhis.COMMISSION_RATIO))
                                {
                                    modelhis.COMMISSION_RATIO += "%";
                                }
                                // HisProjectList is a ref parameter, so entries accumulate onto
                                // whatever list the caller passed in. Entries are never removed.
                                HisProjectList.Add(modelhis);
                            }
                        }
                        else if (dtShop.Compute("min(BUSINESS_STATE)", whereString1).TryParseToInt(0) == 1000)
                        {
                            // Each shop row's SHOPTRADE is itself a comma list, so they are joined
                            // and then quoted. Example: rows "3,5" and "7" give "SHOPTRADE in
                            // ('3','5','7')". ROYALTY_PRICE is set equal to REVENUE_AMOUNT on this
                            // path.
                            string shoptradestr = string.Join(",", dtShop.Select(whereString1).OfType<DataRow>().Select(r => r["SHOPTRADE"].ToString()));
                            if (dtRevenuedaily != null && dtRevenuedaily.Select("SHOPTRADE in ('" + shoptradestr.Replace(",", "','") + "')").Length != 0)
                            {
                                model.REVENUE_AMOUNT = dtRevenuedaily.Compute("sum(REVENUE_AMOUNT)", "SHOPTRADE in ('" + shoptradestr.Replace(",", "','") + "')").TryParseToDecimal(0);
                                model.ROYALTY_PRICE = model.REVENUE_AMOUNT;
                                int totalDays1 = dtRevenuedaily.Compute("sum(BUSINESSDAYS)", "SHOPTRADE in ('" + shoptradestr.Replace(",", "','") + "')").TryParseToInt(0);
                                if (totalDays1 > 0)
                                {
                                    model.REVENUE_DAILYAMOUNT = Math.Round((model.REVENUE_AMOUNT.Value / totalDays1), 2);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Lists the distinct service areas where the group's brands have shops in
                        // business state 1000, deduplicated by service-area ID.
                        model.ServerpartList = new List<CommonModel>();
                        foreach (var drServerpart in dtShop.Select(whereString1 + " and BUSINESS_STATE in (1000)"))
                        {
                            if (model.ServerpartList.Count == 0 || !model.ServerpartList.Exists(o => o.value == drServerpart[0].ToString()))
                            {
                                model.ServerpartList.Add(new CommonModel() { label = drServerpart[1].ToString(), value = drServerpart[0].ToString() });
                            }
                        }
                    }
                }
                // Without service areas, groups are ranked by how many service areas they appear
                // in. With service areas, they are ranked by daily revenue, and groups without a
                // figure have a null value.
                if (string.IsNullOrWhiteSpace(SERVERPART_IDS))
                {
                    result = result.OrderByDescending(o => o.ServerpartList.Count).ToList();
                }
                else
                {
                    result = result.OrderByDescending(o => o.REVENUE_DAILYAMOUNT).ToList();
                }
                // The lookup tables are cleared and disposed once every group has been filled.
                dtBusinessProject.Clear(); dtBusinessProject.Dispose();
                dtMerchan.Clear(); dtMerchan.Dispose();
                dtShop.Clear(); dtShop.Dispose();
                dtAUTOSTATISTICS.Clear(); dtAUTOSTATISTICS.Dispose();
                dtRevenuedaily.Clear(); dtRevenuedaily.Dispose();
                dtBRAND_TYPE.Clear(); dtBRAND_TYPE.Dispose();
            }
            // dtAllBRAND is released on every path, including when no brand matched.
            dtAllBRAND.Clear(); dtAllBRAND.Dispose();
            return result;
        }

        /// <summary>
        /// 校验逗号分隔的数字ID列表，格式不正确时返回NULL
        /// </summary>
        /// <param name="ids">ID列表 | 逗号分割</param>
        /// <returns></returns>
        private static string SafeIdList(string ids)
        {
            // Blank input is returned unchanged, so callers' IsNullOrWhiteSpace checks still skip
            // their clause instead of seeing "NULL".
            if (string.IsNullOrWhiteSpace(ids))
            {
                return ids;
            }
            // The pattern allows integers with an optional minus sign, separated by commas, with
            // spaces around them. "1, 2,-3" is kept as is, while "1;2" or "1,a" becomes "NULL".
            return System.Text.RegularExpressions.Regex.IsMatch(ids, @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$") ? ids : "NULL";
        }
        #endregion

        #region 字段绑定
        /// <summary>
        /// 字段绑定
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="drBRAND"></param>
        /// <param name="brandModel"></param>
        public static void BindDataRowToModel(Transaction transaction, DataRow drBRAND, BRANDModel brandModel)
        {
            // Each numeric column is assigned only when its text is non-empty, so DBNull leaves
            // the matching nullable property unset. The row must contain every column named here,
            // or indexing fails.
            if (drBRAND["BRAND_ID"].ToString() != "")
            {
                brandModel.BRAND_ID = drBRAND["BRAND_ID"].TryParseToInt(0);
            }
            if (drBRAND["BRAND_PID"].ToString() != "")
            {
                brandModel.BRAND_PID = drBRAND["BRAND_PID"].TryParseToInt(0);
            }
            if (drBRAND["BRAND_INDEX"].ToString() != "")
            {
                brandModel.BRAND_INDEX = drBRAND["BRAND_INDEX"].TryParseToInt(0);
            }
            brandModel.BRAND_NAME = drBRAND["BRAND_NAME"].ToString();
            if (drBRAND["BRAND_CATEGORY"].ToString() != "")
            {
                brandModel.BRAND_CATEGORY = drBRAND["BRAND_CATEGORY"].TryParseToInt(0);
            }
            if (!string.IsNullOrWhiteSpace(drBRAND["BRAND_INDUSTRY"].ToString()))
            {
                brandModel.BRAND_INDUSTRY = drBRAND["BRAND_INDUSTRY"].TryParseToInt(0);
            }
            if (drBRAND["BRAND_TYPE"].ToString() != "")
            {
                brandModel.BRAND_TYPE = drBRAND["BRAND_TYPE"].TryParseToInt(0);
            }
            if (drBRAND["MANAGE_TYPE"].ToString() != "")
            {
                brandModel.MANAGE_TYPE = drBRAND["MANAGE_TYPE"].TryParseToShort(0);
            }
            brandModel.BRAND_INTRO = drBRAND["BRAND_INTRO"].ToString();
            // Relative paths starting with "/" get CoopMerchantUrls prepended. Example:
            // "/logo/a.png" becomes that base URL followed by "/logo/a.png". Absolute URLs are
            // left alone.
            if (!string.IsNullOrWhiteSpace(brandModel.BRAND_INTRO) && brandModel.BRAND_INTRO.StartsWith("/"))
            {
                brandModel.BRAND_INTRO = AppSettings.CoopMerchantUrls + brandModel.BRAND_INTRO;
            }
            if (drBRAND["BRAND_STATE"].ToString() != "")
            {
                brandModel.BRAND_STATE = drBRAND["BRAND_STATE"].TryParseToShort(0);
            }
            if (drBRAND["WECHATAPPSIGN_ID"].ToString() != "")
            {
                brandModel.WECHATAPPSIGN_ID = drBRAND["WECHATAPPSIGN_ID"].TryParseToInt(0);
            }
            brandModel.WECHATAPPSIGN_NAME = drBRAND["WECHATAPPSIGN_NAME"].ToString();
            brandModel.WECHATAPP_APPID = drBRAND["WECHATAPP_APPID"].ToString();
            if (drBRAND["OWNERUNIT_ID"].ToString() != "")
            {
                brandModel.OWNERUNIT_ID = drBRAND["OWNERUNIT_ID"].TryParseToInt(0);
            }
            brandModel.OWNERUNIT_NAME = drBRAND["OWNERUNIT_NAME"].ToString();
            if (drBRAND["PROVINCE_CODE"].ToString() != "")
            {
                brandModel.PROVINCE_CODE = drBRAND["PROVINCE_CODE"].TryParseToInt(0);
            }
            if (drBRAND["STAFF_ID"].ToString() != "")
            {
                brandModel.STAFF_ID = drBRAND["STAFF_ID"].TryParseToInt(0);
            }
            brandModel.STAFF_NAME = drBRAND["STAFF_NAME"].ToString();
            if (drBRAND["OPERATE_DATE"].ToString() != "")
            {
                brandModel.OPERATE_DATE = drBRAND["OPERATE_DATE"].TryParseToDateTime();
            }
            brandModel.BRAND_DESC = drBRAND["BRAND_DESC"].ToString();
            // COMMISSION_RATIO is copied as raw text, and GetCombineBrandList later adds the
            // percent sign.
            brandModel.COMMISSION_RATIO = drBRAND["COMMISSION_RATIO"].ToString();
        }
        #endregion

        #region 获取品牌详细信息
        /// <summary>
        /// 获取品牌详细信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BRANDId"></param>
        /// <returns></returns>
        public static BRANDModel GetBRANDDetail(Transaction transaction, int BRANDId)
        {
            BRANDModel brandModel = new BRANDModel();
            // When no row has this ID, the freshly constructed model is returned with every
            // property at its default.
            string whereString = "WHERE BRAND_ID = " + BRANDId;
            System.Data.DataTable dt = new OWNERUNIT(transaction).ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_BRAND " + whereString, null);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(transaction, dt.Rows[0], brandModel);
                if (brandModel.BRAND_INDUSTRY.HasValue)
                {
                    AUTOSTATISTICS _AUTOSTATISTICS = new AUTOSTATISTICS(transaction);
                    _AUTOSTATISTICS.AUTOSTATISTICS_ID = brandModel.BRAND_INDUSTRY;
                    if (_AUTOSTATISTICS.Select())
                    {
                        brandModel.BUSINESSTRADE_NAME = _AUTOSTATISTICS.AUTOSTATISTICS_NAME;
                    }
                }
                // Unlike the list methods, the brand filter is applied in SQL, so only this
                // brand's active merchant links are fetched. The first one is used.
                string strSql = @"SELECT 
                        A.COOPMERCHANTS_ID,A.COOPMERCHANTS_NAME 
                    FROM 
                        COOP_MERCHANT.T_COOPMERCHANTS A,
                        COOP_MERCHANT.T_RTCOOPMERCHANTS B 
                    WHERE 
                        A.COOPMERCHANTS_ID = B.COOPMERCHANTS_ID AND 
                        A.COOPMERCHANTS_STATE = 1 AND B.BUSINESS_BRAND = " + BRANDId;
                System.Data.DataTable dtMerchan = new COOPMERCHANTS(transaction).ExecuteDataTable(strSql, null);
                if (dtMerchan.Rows.Count > 0)
                {
                    brandModel.MerchantID = dtMerchan.Rows[0]["COOPMERCHANTS_ID"].ToString();
                    // The encrypted ID is derived from the string form of MerchantID, while
                    // GetBRANDList encrypts the raw column value.
                    brandModel.MerchantID_Encrypt = brandModel.MerchantID.ToEncrypt();
                    brandModel.MerchantName = dtMerchan.Rows[0]["COOPMERCHANTS_NAME"].ToString();
                }
                brandModel.ServerpartList = new List<CommonModel>();
                int totalCount = 0;
                // PageSize 9999 with PageIndex 1 fetches the brand's valid, state-1000 shops in
                // one page. The brand ID is converted to short to match the shop model's
                // BUSINESS_BRAND.
                var searchModel = new SearchModel<SERVERPARTSHOPModel>() { SearchParameter = new SERVERPARTSHOPModel() { ISVALID = 1, BUSINESS_STATE = 1000, BUSINESS_BRAND = brandModel.BRAND_ID.TryParseToShort(0) }, PageIndex = 1, PageSize = 9999 };
                // The shop helper may return several shops in the same service area, and the
                // Exists check keeps each service area once.
                foreach (var ShopModel in ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, ref totalCount, searchModel))
                {
                    if (brandModel.ServerpartList.Count == 0 || !brandModel.ServerpartList.Exists(o => o.value == ShopModel.SERVERPART_ID.ToString()))
                    {
                        brandModel.ServerpartList.Add(new CommonModel() { label = ShopModel.SERVERPART_NAME, value = ShopModel.SERVERPART_ID.ToString() });
                    }
                }
            }
            return brandModel;
        }
        #endregion

        #region 绑定品牌Model
        /// <summary>
        /// 绑定品牌Model
        /// </summary>
        /// <param name="brandModel"></param>
        /// <param name="_BRAND"></param>
        public static void BindObjectToModel(BRANDModel brandModel, BRAND _BRAND)
        {
            // Copies an already loaded BRAND entity into the model without querying. Only
            // BRAND_INDUSTRY needs conversion, because the entity stores it as text.
            brandModel.BRAND_ID = _BRAND.BRAND_ID;
            brandModel.BRAND_PID = _BRAND.BRAND_PID;
            brandModel.BRAND_INDEX = _BRAND.BRAND_INDEX;
            brandModel.BRAND_NAME = _BRAND.BRAND_NAME;
            brandModel.BRAND_CATEGORY = _BRAND.BRAND_CATEGORY;
            if (!string.IsNullOrWhiteSpace(_BRAND.BRAND_INDUSTRY))
            {
                // Blank industry text leaves the model's BRAND_INDUSTRY unset instead of storing
                // the parse fallback 0.
                brandModel.BRAND_INDUSTRY = _BRAND.BRAND_INDUSTRY.TryParseToInt(0);
            }
            brandModel.BRAND_TYPE = _BRAND.BRAND_TYPE;
            brandModel.BRAND_INTRO = _BRAND.BRAND_INTRO;
            if (!string.IsNullOrWhiteSpace(brandModel.BRAND_INTRO) && brandModel.BRAND_INTRO.StartsWith("/"))
            {
                // Same relative-path prefixing as BindDataRowToModel, so models from rows and from
                // entities show the same logo URL form.
                brandModel.BRAND_INTRO = AppSettings.CoopMerchantUrls + brandModel.BRAND_INTRO;
            }
            brandModel.BRAND_STATE = _BRAND.BRAND_STATE;
            brandModel.WECHATAPPSIGN_ID = _BRAND.WECHATAPPSIGN_ID;
            brandModel.WECHATAPPSIGN_NAME = _BRAND.WECHATAPPSIGN_NAME;
            brandModel.WECHATAPP_APPID = _BRAND.WECHATAPP_APPID;
            brandModel.OWNERUNIT_ID = _BRAND.OWNERUNIT_ID;
            brandModel.OWNERUNIT_NAME = _BRAND.OWNERUNIT_NAME;
            brandModel.PROVINCE_CODE = _BRAND.PROVINCE_CODE;
            brandModel.STAFF_ID = _BRAND.STAFF_ID;
            brandModel.STAFF_NAME = _BRAND.STAFF_NAME;
            brandModel.OPERATE_DATE = _BRAND.OPERATE_DATE;
            brandModel.BRAND_DESC = _BRAND.BRAND_DESC;
        }
        #endregion

        #region 操作品牌
        /// <summary>
        /// 操作品牌
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="brandModel">操作实体</param>
        /// <param name="FailureString">错误日志</param>
        /// <returns>true：操作成功 | false：操作失败</returns>
        public static bool SynchroBRAND(Transaction transaction, BRANDModel brandModel, ref string FailureString)
        {
            bool flag = true;
            // A brand may only be attached to a leaf industry. Any industry that is the parent of
            // another record makes the save fail before anything is written.
            if (brandModel.BRAND_INDUSTRY.HasValue)
            {
                //判断业态是否有下级，有下级不允许添加品牌
                if (new AUTOSTATISTICS(transaction).GetCount("WHERE AUTOSTATISTICS_PID = " + brandModel.BRAND_INDUSTRY) > 0)
                {
                    // FailureString is written only on failure, and the caller reads it through
                    // ref.
                    FailureString = "同步失败，请选择子级经营业态";
                    return false;
                }
            }
            string TableExcuteSQL;
            // These model properties are for display or search only and have no column in the
            // brand table, so they are kept out of the generated statement.
            List<string> ignorePropertyList = new List<string>();
            Dictionary<string, string> dictionaryMapping = new Dictionary<string, string>();
            string TableName = "COOP_MERCHANT.T_BRAND";
            string Identity = "BRAND_ID";
            string Sequence = "SEQ_BRAND";
            BRAND brand = new BRAND(transaction);
            ignorePropertyList.Add("BUSINESSTRADE_NAME");
            ignorePropertyList.Add("SPREGIONTYPE_IDS");
            ignorePropertyList.Add("SERVERPART_IDS");
            ignorePropertyList.Add("MerchantID");
            ignorePropertyList.Add("MerchantID_Encrypt");
            ignorePropertyList.Add("MerchantName");
            ignorePropertyList.Add("ServerpartList");
            // A model with a BRAND_ID means update, and the row must already exist. A model
            // without one means insert with a new sequence value.
            if (brandModel.BRAND_ID.HasValue)//判断添加还修改
            {
                string whereString = " WHERE BRAND_ID = " + brandModel.BRAND_ID;
                if (brand.ExecuteDataTable("SELECT * FROM " + TableName + whereString, null).Rows.Count > 0)
                {
                    // Mode 1 builds an update limited by the same WHERE clause used in the
                    // existence check above.
                    TableExcuteSQL = OperationDataHelper<BRANDModel>.GetTableExcuteSQL(brandModel, 1, TableName, Identity, Sequence, dictionaryMapping, ignorePropertyList, whereString);
                }
                else
                {
                    FailureString = "更新失败，数据不存在";
                    return false;
                }
            }
            else
            {
                // The next sequence value is fetched first and written into the model. The insert
                // then carries an explicit ID, and the caller can read the new BRAND_ID from the
                // model afterwards.
                var dtIdentity = brand.ExecuteDataTable($"SELECT {Sequence}.NEXTVAL FROM DUAL", null);
                brandModel.BRAND_ID = dtIdentity.Rows[0][0].TryParseToInt(0);
                // Mode 0 builds an insert with no WHERE clause.
                TableExcuteSQL = OperationDataHelper<BRANDModel>.GetTableExcuteSQL(brandModel, 0, TableName, Identity, Sequence, dictionaryMapping, ignorePropertyList, "");
            }
            // Both paths reach here with their statement built. A database error is not caught
            // here, so the method returns true only after ExecuteNonQuery completes.
            brand.ExecuteNonQuery(TableExcuteSQL, null);
            return flag;
        }
        #endregion

        #region 删除品牌
        /// <summary>
        /// 删除品牌
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BRANDId"></param>
        /// <returns></returns>
        public static bool DeleteBRAND(Transaction transaction, int? BRANDId)
        {
            // Deleting is a soft delete that sets BRAND_STATE to 0 and keeps the row. The method
            // returns false for a null ID or an ID with no matching brand.
            bool flag = false;
            if (BRANDId.HasValue)
            {
                BRAND _BRAND = new BRAND(transaction);
                _BRAND.BRAND_ID = BRANDId;
                if (_BRAND.Select())
                {
                    _BRAND.BRAND_STATE = 0;
                    flag = _BRAND.Update();
                }
            }
            return flag;
        }
        #endregion

        #region 获取品牌节点树,品牌大类分组
        /// <summary>
        /// 获取品牌节点树,品牌大类分组
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BusinessTradeId">大类ID</param>
        /// <param name="ProvinceCode">省份编码</param>
        /// <param name="OwnerUnitId">管理单位</param>
        /// <param name="BrandState">品牌状态</param>
        /// <param name="SearchKey">品牌关键词查询</param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingBrandTree(Transaction transaction, int? BusinessTradeId, int? ProvinceCode, int? OwnerUnitId, int? BrandState, string SearchKey)
        {
            List<NestingModel<CommonTypeModel>> nestingModelList = new List<NestingModel<CommonTypeModel>>();
            // Only brands with category 1000 are included. BusinessTradeId -1 is treated like
            // null, meaning no industry filter.
            string WhereString = "WHERE BRAND_CATEGORY = 1000"; string filterString = "";
            if (BusinessTradeId != null)
            {
                if (BusinessTradeId != -1)
                {
                    WhereString += " AND BRAND_INDUSTRY = " + BusinessTradeId;
                }
            }
            if (ProvinceCode != null)
            {
                WhereString += " AND PROVINCE_CODE = " + ProvinceCode;
            }
            if (OwnerUnitId != null)
            {
                WhereString += " AND OWNERUNIT_ID = " + OwnerUnitId;
            }
            if (BrandState != null)
            {
                WhereString += " AND BRAND_STATE = " + BrandState;
            }
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                // The keyword is applied in memory with doubled quotes. An empty filterString
                // makes Select return every loaded row.
                filterString = "BRAND_NAME like '%" + SearchKey.Replace("'", "''") + "%'";
            }
            // Rows are sorted by category, industry, index and ID. Each brand becomes a leaf node
            // with no children, so the result is a flat list.
            foreach (DataRow dr in new BRAND(transaction).FillDataTable(WhereString, null).Select(filterString, "BRAND_CATEGORY,BRAND_INDUSTRY,BRAND_INDEX,BRAND_ID"))
            {
                NestingModel<CommonTypeModel> nestingModel = new NestingModel<CommonTypeModel>();
                CommonTypeModel commonModel = new CommonTypeModel();
                commonModel.label = dr["BRAND_NAME"].ToString();
                commonModel.value = dr["BRAND_ID"].TryParseToInt(0);
                commonModel.type = 1;
                // The key joins type and ID, so brand 42 gets key "1-42".
                commonModel.key = commonModel.type + "-" + commonModel.value;
                commonModel.ico = dr["BRAND_INTRO"].ToString();
                if (!string.IsNullOrWhiteSpace(commonModel.ico) && commonModel.ico.StartsWith("/"))
                {
                    commonModel.ico = AppSettings.CoopMerchantUrls + commonModel.ico;
                }
                nestingModel.node = commonModel;
                nestingModelList.Add(nestingModel);
            }
            return nestingModelList;
        }
        #endregion

        #region 获取品牌节点树,按品牌大类和品牌名称分组
        /// <summary>
        /// 获取品牌节点树,按品牌大类和品牌名称分组
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BusinessTrade_PID">大类ID</param>
        /// <param name="ProvinceCode">省份编码</param>
        /// <param name="OwnerUnitId">管理单位</param>
        /// <param name="BrandState">品牌状态</param>
        /// <returns></returns>
        public static List<NestingModel<TradeBrandTreeModel>> GetNestingTradeBrandTree(Transaction transaction, int BusinessTrade_PID, int? ProvinceCode, int? OwnerUnitId, int? BrandState = null, string SearchKey = null)
        {
            List<NestingModel<TradeBrandTreeModel>> nestingModelList = new List<NestingModel<TradeBrandTreeModel>>();
            // Industry records of type 2000 form the tree's branches, optionally limited by
            // province and owner unit.
            string whereString = "WHERE AUTOSTATISTICS_TYPE = 2000";
            if (ProvinceCode != null)
            {
                whereString += " AND PROVINCE_CODE = " + ProvinceCode;
            }
            if (OwnerUnitId != null)
            {
                whereString += " AND OWNERUNIT_ID = " + OwnerUnitId;
            }
            var dtBusinessTrade = new AUTOSTATISTICS(transaction).FillDataTable(whereString, null);
            // Brands are loaded once, with no province or owner filter, and the same table is
            // shared by every level of the recursion.
            var dtBrand = new BRAND(transaction).FillDataTable(BrandState == null ? "" : "WHERE BRAND_STATE = 1", null);
            // -1 means start from the industry rows whose parent ID is -1. Any other value makes
            // that single industry the root.
            if (BusinessTrade_PID == -1)
            {
                BinData(-1, dtBusinessTrade, dtBrand, nestingModelList, SearchKey);
            }
            else
            {
                AUTOSTATISTICS _AUTOSTATISTICS = new AUTOSTATISTICS(transaction);
                _AUTOSTATISTICS.AUTOSTATISTICS_ID = BusinessTrade_PID;
                if (_AUTOSTATISTICS.Select())
                {
                    NestingModel<TradeBrandTreeModel> tradeModel = new NestingModel<TradeBrandTreeModel>();
                    TradeBrandTreeModel treeModel = new TradeBrandTreeModel();
                    treeModel.BusinessTrade_Id = _AUTOSTATISTICS.AUTOSTATISTICS_ID;
                    treeModel.BusinessTrade_Name = _AUTOSTATISTICS.AUTOSTATISTICS_NAME;
                    treeModel.BusinessTrade_ICO = _AUTOSTATISTICS.AUTOSTATISTICS_ICO;
                    if (!string.IsNullOrWhiteSpace(treeModel.BusinessTrade_ICO) && treeModel.BusinessTrade_ICO.StartsWith("/"))
                    {
                        treeModel.BusinessTrade_ICO = AppSettings.CoopMerchantUrls + treeModel.BusinessTrade_ICO;
                    }
                    var children = new List<NestingModel<TradeBrandTreeModel>>();
                    if (dtBusinessTrade.Select("AUTOSTATISTICS_PID = " + treeModel.BusinessTrade_Id).Length != 0)
                    {
                        // Children are built by BinData from the same in-memory industry table and
                        // attached only when this industry has child rows.
                        BinData(treeModel.BusinessTrade_Id, dtBusinessTrade, dtBrand, children, SearchKey);
                        tradeModel.children = children;
                    }
                    treeModel.BrandTreeList = GetBrandList(treeModel.BusinessTrade_Id, dtBrand, SearchKey);
                    tradeModel.node = treeModel;
                    // With a search key, a node is kept only if it has kept children or its own
                    // name contains the key. A node whose brands match but whose name does not,
                    // and which has no children, is dropped.
                    if (children.Count > 0 || string.IsNullOrWhiteSpace(SearchKey) || treeModel.BusinessTrade_Name.Contains(SearchKey))
                    {
                        nestingModelList.Add(tradeModel);
                    }
                }
            }
            // Only the industry table is disposed here. dtBrand is not cleared.
            dtBusinessTrade.Clear(); dtBusinessTrade.Dispose();
            return nestingModelList;
        }
        /// <summary>
        /// 街区及品牌数据绑定
        /// </summary>
        /// <param name="BusinessTrade_PID"></param>
        /// <param name="dataTable"></param>
        /// <param name="dtBrand"></param>
        /// <param name="nestingModelList"></param>
        public static void BinData(int? BusinessTrade_PID, DataTable dataTable, DataTable dtBrand, List<NestingModel<TradeBrandTreeModel>> nestingModelList, string SearchKey)
        {
            // Depth-first recursion over the in-memory industry table, where each call handles one
            // parent's direct children ordered by index and then ID. The recursion ends at
            // industries with no child rows.
            foreach (DataRow dr in dataTable.Select($"AUTOSTATISTICS_PID = " + BusinessTrade_PID, "AUTOSTATISTICS_INDEX,AUTOSTATISTICS_ID"))
            {
                NestingModel<TradeBrandTreeModel> tradeModel = new NestingModel<TradeBrandTreeModel>();
                TradeBrandTreeModel treeModel = new TradeBrandTreeModel();
                treeModel.BusinessTrade_Id = dr["AUTOSTATISTICS_ID"].TryParseToInt(0);
                treeModel.BusinessTrade_Name = dr["AUTOSTATISTICS_NAME"].ToString();
                treeModel.BusinessTrade_ICO = dr["AUTOSTATISTICS_ICO"].ToString();
                if (!string.IsNullOrWhiteSpace(treeModel.BusinessTrade_ICO) && treeModel.BusinessTrade_ICO.StartsWith("/"))
                {
                    treeModel.BusinessTrade_ICO = AppSettings.CoopMerchantUrls + treeModel.BusinessTrade_ICO;
                }
                var children = new List<NestingModel<TradeBrandTreeModel>>();
                // Recursion only happens when the child Select finds rows, so leaf industries keep
                // children null rather than an empty list.
                if (dataTable.Select("AUTOSTATISTICS_PID = " + treeModel.BusinessTrade_Id).Length != 0)
                {
                    BinData(treeModel.BusinessTrade_Id, dataTable, dtBrand, children, SearchKey);
                    tradeModel.children = children;
                }
                treeModel.BrandTreeList = GetBrandList(treeModel.BusinessTrade_Id, dtBrand, SearchKey);
                tradeModel.node = treeModel;
                // Same pruning rule as the root node, so the search key trims branches whose names
                // do not match at every depth.
                if (children.Count > 0 || string.IsNullOrWhiteSpace(SearchKey) || treeModel.BusinessTrade_Name.Contains(SearchKey))
                {
                    nestingModelList.Add(tradeModel);
                }
            }
        }
        /// <summary>
        /// 获取品牌列表
        /// </summary>
        /// <param name="BusinessTrade_Id"></param>
        /// <param name="dtBrand"></param>
        /// <param name="SearchKey"></param>
        /// <returns></returns>
        public static List<BrandTreeModel> GetBrandList(int? BusinessTrade_Id, DataTable dtBrand, string SearchKey)
        {
            List<BrandTreeModel> brandTreeList = new List<BrandTreeModel>();
            // The keyword filter is appended with AND and escaped quotes, and it is empty when no
            // key is given.
            string filterString = !string.IsNullOrWhiteSpace(SearchKey) ? " and BRAND_NAME like '%" + SearchKey.Replace("'", "''") + "%'" : "";
            // The industry ID is compared as quoted text. A null ID gives "BRAND_INDUSTRY = ''",
            // which matches only brands whose industry text is empty.
            foreach (DataRow dr in dtBrand.Select("BRAND_INDUSTRY = '" + BusinessTrade_Id + "'" + filterString, "BRAND_INDEX,BRAND_NAME"))
            {
                BrandTreeModel brandTreeModel = new BrandTreeModel();
                brandTreeModel.Brand_ID = dr["BRAND_ID"].TryParseToInt(0);
                brandTreeModel.Brand_Name = dr["BRAND_NAME"].ToString();
                brandTreeModel.Brand_ICO = dr["BRAND_INTRO"].ToString();
                if (!string.IsNullOrWhiteSpace(brandTreeModel.Brand_ICO) && brandTreeModel.Brand_ICO.StartsWith("/"))
                {
                    brandTreeModel.Brand_ICO = AppSettings.CoopMerchantUrls + brandTreeModel.Brand_ICO;
                }
                brandTreeList.Add(brandTreeModel);
            }
            return brandTreeList;
        }
        #endregion

        #region 根据服务区店铺获取品牌列表
        /// <summary>
        /// 根据服务区店铺获取品牌列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartShopIds">服务区店铺IDs | 逗号分割</param>
        /// <returns></returns>
        public static List<BRANDModel> GetBusinessBrandList(Transaction transaction, string ServerpartShopIds)
        {
            List<BRANDModel> list = new List<BRANDModel>();
            // Loads the given shops that carry a brand. A malformed ID list becomes IN (NULL) and
            // yields no shops.
            var dt_shop = new SERVERPARTSHOP(transaction).FillDataTable($@"WHERE BUSINESS_BRAND IS NOT NULL AND SERVERPARTSHOP_ID IN ({SafeIdList(ServerpartShopIds)})", null);
            if (dt_shop.Rows.Count > 0)
            {
                // Distinct brand ID and name pairs, in brand-name order, so each brand is built
                // once however many shops carry it.
                foreach (DataRow dr in dt_shop.DefaultView.ToTable(true, new string[] { "BUSINESS_BRAND", "BRAND_NAME" }).Select("", "BRAND_NAME"))
                {
                    BRAND _BRAND = new BRAND(transaction);
                    // The entity is located through its encrypted ID. Brands that Select cannot
                    // find are skipped rather than added empty.
                    _BRAND.BRAND_ID_Encrypt = dr["BUSINESS_BRAND"].ToEncrypt();
                    if (_BRAND.Select())
                    {
                        BRANDModel brandModel = new BRANDModel();
                        BindObjectToModel(brandModel, _BRAND);
                        brandModel.ServerpartList = new List<CommonModel>();
                        // The shared view's RowFilter is reset for each brand before ToTable. The
                        // distinct service areas taken next therefore belong only to the current
                        // brand.
                        dt_shop.DefaultView.RowFilter = "BUSINESS_BRAND = " + dr["BUSINESS_BRAND"];
                        foreach (DataRow dritem in dt_shop.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_NAME" }).Select("", "SERVERPART_NAME"))
                        {
                            CommonModel commonModel = new CommonModel();
                            // The literal text 服务区 is removed from each service-area name for a
                            // shorter label. The ID is left unchanged.
                            commonModel.label = dritem["SERVERPART_NAME"].ToString().Replace("服务区", "");
                            commonModel.value = dritem["SERVERPART_ID"].ToString();
                            brandModel.ServerpartList.Add(commonModel);
                        }
                        list.Add(brandModel);
                    }
                }
            }
            return list;
        }
        #endregion
    }
}
