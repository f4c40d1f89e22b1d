/*
 * Builds shop-level lists from the contract and highway storage schemas. GetShopReceivables runs
 * three queries: active contracts, valid business projects with their royalty rows, and valid
 * shops grouped by service area and brand. It then links each shop group to its projects and their
 * contracts in memory, flags rows whose contract or project data is incomplete or inconsistent,
 * and appends contracts that no shop project reached. GetServerPartShopNewList resolves
 * service-area codes to ids, reads valid shops from a combined view, and filters and sorts them
 * through a DataView before mapping them to models. Both methods pass each caller-supplied id list
 * through ToSafeIdList before it goes into SQL text.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 商铺帮助类
    /// </summary>
    public partial class ServerpartShopHelper
    {
        /// <summary>
        /// 获取商铺应收账款
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartId">服务区ID</param>
        /// <param name="BusinessState">经营状态（40-在营；70-自用）</param>
        /// <param name="BusinessType">业务状态</param>
        /// <param name="HisProjectList"></param>
        /// <returns></returns>
        public static List<AccountReceivablesModel> GetShopReceivables(SuperMap.RealEstate.ServiceModel.Transaction transaction, string ServerpartId, string BusinessState, string BusinessType,
            ref List<AccountReceivablesModel> HisProjectList)
        {
            // receivables collects one row per shop group or per matched project.
            // compactReceivables collects the leftover contracts, which are appended only at the
            // very end.
            List<AccountReceivablesModel> receivables = new List<AccountReceivablesModel>();
            List<AccountReceivablesModel> compactReceivables = new List<AccountReceivablesModel>();
            string sqlStr, sqlFilter = "";
            // The same filter text is reused by all three queries and always targets alias B. In
            // the first two queries B is the contract–service area link table, and in the third it
            // is the shop table, so each result is restricted by service area.
            if (!string.IsNullOrWhiteSpace(ServerpartId)) sqlFilter += " AND B.SERVERPART_ID IN (" + ToSafeIdList(ServerpartId) + ")";
            //1.查询条件组
            REGISTERCOMPACT rc = new REGISTERCOMPACT(transaction);
            // Returns one row per distinct combination of contract, service area and sub-record,
            // limited to COMPACT_STATE and COMPACT_DETAILS 1000. A single contract can therefore
            // occupy several rows.
            sqlStr = string.Format(@"SELECT 
                    A.REGISTERCOMPACT_ID,A.SECONDPART_NAME,A.SECONDPART_MOBILE,A.SECONDPART_LINKMAN,A.THREEPART_LINKMAN,
                    A.SECONDPART_ID,A.ATTACHMENT_STATE,A.DURATION,B.SERVERPART_ID,C.COMPACT_CHILDTYPE,A.COMPACT_NAME,
	                C.BUSINESS_TRADE,C.BUSINESS_TYPE,C.OPERATING_AREA,C.OPERATING_SCOPE,C.SETTLEMENT_MODES 
                FROM 
                    CONTRACT_STORAGE.T_REGISTERCOMPACT A,
                    CONTRACT_STORAGE.T_RTREGISTERCOMPACT B,
                    CONTRACT_STORAGE.T_REGISTERCOMPACTSUB C 
                WHERE 
                    A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND 
                    A.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND 
                    A.COMPACT_STATE = 1000 AND A.COMPACT_DETAILS = 1000{0} 
                GROUP BY 
                    A.REGISTERCOMPACT_ID,A.SECONDPART_NAME,A.SECONDPART_MOBILE,A.SECONDPART_LINKMAN,A.THREEPART_LINKMAN,
                    A.SECONDPART_ID,A.ATTACHMENT_STATE,A.DURATION,B.SERVERPART_ID,C.COMPACT_CHILDTYPE,A.COMPACT_NAME,
	                C.BUSINESS_TRADE,C.BUSINESS_TYPE,C.OPERATING_AREA,C.OPERATING_SCOPE,C.SETTLEMENT_MODES", sqlFilter);
            DataTable dtRC = rc.ExecuteDataTable(sqlStr);
            // dtRCsub starts as a full copy of dtRC. Each time a shop project is matched to an
            // active contract, one row of that contract is removed, so the rows left after the
            // shop loop are contracts no shop project reached.
            DataTable dtRCsub = dtRC.Copy();//记录没有项目的合同项
            //2.查询条件组
            BUSINESSPROJECT bp = new BUSINESSPROJECT(transaction);
            // The first branch yields one row per royalty record of a valid project, taking
            // GUARANTEE_AMOUNT from RENTFEE for business type 2000 and from MINTURNOVER otherwise.
            // The second branch adds valid projects with no royalty record, with null royalty
            // columns and SEPARATE_COUNT 0. RELATE_SHOP wraps the shop id list in commas, e.g.
            // "3,12" becomes ",3,12,", so a LIKE on ",12," matches the whole id 12 and not 112.
            sqlStr = string.Format(@"SELECT 
                    A.BUSINESSPROJECT_ID,A.SERVERPARTSHOP_ID,A.GUARANTEE_PRICE,A.BUSINESS_TYPE,A.PROJECT_DAYS,
                    A.BUSINESSPROJECT_NAME,B.SERVERPART_ID,D.REGISTERCOMPACT_ID,C.SHOPROYALTY_ID,C.NATUREDAY,C.GUARANTEERATIO,
                    CASE A.BUSINESS_TYPE WHEN 2000 THEN C.RENTFEE ELSE C.MINTURNOVER END AS GUARANTEE_AMOUNT,
                    C.SERVERPARTSHOP_ID AS ROYALTY_SHOP,A.PROJECT_STARTDATE,A.PROJECT_ENDDATE,
                    ',' || A.SERVERPARTSHOP_ID || ',' AS RELATE_SHOP,COUNT(C.SHOPROYALTY_ID) AS SEPARATE_COUNT
                FROM 
                    CONTRACT_STORAGE.T_REGISTERCOMPACT E,
                    CONTRACT_STORAGE.T_RTBUSINESSPROJECT D,
                    CONTRACT_STORAGE.T_RTREGISTERCOMPACT B,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                    CONTRACT_STORAGE.T_SHOPROYALTY C 
                WHERE 
                    A.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND 
                    D.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND 
                    A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND 
                    D.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND 
                    D.REGISTERCOMPACT_ID = E.REGISTERCOMPACT_ID AND 
                    E.COMPACT_STATE = 1000 AND E.COMPACT_DETAILS = 1000 AND 
                    A.PROJECT_VALID = 1{0} 
                GROUP BY 
                    A.BUSINESSPROJECT_ID,A.SERVERPARTSHOP_ID,A.GUARANTEE_PRICE,A.BUSINESS_TYPE,A.PROJECT_DAYS,
                    B.SERVERPART_ID,D.REGISTERCOMPACT_ID,C.SHOPROYALTY_ID,C.NATUREDAY,C.GUARANTEERATIO,
                    CASE A.BUSINESS_TYPE WHEN 2000 THEN C.RENTFEE ELSE C.MINTURNOVER END,C.SERVERPARTSHOP_ID,
                    A.BUSINESSPROJECT_NAME,',' || A.SERVERPARTSHOP_ID || ',',A.PROJECT_STARTDATE,A.PROJECT_ENDDATE 
                UNION ALL 
                SELECT 
                    A.BUSINESSPROJECT_ID,A.SERVERPARTSHOP_ID,A.GUARANTEE_PRICE,A.BUSINESS_TYPE,A.PROJECT_DAYS,
                    A.BUSINESSPROJECT_NAME,B.SERVERPART_ID,D.REGISTERCOMPACT_ID,NULL,NULL,NULL,NULL,NULL,
                    A.PROJECT_STARTDATE,A.PROJECT_ENDDATE,',' || A.SERVERPARTSHOP_ID || ',',0 
                FROM 
                    CONTRACT_STORAGE.T_RTBUSINESSPROJECT D,
                    CONTRACT_STORAGE.T_RTREGISTERCOMPACT B,
                    CONTRACT_STORAGE.T_BUSINESSPROJECT A 
                WHERE 
                    A.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND 
                    D.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND 
                    NOT EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_SHOPROYALTY C 
                        WHERE A.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID) AND 
                    A.PROJECT_VALID = 1{0} 
                GROUP BY 
                    A.BUSINESSPROJECT_ID,A.SERVERPARTSHOP_ID,A.GUARANTEE_PRICE,A.BUSINESS_TYPE,A.PROJECT_DAYS,A.BUSINESSPROJECT_NAME,
                    B.SERVERPART_ID,D.REGISTERCOMPACT_ID,',' || A.SERVERPARTSHOP_ID || ',',A.PROJECT_STARTDATE,A.PROJECT_ENDDATE", sqlFilter);
            DataTable dtBP = bp.ExecuteDataTable(sqlStr);
            //3.查询条件组
            if (!string.IsNullOrWhiteSpace(BusinessState)) sqlFilter += " AND B.BUSINESS_STATE IN (" + ToSafeIdList(BusinessState) + ")";
            if (!string.IsNullOrWhiteSpace(BusinessType)) sqlFilter += " AND B.BUSINESS_TYPE IN (" + ToSafeIdList(BusinessType) + ")";
            // Shops sharing service area, brand, trade, short name and unit collapse into one row.
            // WM_CONCAT lists their ids separated by commas, and the lowest state and type stand
            // for the whole group.
            sqlStr = string.Format(@"SELECT 
                    A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,A.SERVERPART_INDEX,
                    A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_TYPE,A.DAYINCAR,
                    B.BUSINESS_BRAND,B.SHOPTRADE,B.SHOPSHORTNAME,B.BUSINESS_UNIT,
                    WM_CONCAT(B.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID,
                    MIN(B.BUSINESS_STATE) AS BUSINESS_STATE,
                    MIN(B.BUSINESS_TYPE) AS BUSINESS_TYPE
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPART A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                WHERE 
                    A.STATISTICS_TYPE = 1000 AND A.STATISTIC_TYPE = 1000 AND 
                    A.SERVERPART_ID = B.SERVERPART_ID AND B.ISVALID = 1{0} 
                GROUP BY 
                    A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,A.SERVERPART_INDEX,
                    A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_TYPE,A.DAYINCAR,
                    B.BUSINESS_BRAND,B.SHOPTRADE,B.SHOPSHORTNAME,B.BUSINESS_UNIT", sqlFilter);
            // Grouped shop rows are visited ordered by trade and then short name, and the output
            // keeps that order.
            SERVERPARTSHOP sps = new SERVERPARTSHOP(transaction);
            //shop遍历按拼音排序
            foreach (DataRow drshop in sps.ExecuteDataTable(sqlStr).Select("", "SHOPTRADE,SHOPSHORTNAME"))
            {
                AccountReceivablesModel accsModel = new AccountReceivablesModel
                {
                    SERVERPART_TYPE = DictionaryHelper.GetFieldEnumName("SERVERPART_TYPE", drshop["SERVERPART_TYPE"].ToString(), transaction, ','),
                    SERVERPART_IDS = drshop["SERVERPART_ID"].ToString(),
                    SERVERPART_NAME = drshop["SERVERPART_NAME"].ToString(),
                    SECTIONFLOW_NUM = drshop["DAYINCAR"].ToString().TryParseToInt(),
                    SERVERPARTSHOP_ID = drshop["SERVERPARTSHOP_ID"].ToString(),
                    SERVERPARTSHOP_NAME = drshop["SHOPSHORTNAME"].ToString(),
                    BUSINESS_STATE = drshop["BUSINESS_STATE"].ToString().TryParseToShort(),
                    BUSINESS_TYPE = drshop["BUSINESS_TYPE"].ToString().TryParseToShort(),
                    COOPMERCHANTS_NAME = drshop["BUSINESS_UNIT"].ToString()
                };
                // The brand is looked up only when the group has a brand id. The id goes through
                // ToEncrypt into BRAND_ID_Encrypt, and brand values are copied only when Select
                // returns true.
                if (drshop["BUSINESS_BRAND"].ToString() != "")
                {
                    BRAND brand = new BRAND(transaction)
                    {
                        BRAND_ID_Encrypt = drshop["BUSINESS_BRAND"].ToEncrypt()
                    };
                    if (brand.Select())
                    {
                        accsModel.BRAND_NAME = brand.BRAND_NAME;
                        accsModel.BUSINESSPROJECT_ICO = brand.BRAND_INTRO;
                        // BRAND_INTRO serves as the icon. A value starting with "/" is prefixed
                        // with AppSettings.CoopMerchantUrls, and any other value is kept as it is.
                        if (!string.IsNullOrWhiteSpace(brand.BRAND_INTRO) && brand.BRAND_INTRO.StartsWith("/")) accsModel.BUSINESSPROJECT_ICO = AppSettings.CoopMerchantUrls + brand.BRAND_INTRO;
                    }
                }
                string modifyFilter = "";
                // Builds an OR of LIKE terms, one per shop id in the group. For ids "12,15" the
                // filter is "RELATE_SHOP like '%,12,%' or RELATE_SHOP like '%,15,%'", which
                // selects every project whose shop list holds either id.
                foreach (string myshopid in drshop["SERVERPARTSHOP_ID"].ToString().Split(','))
                {
                    modifyFilter += (modifyFilter == "" ? "" : " or ") + "RELATE_SHOP like '%," + myshopid + ",%'";
                }
                if (dtBP.Select(modifyFilter).Length > 0)
                {
                    // dtBP has one row per royalty record, so this distinct projection reduces the
                    // matches to one row per project and contract before any model is built.
                    foreach (DataRow dr in dtBP.Select(modifyFilter).CopyToDataTable().DefaultView.ToTable(true, new string[] { "BUSINESSPROJECT_ID", "BUSINESSPROJECT_NAME", "REGISTERCOMPACT_ID", "SERVERPARTSHOP_ID", "PROJECT_STARTDATE", "PROJECT_ENDDATE", "GUARANTEE_PRICE", "BUSINESS_TYPE" }).Rows)
                    {
                        // Each matched project gets its own model, seeded with the group's
                        // service-area, shop and brand values.
                        AccountReceivablesModel model = new AccountReceivablesModel
                        {
                            SERVERPART_TYPE = accsModel.SERVERPART_TYPE,
                            SERVERPART_IDS = accsModel.SERVERPART_IDS,
                            SERVERPART_NAME = accsModel.SERVERPART_NAME,
                            SECTIONFLOW_NUM = accsModel.SECTIONFLOW_NUM,
                            SERVERPARTSHOP_ID = accsModel.SERVERPARTSHOP_ID,
                            SERVERPARTSHOP_NAME = accsModel.SERVERPARTSHOP_NAME,
                            BUSINESS_STATE = accsModel.BUSINESS_STATE,
                            BUSINESS_TYPE = accsModel.BUSINESS_TYPE,
                            COOPMERCHANTS_NAME = accsModel.COOPMERCHANTS_NAME,
                            BRAND_NAME = accsModel.BRAND_NAME,
                            BUSINESSPROJECT_ICO = accsModel.BUSINESSPROJECT_ICO
                        };
                        model.BUSINESSPROJECT_ID = dr["BUSINESSPROJECT_ID"].ToString().TryParseToInt();
                        model.BUSINESSPROJECT_NAME = dr["BUSINESSPROJECT_NAME"].ToString();
                        // Splitting at the first space keeps only the date part of the date-time
                        // text.
                        model.PROJECT_STARTDATE = dr["PROJECT_STARTDATE"].ToString().Split(' ')[0];
                        model.PROJECT_ENDDATE = dr["PROJECT_ENDDATE"].ToString().Split(' ')[0];
                        // Contract details and both checks apply only when the project's contract
                        // is among the active contracts in dtRC.
                        if (dtRC.Select("REGISTERCOMPACT_ID = " + dr["REGISTERCOMPACT_ID"]).Length > 0)
                        {
                            // drs gathers every dtBP row of this project, ordered by royalty id.
                            // dr1 is the dtRC row for the contract of the first of those rows, and
                            // it supplies the merchant, linkman, contract name, duration and
                            // trade.
                            DataRow[] drs = dtBP.Select("BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"], "SHOPROYALTY_ID");
                            DataRow dr1 = dtRC.Select("REGISTERCOMPACT_ID = " + drs[0]["REGISTERCOMPACT_ID"])[0];
                            model.COOPMERCHANTS_NAME = dr1["SECONDPART_NAME"].ToString();
                            model.THREEPART_NAME = dr1["THREEPART_LINKMAN"].ToString();
                            model.REGISTERCOMPACT_ID = dr1["REGISTERCOMPACT_ID"].ToString();
                            model.COMPACT_NAME = dr1["COMPACT_NAME"].ToString();
                            model.COMPACT_DURATION = dr1["DURATION"].ToString().TryParseToInt();
                            model.BUSINESS_TRADE = dr1["BUSINESS_TRADE"].ToString().TryParseToInt();
                            // CompactWarning is set when any required contract field is empty, the
                            // second-party name is the placeholder "待补充", SECONDPART_ID is -1, or
                            // ATTACHMENT_STATE parses to 0.
                            if (dr1["COMPACT_CHILDTYPE"].ToString() == "" || dr1["SECONDPART_NAME"].ToString() == "待补充" ||
                                dr1["SECONDPART_MOBILE"].ToString() == "" || dr1["SECONDPART_LINKMAN"].ToString() == "" ||
                                dr1["SECONDPART_ID"].ToString() == "-1" || dr1["BUSINESS_TRADE"].ToString() == "" ||
                                dr1["BUSINESS_TYPE"].ToString() == "" || dr1["OPERATING_AREA"].ToString() == "" ||
                                dr1["OPERATING_SCOPE"].ToString() == "" || dr1["SETTLEMENT_MODES"].ToString() == "" ||
                                dr1["ATTACHMENT_STATE"].ToString().TryParseToInt() == 0)
                            { model.CompactWarning = true; }
                            // ProjectWarning is set when the project has no shop or no guarantee
                            // price, or has no royalty record (the union branch gives
                            // SEPARATE_COUNT 0), or when its price differs from the summed royalty
                            // amounts. For example, 100000 against amounts 60000 and 40000 passes,
                            // while 100000 against 60000 alone is flagged. Otherwise, for types
                            // other than 2000, any royalty row without its own shop id also flags
                            // it.
                            if (dr["SERVERPARTSHOP_ID"].ToString() == "" || dr["GUARANTEE_PRICE"].ToString().TryParseToDecimal() == 0 ||
                                drs.Sum(o => o.Field<Nullable<decimal>>("SEPARATE_COUNT")) == 0 || dr["GUARANTEE_PRICE"].ToString().TryParseToDecimal() !=
                                drs.Sum(o => o.Field<Nullable<decimal>>("GUARANTEE_AMOUNT")))
                            { model.ProjectWarning = true; }
                            else if (dr["BUSINESS_TYPE"].ToString() != "2000" && drs.Where(o => string.IsNullOrWhiteSpace(o.Field<string>("ROYALTY_SHOP"))).Count() > 0)
                            { model.ProjectWarning = true; }
                            // Only one dtRCsub row of this contract is removed per matched
                            // project, so a contract with several rows can leave some behind.
                            if (dtRCsub.Select("REGISTERCOMPACT_ID = " + dr["REGISTERCOMPACT_ID"]).Length > 0)
                                dtRCsub.Rows.Remove(dtRCsub.Select("REGISTERCOMPACT_ID = " + dr["REGISTERCOMPACT_ID"])[0]);
                        }
                        else
                        {
                            // A project whose contract is not an active contract gets both flags
                            // and keeps no contract id.
                            model.CompactWarning = true;
                            model.ProjectWarning = true;
                        }
                        receivables.Add(model);
                    }
                }
                else
                {
                    // A shop group with no project on any of its shops is still listed, with both
                    // flags and no contract.
                    accsModel.CompactWarning = true;
                    accsModel.ProjectWarning = true;
                    receivables.Add(accsModel);
                }
            }
            // Leftover contracts are added only when neither a state filter nor a type filter was
            // given, ordered by contract name.
            if (string.IsNullOrWhiteSpace(BusinessType) && string.IsNullOrWhiteSpace(BusinessState))
                foreach (DataRow drcompact in dtRCsub.Select("", "COMPACT_NAME"))
                {
                    AccountReceivablesModel model = new AccountReceivablesModel
                    {
                        REGISTERCOMPACT_ID = drcompact["REGISTERCOMPACT_ID"].ToString(),
                        COMPACT_NAME = drcompact["COMPACT_NAME"].ToString(),
                        SERVERPART_IDS = drcompact["SERVERPART_ID"].ToString(),
                        COOPMERCHANTS_NAME = drcompact["SECONDPART_NAME"].ToString(),
                        CompactWarning = true,
                        ProjectWarning = true
                    };
                    // The row is named after the first project that has the same contract and
                    // service area, if any exists.
                    if (dtBP.Select("REGISTERCOMPACT_ID = " + drcompact["REGISTERCOMPACT_ID"] + " and SERVERPART_ID = " + drcompact["SERVERPART_ID"]).Length > 0)
                    {
                        DataRow drbp = dtBP.Select("REGISTERCOMPACT_ID = " + drcompact["REGISTERCOMPACT_ID"] + " and SERVERPART_ID = " + drcompact["SERVERPART_ID"])[0];
                        model.BUSINESSPROJECT_ID = drbp["BUSINESSPROJECT_ID"].ToString().TryParseToInt();
                        model.BUSINESSPROJECT_NAME = drbp["BUSINESSPROJECT_NAME"].ToString();
                    }
                    compactReceivables.Add(model);
                }
            // Cleanup and appending run only when at least one shop row exists. If receivables is
            // empty, compactReceivables is discarded and an empty list is returned.
            if (receivables.Count > 0)
            {
                // Drops rows whose business type is 1000 and that have no contract id. This covers
                // shop groups without a project and project rows whose contract is not active.
                receivables.RemoveAll(o => o.BUSINESS_TYPE == 1000 && string.IsNullOrWhiteSpace(o.REGISTERCOMPACT_ID));
                // Leftover contract rows are appended after the removal, so it never drops them.
                if (compactReceivables.Count > 0) receivables.AddRange(compactReceivables);
            }
            return receivables;
        }

        /// <summary>
        /// 分页获取商铺集合
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverPartId">服务区内码</param>
        /// <param name="serverPartCodes">服务区编号集</param>
        /// <param name="businessState">经营状态</param>
        /// <param name="businessType">经营方式</param>
        /// <param name="searchKeyName">查询字段名集</param>
        /// <param name="searchKeyValue">查询关键字</param>
        /// <param name="orderByKey">排序字段名</param>
        /// <param name="sort">升降序排序</param>
        /// <returns></returns>
        public static List<SERVERPARTSHOPModel> GetServerPartShopNewList(SuperMap.RealEstate.ServiceModel.Transaction transaction, string serverPartId, string serverPartCodes, string businessState, string businessType,
            string searchKeyName, string searchKeyValue, string orderByKey = "", string sort = "")
        {
            List<SERVERPARTSHOPModel> models = new List<SERVERPARTSHOPModel>();
            StringBuilder filter = new StringBuilder();
            // Both filters pass through ToSafeIdList, so only integer ids reach the SQL text.
            if (!string.IsNullOrWhiteSpace(businessState)) filter.Append(" AND BUSINESS_STATE IN( " + ToSafeIdList(businessState) + ") ");
            if (!string.IsNullOrWhiteSpace(businessType)) filter.Append(" AND BUSINESS_TYPE IN( " + ToSafeIdList(businessType) + ") ");

            // The query runs only when service-area codes are given. With blank codes the method
            // returns an empty list even if serverPartId is set.
            if (!string.IsNullOrWhiteSpace(serverPartCodes))
            {
                string serverpartIds = ServerpartHelper.GetServerpartIdsByCodes(transaction, null, serverPartCodes);
                // serverPartId narrows the code-derived ids to their intersection. Codes resolving
                // to "1,2,3" with serverPartId "2,5" leave "2", and an empty intersection skips
                // the query.
                if (!string.IsNullOrWhiteSpace(serverPartId)) serverpartIds = string.Join(",", serverpartIds.Split(",").Intersect(serverPartId.Split(",")));

                if (!string.IsNullOrWhiteSpace(serverpartIds))
                {
                    // Reads only valid shops of the resolved service areas from the combined view,
                    // with the state and type filter appended after the IN list.
                    string selectSql = string.Format(@"SELECT SERVERPART_ID,SERVERPARTSHOP_ID,SERVERPART_NAME,SHOPTRADE,BRAND_NAME,SHOPNAME,BUSINESS_ENDDATE,
                          ISVALID,BUSINESS_TYPE,BUSINESS_STATE,BUSINESS_UNIT,SHOPSHORTNAME,SERVERPARTSHOP_INDEX
                          FROM HIGHWAY_STORAGE.V_SERVERPARTSHOP_COMBINE WHERE ISVALID = 1 AND SERVERPART_ID IN ({0}) {1}", serverpartIds, filter);
                    DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable(selectSql);
                    if (!string.IsNullOrWhiteSpace(searchKeyName) && !string.IsNullOrWhiteSpace(searchKeyValue))
                    {
                        var filterStr = string.Empty;
                        // Single quotes are doubled because the value sits inside a quoted literal
                        // in the DataView filter expression.
                        string keyValue = searchKeyValue.Replace("'", "''");
                        // Each listed column becomes a LIKE term joined by "or". Columns
                        // "SHOPNAME,BRAND_NAME" with value "tea" give " SHOPNAME like '%tea%' or
                        // BRAND_NAME like '%tea%'", so a row matches if any column contains the
                        // value.
                        foreach (var keyName in searchKeyName.Split(","))
                        {
                            filterStr += !string.IsNullOrWhiteSpace(filterStr) ? " or " + keyName + " like '%" + keyValue + "%'" : " " + keyName + " like '%" + keyValue + "%'";
                        }
                        dt.DefaultView.RowFilter = filterStr;
                        // ToTable keeps only the filtered rows in a new table, so the sort below
                        // runs on a view with no filter.
                        dt = dt.DefaultView.ToTable();
                    }
                    // A custom order needs both a field name and a direction. Otherwise rows sort
                    // by business state and then shop id.
                    if (!string.IsNullOrWhiteSpace(orderByKey) && !string.IsNullOrWhiteSpace(sort))
                    {
                        dt.DefaultView.Sort = " " + orderByKey + " " + sort;
                    }
                    else { dt.DefaultView.Sort = "BUSINESS_STATE,SERVERPARTSHOP_ID"; }
                    // ToTable copies the rows in the view's sort order, so the loop below follows
                    // the chosen ordering.
                    dt = dt.DefaultView.ToTable();

                    foreach (DataRow item in dt.Rows)
                    {
                        SERVERPARTSHOPModel model = new SERVERPARTSHOPModel();
                        // BindDataRowToModel fills each new model from the row's columns.
                        BindDataRowToModel(item, model);
                        models.Add(model);
                    }
                }
            }

            return models;
        }

        /// <summary>
        /// 仅保留逗号分隔列表中的整数项
        /// </summary>
        /// <param name="ids">逗号分隔的编号集</param>
        /// <returns></returns>
        private static string ToSafeIdList(string ids)
        {
            // Blank input is returned unchanged. Every caller in this class checks for blank
            // before calling.
            if (string.IsNullOrWhiteSpace(ids)) return ids;
            List<string> items = new List<string>();
            foreach (string item in ids.Split(','))
            {
                long number;
                // Each item is trimmed of spaces and single quotes, kept only if it parses as a
                // long, and rewritten in invariant form. For example, "1, '2',abc" becomes "1,2".
                if (long.TryParse(item.Trim().Trim('\''), out number)) items.Add(number.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // If no item survives, "NULL" is returned. The surrounding IN (NULL) then matches no
            // rows, instead of leaving an empty IN list that the SQL could not parse.
            return items.Count > 0 ? string.Join(",", items) : "NULL";
        }
    }
}
