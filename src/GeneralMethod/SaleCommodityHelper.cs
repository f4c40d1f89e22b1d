/*
 * Reads commodity records, edits them and changes their sale state in the storage schema, and
 * copies commodities into the running schema under a process record. The two list methods build
 * SQL conditions from a SearchModel and query one or more commodity sources. They then filter by
 * keyword, sort and page on the returned DataTable in memory, and map each row to
 * SaleCommodityModel, taking a shop short name from a shop table loaded once beforehand. The shelf
 * methods copy rows into the history table before updating them. The write methods then post a
 * commodity-table download command to each affected shop through the socket service. Every data
 * object is created on the Transaction the caller passes in.
 */
using System;
using System.Data;
using System.Collections.Generic;

using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;

using SuperMap.RealEstate.HighWay.Storage.Business;

using HighwayRunningDAL = SuperMap.RealEstate.HighWay.Running.Business;
using HistoryDAL = SuperMap.RealEstate.HighWay.History.Business;

using SuperMap.RealEstate.ServiceModel;
using HZQR.Common;
using HZQR.Common.Common;
using AlsaRen.Common.Model;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 全国商品维护管理
    /// </summary>
    public class SaleCommodityHelper
    {
        /// <summary>
        /// 取得全国商品列表
        /// </summary>
        public static List<SaleCommodityModel> GetCOMMODITYList( Transaction transaction, ref int TotalCount, SearchModel<SaleCommodityModel> searchModel)
        {
            List<SaleCommodityModel> lstCOMMODITY = new List<SaleCommodityModel>();
            // Each filter string has its own target. whereSql is appended to the commodity query,
            // and whereSqlExistsServerpart narrows the shop table used for shop names.
            // whereSqlData becomes an in-memory RowFilter. QUALIFICATION_ID is applied in memory
            // because in the query it is a computed column (NVL of brand and qualification), not a
            // stored one.
            string whereSql = "", whereSqlExistsServerpart = "", whereSqlData = "", QUALIFICATION_ID = "";
            if (searchModel.SearchParameter != null)
            {
                // The "A." prefix matches the alias that both halves of the UNION below give the
                // commodity view. The listed names are the fields this method turns into
                // conditions by hand further down.
                whereSql = OperationDataHelper<SaleCommodityModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "A.", 
                    new string[] {  "COMMODITY_TYPE", "SERVERPARTSHOP_IDS","QUALIFICATION_ID", "SERVERPART_IDS" });

                if (whereSql != "")
                {
                    // The prefix is " AND " rather than "WHERE " because whereSql is appended
                    // after the fixed join conditions of each half of the UNION.
                    whereSql = " AND " + whereSql;
                }

                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.COMMODITY_TYPE))
                {
                    string COMMODITY_TYPE = searchModel.SearchParameter.COMMODITY_TYPE;
                    // The ref call rewrites COMMODITY_TYPE, and the next line treats the result as
                    // a comma-separated list. For example, "10,1001" becomes COMMODITY_TYPE IN
                    // ('10','1001'). Quotes are doubled first, so each item stays one literal.
                    new COMMODITYTYPE(transaction).GetSubCommodityType(ref COMMODITY_TYPE, COMMODITY_TYPE);
                    whereSql += " AND COMMODITY_TYPE IN ('" + COMMODITY_TYPE.Replace("'", "''").Replace(",", "','") + "')";
                }
                // A single SERVERPART_ID takes precedence: SERVERPART_IDS is only used when
                // SERVERPART_ID is null, so the two are never combined. The same service-area
                // condition narrows both the shop table and the commodity query.
                if (searchModel.SearchParameter.SERVERPART_ID != null)
                {
                    whereSqlExistsServerpart += (whereSqlExistsServerpart == "" ? "WHERE " : " AND ") +
                            "SERVERPART_ID = " + searchModel.SearchParameter.SERVERPART_ID;
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "A.SERVERPART_ID = " + searchModel.SearchParameter.SERVERPART_ID;
                }
                else if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_IDS))
                {
                    // SERVERPART_IDS passes through FilterIds before going into the IN list. For
                    // example, "3, 7" becomes IN (3,7).
                    whereSqlExistsServerpart += (whereSqlExistsServerpart == "" ? "WHERE " : " AND ") +
                            "SERVERPART_ID IN (" + FilterIds(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "A.SERVERPART_ID IN (" + FilterIds(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                // A commodity is kept only if one of the chosen shops is in the same service area
                // and has a SHOPTRADE equal to the commodity's BUSINESSTYPE. The shop table is
                // narrowed to the same shops, so names resolve only against them.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTSHOP_IDS))
                {
                    whereSqlExistsServerpart += (whereSqlExistsServerpart == "" ? "WHERE " : " AND ") +
                        "SERVERPARTSHOP_ID IN (" + FilterIds(searchModel.SearchParameter.SERVERPARTSHOP_IDS) + ")";
                    // The EXISTS uses alias E so it does not clash with alias B, which the first
                    // half of the UNION already uses for the link table.
                    whereSql += " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP E WHERE A.SERVERPART_ID = E.SERVERPART_ID AND A.BUSINESSTYPE = E.SHOPTRADE AND E.SERVERPARTSHOP_ID IN (" + FilterIds(searchModel.SearchParameter.SERVERPARTSHOP_IDS) + "))";
                }
                // This value is only cleaned here and is applied later as a RowFilter, once the
                // computed QUALIFICATION_ID column exists in the result.
                QUALIFICATION_ID = FilterIds(searchModel.SearchParameter.QUALIFICATION_ID);
            }
            // The shop rows are loaded once so that each mapped commodity below can find its shop
            // name with DataTable.Select instead of issuing a query per row.
            DataTable dtSERVERPARTSHOP = new SERVERPARTSHOP(transaction).FillDataTable(whereSqlExistsServerpart);
            // The first half returns commodities that have link rows to a business commodity;
            // their QUALIFICATION_ID is COMMODITY_BRAND, falling back to the linked qualification
            // id as text. The second half returns commodities with no link row, with a NULL
            // business id and the brand as qualification. UNION ALL keeps duplicates, so a
            // commodity linked twice appears twice. Both halves get the same whereSql.
            DataTable dtCOMMODITY = new COMMODITY(transaction).ExecuteDataTable(@"SELECT 
                    A.*,C.COMMODITY_BUSINESS_ID,NVL(A.COMMODITY_BRAND,TO_CHAR(C.QUALIFICATION_ID)) AS QUALIFICATION_ID,D.SERVERPART_NAME 
                FROM 
                    HIGHWAY_STORAGE.V_WHOLE_COMMODITY A,
                    HIGHWAY_STORAGE.T_RTCOMMODITYBUSINESS B,
                    HIGHWAY_STORAGE.T_COMMODITY_BUSINESS C,
                    HIGHWAY_STORAGE.T_SERVERPART D
                WHERE 
                    A.COMMODITY_ID = B.COMMODITY_ID AND A.SERVERPART_ID = D.SERVERPART_ID AND 
                    B.COMMODITY_BUSINESS_ID = C.COMMODITY_BUSINESS_ID" + whereSql + @" 
                UNION ALL 
                SELECT 
                    A.*,NULL,A.COMMODITY_BRAND,D.SERVERPART_NAME 
                FROM 
                    HIGHWAY_STORAGE.V_WHOLE_COMMODITY A,
                    HIGHWAY_STORAGE.T_SERVERPART D 
                WHERE 
                    A.SERVERPART_ID = D.SERVERPART_ID AND 
                    NOT EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_RTCOMMODITYBUSINESS B 
                        WHERE A.COMMODITY_ID = B.COMMODITY_ID)" + whereSql);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string strKey in searchModel.keyWord.Key.Split(','))
                {
                    // Key names the columns and Value is the text searched for in all of them,
                    // with the conditions ORed. For example, Key
                    // "COMMODITY_NAME,COMMODITY_BARCODE" and Value "tea" give COMMODITY_NAME like
                    // '%tea%' or COMMODITY_BARCODE like '%tea%'. A null Value searches for '%%'.
                    whereSqlData += (whereSqlData == "" ? "" : " or ") + strKey + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            // "0" keeps rows that have any qualification, "-1" keeps rows with none, and any other
            // non-blank value is an id list. The keyword part is wrapped in parentheses so its ORs
            // do not absorb the AND. For example, "(COMMODITY_NAME like '%tea%') and
            // QUALIFICATION_ID is null".
            if (QUALIFICATION_ID == "0")
            {
                whereSqlData = (whereSqlData == "" ? "" : "(" + whereSqlData + ") and ") + "QUALIFICATION_ID is not null";
            }
            else if (QUALIFICATION_ID == "-1")
            {
                whereSqlData = (whereSqlData == "" ? "" : "(" + whereSqlData + ") and ") + "QUALIFICATION_ID is null";
            }
            else if (!string.IsNullOrWhiteSpace(QUALIFICATION_ID))
            {
                whereSqlData = (whereSqlData == "" ? "" : "(" + whereSqlData + ") and ") + "QUALIFICATION_ID in (" + QUALIFICATION_ID + ")";
            }

            if (whereSqlData != "")
            {
                // RowFilter uses DataColumn expression syntax and is evaluated on the fetched
                // rows, so every keyword column name must exist in the query result.
                dtCOMMODITY.DefaultView.RowFilter = whereSqlData;
            }
            dtCOMMODITY.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered and sorted view, so the count on the next line
            // covers all matching rows before paging. For example, 57 matches with a page size of
            // 20 still give TotalCount 57.
            dtCOMMODITY = dtCOMMODITY.DefaultView.ToTable();
            TotalCount = dtCOMMODITY.Rows.Count;
            // Only the rows of the requested page are mapped into models below.
            dtCOMMODITY = CommonHelper.GetDataTableWithPageSize(dtCOMMODITY, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drCOMMODITY in dtCOMMODITY.Rows)
            {
                SaleCommodityModel commodityItem = new SaleCommodityModel();

                // DBNull.ToString() returns an empty string. The != "" guards on the following
                // nullable fields therefore leave a property unset when its column is NULL,
                // instead of passing DBNull to the parser.
                commodityItem.COMMODITY_ID = drCOMMODITY["COMMODITY_ID"].TryParseToInt();
                commodityItem.COMMODITY_TYPE = drCOMMODITY["COMMODITY_TYPE"].ToString();
                commodityItem.COMMODITY_CODE = drCOMMODITY["COMMODITY_CODE"].ToString();
                commodityItem.COMMODITY_NAME = drCOMMODITY["COMMODITY_NAME"].ToString();
                commodityItem.COMMODITY_BARCODE = drCOMMODITY["COMMODITY_BARCODE"].ToString();
                commodityItem.COMMODITY_EN = drCOMMODITY["COMMODITY_EN"].ToString();
                commodityItem.COMMODITY_UNIT = drCOMMODITY["COMMODITY_UNIT"].ToString();
                commodityItem.COMMODITY_RULE = drCOMMODITY["COMMODITY_RULE"].ToString();
                commodityItem.COMMODITY_ORI = drCOMMODITY["COMMODITY_ORI"].ToString();
                commodityItem.COMMODITY_GRADE = drCOMMODITY["COMMODITY_GRADE"].ToString();
                if (drCOMMODITY["COMMODITY_RETAILPRICE"].ToString() != "")
                    commodityItem.COMMODITY_RETAILPRICE = drCOMMODITY["COMMODITY_RETAILPRICE"].TryParseToDouble();
                if (drCOMMODITY["COMMODITY_MEMBERPRICE"].ToString() != "")
                    commodityItem.COMMODITY_MEMBERPRICE = drCOMMODITY["COMMODITY_MEMBERPRICE"].TryParseToDouble();
                if (drCOMMODITY["COMMODITY_PURCHASEPRICE"].ToString() != "")
                    commodityItem.COMMODITY_PURCHASEPRICE = drCOMMODITY["COMMODITY_PURCHASEPRICE"].TryParseToDouble();
                if (drCOMMODITY["DUTY_PARAGRAPH"].ToString() != "")
                    commodityItem.DUTY_PARAGRAPH = drCOMMODITY["DUTY_PARAGRAPH"].TryParseToShort();
                if (drCOMMODITY["RETAIL_DUTY"].ToString() != "")
                    commodityItem.RETAIL_DUTY = drCOMMODITY["RETAIL_DUTY"].TryParseToShort();
                if (drCOMMODITY["ADDTIME"].ToString() != "")
                    commodityItem.ADDTIME = drCOMMODITY["ADDTIME"].TryParseToDateTime();
                if (drCOMMODITY["CANSALE"].ToString() != "")
                    commodityItem.CANSALE = drCOMMODITY["CANSALE"].TryParseToInt();
                // BUSINESSTYPE must be assigned before the service-area block below, because the
                // shop lookup there matches SHOPTRADE against it.
                if (drCOMMODITY["BUSINESSTYPE"].ToString() != "")
                    commodityItem.BUSINESSTYPE = drCOMMODITY["BUSINESSTYPE"].TryParseToInt();
                if (drCOMMODITY["ISBULK"].ToString() != "")
                    commodityItem.ISBULK = drCOMMODITY["ISBULK"].TryParseToInt();
                if (drCOMMODITY["METERINGMETHOD"].ToString() != "")
                    commodityItem.METERINGMETHOD = drCOMMODITY["METERINGMETHOD"].TryParseToInt();
                if (drCOMMODITY["SERVERPART_ID"].ToString() != "")
                {
                    commodityItem.SERVERPART_ID = drCOMMODITY["SERVERPART_ID"].TryParseToInt();
                    // For SERVERPART_ID 12 and BUSINESSTYPE 3, the filter is "SERVERPART_ID = 12
                    // and SHOPTRADE = '3'". When several shops match, the first row supplies the
                    // name. When none match, SHOPNAME stays unset.
                    DataRow[] drSERVERPARTSHOP = dtSERVERPARTSHOP.Select("SERVERPART_ID = " + commodityItem.SERVERPART_ID +
                        " and SHOPTRADE = '" + commodityItem.BUSINESSTYPE + "'");
                    if (drSERVERPARTSHOP.Length > 0)
                    {
                        commodityItem.SHOPNAME = drSERVERPARTSHOP[0]["SHOPSHORTNAME"].ToString();
                    }
                }
                commodityItem.SERVERPART_NAME = drCOMMODITY["SERVERPART_NAME"].ToString();
                if (drCOMMODITY["PROVINCE_CODE"].ToString() != "")
                    commodityItem.PROVINCE_CODE = drCOMMODITY["PROVINCE_CODE"].TryParseToInt();
                if (drCOMMODITY["OPERATE_DATE"].ToString() != "")
                    commodityItem.OPERATE_DATE = drCOMMODITY["OPERATE_DATE"].TryParseToDateTime();
                commodityItem.COMMODITY_SYMBOL = drCOMMODITY["COMMODITY_SYMBOL"].ToString();
                commodityItem.COMMODITY_HOTKEY = drCOMMODITY["COMMODITY_HOTKEY"].ToString();
                if (drCOMMODITY["USERDEFINEDTYPE_ID"].ToString() != "")
                    commodityItem.USERDEFINEDTYPE_ID = drCOMMODITY["USERDEFINEDTYPE_ID"].TryParseToInt();
                if (drCOMMODITY["COMMODITY_STATE"].ToString() != "")
                    commodityItem.COMMODITY_STATE = drCOMMODITY["COMMODITY_STATE"].TryParseToInt();
                commodityItem.COMMODITY_DESC = drCOMMODITY["COMMODITY_DESC"].ToString();
                // This column is NULL for rows from the unlinked half of the UNION, so
                // COMMODITY_BUSINESS_ID stays unset for them.
                if (drCOMMODITY["COMMODITY_BUSINESS_ID"].ToString() != "")
                    commodityItem.COMMODITY_BUSINESS_ID = drCOMMODITY["COMMODITY_BUSINESS_ID"].TryParseToInt();
                // QUALIFICATION_ID is kept as text. It is empty when both the brand and the linked
                // qualification are NULL.
                commodityItem.QUALIFICATION_ID =  drCOMMODITY["QUALIFICATION_ID"].ToString();
                lstCOMMODITY.Add(commodityItem);
            }
            return lstCOMMODITY;
        }
        /// <summary>
        /// 取得商品列表
        /// </summary>
        public static List<SaleCommodityModel> GetProinstCommodityList(Transaction transaction, ref int TotalCount, SearchModel<SaleCommodityModel> searchModel)
        {
            List<SaleCommodityModel> lstCOMMODITY = new List<SaleCommodityModel>();
            string whereSql = "", whereSqlExistsServerpart = "", whereSqlData = "";
            if (searchModel.SearchParameter != null)
            {
                // No alias prefix is used because the same whereSql is applied to three different
                // FROM clauses. The listed names are handled by hand below, and HIGHWAYPROINST_ID
                // is matched against SUPPLIER_ID.
                whereSql = OperationDataHelper<SaleCommodityModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                     new string[] {  "COMMODITY_TYPE", "SERVERPARTSHOP_IDS", "HIGHWAYPROINST_ID" });

                if (whereSql != "")
                {
                    // Here the prefix is "WHERE " because none of the three SELECTs below has a
                    // fixed WHERE clause of its own.
                    whereSql = "WHERE " + whereSql;
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.COMMODITY_TYPE))
                {
                    string COMMODITY_TYPE = searchModel.SearchParameter.COMMODITY_TYPE;
                    new COMMODITYTYPE(transaction).GetSubCommodityType(ref COMMODITY_TYPE, COMMODITY_TYPE);
                    // The ref call rewrites COMMODITY_TYPE into the comma list used for the IN
                    // clause, as in the list method above.
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "COMMODITY_TYPE IN ('" + COMMODITY_TYPE.Replace("'", "''").Replace(",", "','") + "')";
                }
                // Among the conditions built by hand here, SERVERPART_ID only narrows the shop
                // table used for shop names.
                if (searchModel.SearchParameter.SERVERPART_ID != null)
                {
                    whereSqlExistsServerpart += (whereSqlExistsServerpart == "" ? "WHERE " : " AND ") +
                        "SERVERPART_ID = " + searchModel.SearchParameter.SERVERPART_ID;
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTSHOP_IDS))
                {
                    whereSqlExistsServerpart += (whereSqlExistsServerpart == "" ? "WHERE " : " AND ") +
                        "SERVERPARTSHOP_ID IN (" + FilterIds(searchModel.SearchParameter.SERVERPARTSHOP_IDS) + ")";
                    // A commodity passes only when one of the chosen shops in its service area has
                    // a SHOPTRADE equal to its BUSINESSTYPE.
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + 
                        "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.BUSINESSTYPE = B.SHOPTRADE AND B.SERVERPARTSHOP_ID IN (" + FilterIds(searchModel.SearchParameter.SERVERPARTSHOP_IDS) + "))";
                }
                if (searchModel.SearchParameter.HIGHWAYPROINST_ID != null)
                {
                    // A process id filters commodities through SUPPLIER_ID, which
                    // UploadBusinessCommodity sets to the process id on the running rows it
                    // inserts.
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "SUPPLIER_ID = " + searchModel.SearchParameter.HIGHWAYPROINST_ID;
                }
            }
            DataTable dtSERVERPARTSHOP = new SERVERPARTSHOP(transaction).FillDataTable(whereSqlExistsServerpart);
            // Storage, running and history rows are combined, each tagged in DATATYPE. {0} applies
            // the same filter to all three. {1} attaches the running-only EXISTS: "WHERE" when
            // there is no filter, " AND" otherwise. For example, with whereSql "WHERE SUPPLIER_ID
            // = 8" the running part reads "WHERE SUPPLIER_ID = 8 AND EXISTS (...)". Running rows
            // are kept only if their supplier's process row has HIGHWAYPROINST_NEXTID below 9000.
            string sqlCommand = string.Format(@"SELECT 
                    COMMODITY_ID,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,COMMODITY_BARCODE,
	                COMMODITY_EN,COMMODITY_UNIT,COMMODITY_RULE,COMMODITY_ORI,COMMODITY_GRADE,
	                COMMODITY_RETAILPRICE,COMMODITY_MEMBERPRICE,COMMODITY_PURCHASEPRICE,
                    DUTY_PARAGRAPH,RETAIL_DUTY,ADDTIME,CANSALE,SERVERPART_ID,PROVINCE_CODE,BUSINESSTYPE,
	                ISBULK,METERINGMETHOD,COMMODITY_SYMBOL,COMMODITY_HOTKEY,USERDEFINEDTYPE_ID,
	                SUPPLIER_ID,COMMODITY_STATE,OPERATE_DATE,COMMODITY_DESC,'STORAGE' AS DATATYPE 
                FROM 
                    HIGHWAY_STORAGE.V_WHOLE_COMMODITY A {0} 
                UNION ALL 
                SELECT 
                    COMMODITY_ID,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,COMMODITY_BARCODE,
	                COMMODITY_EN,COMMODITY_UNIT,COMMODITY_RULE,COMMODITY_ORI,COMMODITY_GRADE,
	                COMMODITY_RETAILPRICE,COMMODITY_MEMBERPRICE,COMMODITY_PURCHASEPRICE,
                    DUTY_PARAGRAPH,RETAIL_DUTY,ADDTIME,CANSALE,SERVERPART_ID,PROVINCE_CODE,BUSINESSTYPE,
	                ISBULK,METERINGMETHOD,COMMODITY_SYMBOL,COMMODITY_HOTKEY,USERDEFINEDTYPE_ID,
	                SUPPLIER_ID,COMMODITY_STATE,OPERATE_DATE,COMMODITY_DESC,'RUNNING' AS DATATYPE 
                FROM 
                    HIGHWAY_RUNNING.T_COMMODITY A {0}{1} 
                    EXISTS (SELECT 1 FROM HIGHWAY_RUNNING.T_HIGHWAYPROINST D 
                    WHERE A.SUPPLIER_ID = D.HIGHWAYPROINST_ID AND D.HIGHWAYPROINST_NEXTID < 9000)
                UNION ALL 
                SELECT 
                    COMMODITY_ID,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,COMMODITY_BARCODE,
	                COMMODITY_EN,COMMODITY_UNIT,COMMODITY_RULE,COMMODITY_ORI,COMMODITY_GRADE,
	                COMMODITY_RETAILPRICE,COMMODITY_MEMBERPRICE,COMMODITY_PURCHASEPRICE,
                    DUTY_PARAGRAPH,RETAIL_DUTY,ADDTIME,CANSALE,SERVERPART_ID,PROVINCE_CODE,BUSINESSTYPE,
	                ISBULK,METERINGMETHOD,COMMODITY_SYMBOL,COMMODITY_HOTKEY,USERDEFINEDTYPE_ID,
	                SUPPLIER_ID,COMMODITY_STATE,OPERATE_DATE,COMMODITY_DESC,'HISTORY' AS DATATYPE 
                FROM 
                    HIGHWAY_HISTORY.T_COMMODITY A {0}", whereSql, whereSql == "" ? "WHERE" : " AND");

            DataTable dtCOMMODITY = new COMMODITY(transaction).ExecuteDataTable(sqlCommand);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string strKey in searchModel.keyWord.Key.Split(','))
                {
                    // The keyword filter works as in GetCOMMODITYList. This method has no
                    // qualification filter.
                    whereSqlData += (whereSqlData == "" ? "" : " or ") + strKey + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }

            if (whereSqlData != "")
            {
                dtCOMMODITY.DefaultView.RowFilter = whereSqlData;
            }
            dtCOMMODITY.DefaultView.Sort = searchModel.SortStr;
            // Sorting and counting happen before paging, so TotalCount is the number of matching
            // rows across all three sources.
            dtCOMMODITY = dtCOMMODITY.DefaultView.ToTable();
            TotalCount = dtCOMMODITY.Rows.Count;
            dtCOMMODITY = CommonHelper.GetDataTableWithPageSize(dtCOMMODITY, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drCOMMODITY in dtCOMMODITY.Rows)
            {
                SaleCommodityModel commodityItem = new SaleCommodityModel();

                commodityItem.COMMODITY_ID = drCOMMODITY["COMMODITY_ID"].TryParseToInt();
                commodityItem.COMMODITY_TYPE = drCOMMODITY["COMMODITY_TYPE"].ToString();
                commodityItem.COMMODITY_CODE = drCOMMODITY["COMMODITY_CODE"].ToString();
                commodityItem.COMMODITY_NAME = drCOMMODITY["COMMODITY_NAME"].ToString();
                commodityItem.COMMODITY_BARCODE = drCOMMODITY["COMMODITY_BARCODE"].ToString();
                commodityItem.COMMODITY_EN = drCOMMODITY["COMMODITY_EN"].ToString();
                commodityItem.COMMODITY_UNIT = drCOMMODITY["COMMODITY_UNIT"].ToString();
                commodityItem.COMMODITY_RULE = drCOMMODITY["COMMODITY_RULE"].ToString();
                commodityItem.COMMODITY_ORI = drCOMMODITY["COMMODITY_ORI"].ToString();
                commodityItem.COMMODITY_GRADE = drCOMMODITY["COMMODITY_GRADE"].ToString();
                // IsNullOrWhiteSpace skips NULL columns, which ToString() turns into an empty
                // string, and also whitespace-only values, before parsing.
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["COMMODITY_RETAILPRICE"].ToString()))
                    commodityItem.COMMODITY_RETAILPRICE = drCOMMODITY["COMMODITY_RETAILPRICE"].TryParseToDouble();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["COMMODITY_MEMBERPRICE"].ToString()))
                    commodityItem.COMMODITY_MEMBERPRICE = drCOMMODITY["COMMODITY_MEMBERPRICE"].TryParseToDouble();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["COMMODITY_PURCHASEPRICE"].ToString()))
                    commodityItem.COMMODITY_PURCHASEPRICE = drCOMMODITY["COMMODITY_PURCHASEPRICE"].TryParseToDouble();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["DUTY_PARAGRAPH"].ToString()))
                    commodityItem.DUTY_PARAGRAPH = drCOMMODITY["DUTY_PARAGRAPH"].TryParseToShort();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["RETAIL_DUTY"].ToString()))
                    commodityItem.RETAIL_DUTY = drCOMMODITY["RETAIL_DUTY"].TryParseToShort();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["ADDTIME"].ToString()))
                    commodityItem.ADDTIME = drCOMMODITY["ADDTIME"].TryParseToDateTime();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["CANSALE"].ToString()))
                    commodityItem.CANSALE = drCOMMODITY["CANSALE"].TryParseToInt();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["SERVERPART_ID"].ToString()))
                    commodityItem.SERVERPART_ID = drCOMMODITY["SERVERPART_ID"].TryParseToInt();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["PROVINCE_CODE"].ToString()))
                    commodityItem.PROVINCE_CODE = drCOMMODITY["PROVINCE_CODE"].TryParseToInt();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["BUSINESSTYPE"].ToString()))
                    commodityItem.BUSINESSTYPE = drCOMMODITY["BUSINESSTYPE"].TryParseToInt();
                // This lookup reads SERVERPART_ID and BUSINESSTYPE, so both must be assigned above
                // it. The first matching shop row supplies SHOPNAME.
                DataRow[] drSERVERPARTSHOP = dtSERVERPARTSHOP.Select("SERVERPART_ID = " + commodityItem.SERVERPART_ID +
                        " and SHOPTRADE = '" + commodityItem.BUSINESSTYPE + "'");
                if (drSERVERPARTSHOP.Length > 0)
                {
                    commodityItem.SHOPNAME = drSERVERPARTSHOP[0]["SHOPSHORTNAME"].ToString();
                }
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["ISBULK"].ToString()))
                    commodityItem.ISBULK = drCOMMODITY["ISBULK"].TryParseToInt();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["METERINGMETHOD"].ToString()))
                    commodityItem.METERINGMETHOD = drCOMMODITY["METERINGMETHOD"].TryParseToInt();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["OPERATE_DATE"].ToString()))
                    commodityItem.OPERATE_DATE = drCOMMODITY["OPERATE_DATE"].TryParseToDateTime();
                commodityItem.COMMODITY_SYMBOL = drCOMMODITY["COMMODITY_SYMBOL"].ToString();
                commodityItem.COMMODITY_HOTKEY = drCOMMODITY["COMMODITY_HOTKEY"].ToString();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["USERDEFINEDTYPE_ID"].ToString()))
                    commodityItem.USERDEFINEDTYPE_ID = drCOMMODITY["USERDEFINEDTYPE_ID"].TryParseToInt();
                if (!string.IsNullOrWhiteSpace(drCOMMODITY["COMMODITY_STATE"].ToString()))
                    commodityItem.COMMODITY_STATE = drCOMMODITY["COMMODITY_STATE"].TryParseToInt();
                commodityItem.COMMODITY_DESC = drCOMMODITY["COMMODITY_DESC"].ToString();
                // For a running row, the matching storage-view row with the same COMMODITY_ID
                // becomes originCommodity. This costs one query per row on the page.
                if (drCOMMODITY["DATATYPE"].ToString() == "RUNNING")
                {
                    DataTable dtSTORAGECOMMODITY = new COMMODITY(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.V_WHOLE_COMMODITY WHERE COMMODITY_ID = " + commodityItem.COMMODITY_ID);
                    if (dtSTORAGECOMMODITY.Rows.Count > 0)
                    {
                        commodityItem.originCommodity = new OriginCommodityModel();
                        SaleCommodityHelper.BindDataRowToModel(dtSTORAGECOMMODITY.Rows[0], commodityItem.originCommodity);
                    }
                }
                else
                {
                    // For storage and history rows, the candidates are the history rows with the
                    // same id and an OPERATE_DATE at or before this row's OPERATE_DATE. The date
                    // text is passed to TO_DATE with the 'YYYY/MM/DD HH24:MI:SS' mask.
                    DataTable dtHISTORYCOMMODITY = new HistoryDAL.COMMODITY(transaction).FillDataTable("WHERE COMMODITY_ID = " + commodityItem.COMMODITY_ID + 
                        " AND OPERATE_DATE <= TO_DATE('" + commodityItem.OPERATE_DATE + "','YYYY/MM/DD HH24:MI:SS')");
                    if (dtHISTORYCOMMODITY.Rows.Count > 0)
                    {
                        commodityItem.originCommodity = new OriginCommodityModel();
                        // Select with an empty filter and a descending sort puts the newest
                        // candidate first. For a history row, that candidate can be the row
                        // itself, since its own date satisfies the <= condition.
                        SaleCommodityHelper.BindDataRowToModel(dtHISTORYCOMMODITY.Select("", "OPERATE_DATE desc")[0], commodityItem.originCommodity);
                    }
                }
                lstCOMMODITY.Add(commodityItem);
            }
            return lstCOMMODITY;
        }

        /// <summary>
        /// 绑定DataRow到originCommodityModel
        /// </summary>
        /// <param name="drCommodity"></param>
        /// <param name="originCommodityModel"></param>
        public static void BindDataRowToModel(DataRow drCommodity, OriginCommodityModel originCommodityModel)
        {
            // Only the descriptive, price, tax, sale-flag, state and date columns are copied. Id,
            // code, barcode, ADDTIME, SERVERPART_ID, PROVINCE_CODE, BUSINESSTYPE and
            // COMMODITY_SYMBOL are not. The row must contain every column read here, or the
            // DataRow indexer throws ArgumentException. Both callers pass rows from SELECT *
            // queries.
            originCommodityModel.COMMODITY_TYPE = drCommodity["COMMODITY_TYPE"].ToString();
            originCommodityModel.COMMODITY_NAME = drCommodity["COMMODITY_NAME"].ToString();
            originCommodityModel.COMMODITY_EN = drCommodity["COMMODITY_EN"].ToString();
            originCommodityModel.COMMODITY_UNIT = drCommodity["COMMODITY_UNIT"].ToString();
            originCommodityModel.COMMODITY_RULE = drCommodity["COMMODITY_RULE"].ToString();
            originCommodityModel.COMMODITY_ORI = drCommodity["COMMODITY_ORI"].ToString();
            originCommodityModel.COMMODITY_GRADE = drCommodity["COMMODITY_GRADE"].ToString();
            // Blank or NULL numeric and date columns leave the target property at its previous
            // value instead of being parsed.
            if (!string.IsNullOrWhiteSpace(drCommodity["COMMODITY_RETAILPRICE"].ToString()))
                originCommodityModel.COMMODITY_RETAILPRICE = drCommodity["COMMODITY_RETAILPRICE"].TryParseToDouble();
            if (!string.IsNullOrWhiteSpace(drCommodity["COMMODITY_MEMBERPRICE"].ToString()))
                originCommodityModel.COMMODITY_MEMBERPRICE = drCommodity["COMMODITY_MEMBERPRICE"].TryParseToDouble();
            if (!string.IsNullOrWhiteSpace(drCommodity["COMMODITY_PURCHASEPRICE"].ToString()))
                originCommodityModel.COMMODITY_PURCHASEPRICE = drCommodity["COMMODITY_PURCHASEPRICE"].TryParseToDouble();
            if (!string.IsNullOrWhiteSpace(drCommodity["DUTY_PARAGRAPH"].ToString()))
                originCommodityModel.DUTY_PARAGRAPH = drCommodity["DUTY_PARAGRAPH"].TryParseToShort();
            if (!string.IsNullOrWhiteSpace(drCommodity["RETAIL_DUTY"].ToString()))
                originCommodityModel.RETAIL_DUTY = drCommodity["RETAIL_DUTY"].TryParseToShort();
            if (!string.IsNullOrWhiteSpace(drCommodity["CANSALE"].ToString()))
                originCommodityModel.CANSALE = drCommodity["CANSALE"].TryParseToInt();
            if (!string.IsNullOrWhiteSpace(drCommodity["ISBULK"].ToString()))
                originCommodityModel.ISBULK = drCommodity["ISBULK"].TryParseToInt();
            if (!string.IsNullOrWhiteSpace(drCommodity["METERINGMETHOD"].ToString()))
                originCommodityModel.METERINGMETHOD = drCommodity["METERINGMETHOD"].TryParseToInt();
            if (!string.IsNullOrWhiteSpace(drCommodity["OPERATE_DATE"].ToString()))
                originCommodityModel.OPERATE_DATE = drCommodity["OPERATE_DATE"].TryParseToDateTime();
            originCommodityModel.COMMODITY_HOTKEY = drCommodity["COMMODITY_HOTKEY"].ToString();
            if (!string.IsNullOrWhiteSpace(drCommodity["USERDEFINEDTYPE_ID"].ToString()))
                originCommodityModel.USERDEFINEDTYPE_ID = drCommodity["USERDEFINEDTYPE_ID"].TryParseToInt();
            if (!string.IsNullOrWhiteSpace(drCommodity["COMMODITY_STATE"].ToString()))
                originCommodityModel.COMMODITY_STATE = drCommodity["COMMODITY_STATE"].TryParseToInt();
            originCommodityModel.COMMODITY_DESC = drCommodity["COMMODITY_DESC"].ToString();
        }

        /// <summary>
        /// 取得指定COMMODITY
        /// </summary>
        public static SaleCommodityModel GetCOMMODITYDetail(Transaction transaction, int COMMODITYId)
        {
            // When no record has the id, the new model comes back with nothing set. A null
            // COMMODITY_ID is how a caller can tell.
            SaleCommodityModel commodityModel = new SaleCommodityModel();
            COMMODITY _COMMODITY = new COMMODITY(transaction) { COMMODITY_ID = COMMODITYId };
            // Select loads the record whose key was set in the initializer above.
            if (_COMMODITY.Select())
            {
                commodityModel.COMMODITY_ID = _COMMODITY.COMMODITY_ID;
                commodityModel.COMMODITY_TYPE = _COMMODITY.COMMODITY_TYPE;
                commodityModel.COMMODITY_CODE = _COMMODITY.COMMODITY_CODE;
                commodityModel.COMMODITY_NAME = _COMMODITY.COMMODITY_NAME;
                commodityModel.COMMODITY_BARCODE = _COMMODITY.COMMODITY_BARCODE;
                commodityModel.COMMODITY_EN = _COMMODITY.COMMODITY_EN;
                commodityModel.COMMODITY_UNIT = _COMMODITY.COMMODITY_UNIT;
                commodityModel.COMMODITY_RULE = _COMMODITY.COMMODITY_RULE;
                commodityModel.COMMODITY_ORI = _COMMODITY.COMMODITY_ORI;
                commodityModel.COMMODITY_GRADE = _COMMODITY.COMMODITY_GRADE;
                commodityModel.COMMODITY_RETAILPRICE = _COMMODITY.COMMODITY_RETAILPRICE;
                commodityModel.COMMODITY_MEMBERPRICE = _COMMODITY.COMMODITY_MEMBERPRICE;
                commodityModel.COMMODITY_PURCHASEPRICE = _COMMODITY.COMMODITY_PURCHASEPRICE;
                commodityModel.DUTY_PARAGRAPH = _COMMODITY.DUTY_PARAGRAPH;
                commodityModel.RETAIL_DUTY = _COMMODITY.RETAIL_DUTY;
                commodityModel.ADDTIME = _COMMODITY.ADDTIME;
                commodityModel.CANSALE = _COMMODITY.CANSALE;
                commodityModel.SERVERPART_ID = _COMMODITY.SERVERPART_ID;
                commodityModel.PROVINCE_CODE = _COMMODITY.PROVINCE_CODE;
                commodityModel.BUSINESSTYPE = _COMMODITY.BUSINESSTYPE;
                commodityModel.ISBULK = _COMMODITY.ISBULK;
                commodityModel.METERINGMETHOD = _COMMODITY.METERINGMETHOD;
                commodityModel.OPERATE_DATE = _COMMODITY.OPERATE_DATE;
                commodityModel.COMMODITY_SYMBOL = _COMMODITY.COMMODITY_SYMBOL;
                commodityModel.COMMODITY_HOTKEY = _COMMODITY.COMMODITY_HOTKEY;
                commodityModel.USERDEFINEDTYPE_ID = _COMMODITY.USERDEFINEDTYPE_ID;
                commodityModel.COMMODITY_STATE = _COMMODITY.COMMODITY_STATE;
                commodityModel.COMMODITY_DESC = _COMMODITY.COMMODITY_DESC;
            }
            return commodityModel;
        }


        /// <summary>
        /// 商品维护
        /// </summary>
        public static bool SynchroCOMMODITY(Transaction transaction, SaleCommodityModel commodityModel)
        {
            bool result = true;
            COMMODITY _COMMODITY = new COMMODITY(transaction);
            // A non-null COMMODITY_ID means update an existing record, and a null one means insert
            // a new record.
            if (commodityModel.COMMODITY_ID != null)
            {
                _COMMODITY.COMMODITY_ID = commodityModel.COMMODITY_ID;
                if (_COMMODITY.Select())
                {
                    // The model's fields overwrite the loaded record before Update. The return
                    // value of Update is not checked, so the result stays true on this path.
                    SynchroModelToObject(_COMMODITY, commodityModel);
                    _COMMODITY.Update();
                }
                else
                {
                    // The id was not found, so the result is false. Execution still continues to
                    // the shop notification below.
                    result = false;
                }
            }
            else
            {
                // SynchroModelToObject does not set COMMODITY_ID, so the new record's key is
                // whatever the entity holds when Insert runs.
                SynchroModelToObject(_COMMODITY, commodityModel);
                _COMMODITY.Insert();
            }
            // The shop is found from the saved commodity's service area, with SHOPTRADE equal to
            // its BUSINESSTYPE.
            SERVERPARTSHOP _SERVERPARTSHOP = new SERVERPARTSHOP(transaction);
            _SERVERPARTSHOP.AddSearchParameter("SERVERPART_ID", _COMMODITY.SERVERPART_ID);
            _SERVERPARTSHOP.AddSearchParameter("SHOPTRADE", _COMMODITY.BUSINESSTYPE);
            if (_SERVERPARTSHOP.Search())
            {
                // The target is SERVERPART_CODE followed by SHOPCODE. For example, "S01" and "003"
                // give "S01003". The message also carries the commodity-table enum value as a
                // number string and the current time as text.
                HZQR.Common.Common.CommonHelper.PostCommandToSocketService(_SERVERPARTSHOP.SERVERPART_CODE + _SERVERPARTSHOP.SHOPCODE,
                    ((int)WebSocketEnum.DownloadTable.商品表).ToString(), DateTime.Now.ToString());
            }
            return result;
        }
        /// <summary>
        /// The model's fields are copied onto the entity, including nulls, which overwrite the
        /// stored values. COMMODITY_ID and any column not listed here keep what the entity already
        /// holds.
        /// </summary>
        public static void SynchroModelToObject(COMMODITY _COMMODITY, SaleCommodityModel commodityModel)
        {
            _COMMODITY.COMMODITY_TYPE = commodityModel.COMMODITY_TYPE;
            _COMMODITY.COMMODITY_CODE = commodityModel.COMMODITY_CODE;
            _COMMODITY.COMMODITY_NAME = commodityModel.COMMODITY_NAME;
            _COMMODITY.COMMODITY_BARCODE = commodityModel.COMMODITY_BARCODE;
            _COMMODITY.COMMODITY_EN = commodityModel.COMMODITY_EN;
            _COMMODITY.COMMODITY_UNIT = commodityModel.COMMODITY_UNIT;
            _COMMODITY.COMMODITY_RULE = commodityModel.COMMODITY_RULE;
            _COMMODITY.COMMODITY_ORI = commodityModel.COMMODITY_ORI;
            _COMMODITY.COMMODITY_GRADE = commodityModel.COMMODITY_GRADE;
            _COMMODITY.COMMODITY_RETAILPRICE = commodityModel.COMMODITY_RETAILPRICE;
            _COMMODITY.COMMODITY_MEMBERPRICE = commodityModel.COMMODITY_MEMBERPRICE;
            _COMMODITY.COMMODITY_PURCHASEPRICE = commodityModel.COMMODITY_PURCHASEPRICE;
            _COMMODITY.DUTY_PARAGRAPH = commodityModel.DUTY_PARAGRAPH;
            _COMMODITY.RETAIL_DUTY = commodityModel.RETAIL_DUTY;
            _COMMODITY.ADDTIME = commodityModel.ADDTIME;
            _COMMODITY.CANSALE = commodityModel.CANSALE;
            _COMMODITY.SERVERPART_ID = commodityModel.SERVERPART_ID;
            _COMMODITY.PROVINCE_CODE = commodityModel.PROVINCE_CODE;
            _COMMODITY.BUSINESSTYPE = commodityModel.BUSINESSTYPE;
            _COMMODITY.ISBULK = commodityModel.ISBULK;
            _COMMODITY.METERINGMETHOD = commodityModel.METERINGMETHOD;
            _COMMODITY.OPERATE_DATE = commodityModel.OPERATE_DATE;
            _COMMODITY.COMMODITY_SYMBOL = commodityModel.COMMODITY_SYMBOL;
            _COMMODITY.COMMODITY_HOTKEY = commodityModel.COMMODITY_HOTKEY;
            _COMMODITY.USERDEFINEDTYPE_ID = commodityModel.USERDEFINEDTYPE_ID;
            _COMMODITY.COMMODITY_STATE = commodityModel.COMMODITY_STATE;
            _COMMODITY.COMMODITY_DESC = commodityModel.COMMODITY_DESC;
        }

        /// <summary>
        /// 删除商品维护,只修改商品状态为0
        /// </summary>
        public static bool DeleteCOMMODITY(Transaction transaction, int? COMMODITYId)
        {
            // Deletion only sets COMMODITY_STATE to 0. False is returned for a null id or a
            // missing record, and otherwise the Update result. Unlike the shelf methods, no
            // history copy is made and no shop is notified.
            bool result = false;
            if (COMMODITYId != null)
            {
                COMMODITY _COMMODITY = new COMMODITY(transaction);
                _COMMODITY.COMMODITY_ID = COMMODITYId;
                if (_COMMODITY.Select())
                {
                    _COMMODITY.COMMODITY_STATE = 0;
                    result = _COMMODITY.Update();
                }
            }
            return result;
        }
        /// <summary>
        /// 重新上架商品维护,修改商品状态为1
        /// </summary>
        public static bool OnShelfCommodity(Transaction transaction, int? ProvinceCode, string commodityIds, string staffName)
        {
            bool result = true;
            // Characters other than digits, commas and minus signs are removed before the list is
            // placed in the IN clauses. For example, "1, 2, 3" becomes "1,2,3".
            commodityIds = FilterIds(commodityIds);
            // The current rows are copied into the history table before the update below, so
            // history keeps the state each commodity had before relisting.
            string sqlCommand = @"INSERT INTO HIGHWAY_HISTORY.T_COMMODITY (
                    COMMODITY_ID,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,COMMODITY_BARCODE,
                    COMMODITY_SERVERCODE,COMMODITY_ALLNAME,COMMODITY_EN,COMMODITY_UNIT,
                    COMMODITY_RULE,COMMODITY_ORI,COMMODITY_GRADE,COMMODITY_CURRPRICE,COMMODITY_ORIPRICE,
                    COMMODITY_RETAILPRICE,COMMODITY_MAXPRICE,COMMODITY_MINPRICE,COMMODITY_PROMOTIONPRICE,
                    COMMODITY_UNIFORMPRICE,COMMODITY_GROUPPRICE,COMMODITY_MEMBERPRICE,COMMODITY_PURCHASEPRICE,
                    COMMODITY_STATE,COMMODITY_DESC,SUPPLIER_ID,COMMODITY_BRAND,DUTY_PARAGRAPH,
                    RETAIL_DUTY,COMMODITY_COUNT,COMMODITY_FROZENCOUNT,ADDTIME,CANSALE,SERVERPART_ID,
                    PROVINCE_CODE,BUSINESSTYPE,ISBULK,METERINGMETHOD,OPERATE_DATE,COMMODITY_SYMBOL,
                    COMMODITY_HOTKEY,USERDEFINEDTYPE_ID) 
                SELECT 
                    COMMODITY_ID,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,COMMODITY_BARCODE,
                    COMMODITY_SERVERCODE,COMMODITY_ALLNAME,COMMODITY_EN,COMMODITY_UNIT,
                    COMMODITY_RULE,COMMODITY_ORI,COMMODITY_GRADE,COMMODITY_CURRPRICE,COMMODITY_ORIPRICE,
                    COMMODITY_RETAILPRICE,COMMODITY_MAXPRICE,COMMODITY_MINPRICE,COMMODITY_PROMOTIONPRICE,
                    COMMODITY_UNIFORMPRICE,COMMODITY_GROUPPRICE,COMMODITY_MEMBERPRICE,COMMODITY_PURCHASEPRICE,
                    COMMODITY_STATE,COMMODITY_DESC,SUPPLIER_ID,COMMODITY_BRAND,DUTY_PARAGRAPH,
                    RETAIL_DUTY,COMMODITY_COUNT,COMMODITY_FROZENCOUNT,ADDTIME,CANSALE,SERVERPART_ID,
                    PROVINCE_CODE,BUSINESSTYPE,ISBULK,METERINGMETHOD,OPERATE_DATE,COMMODITY_SYMBOL,
                    COMMODITY_HOTKEY,USERDEFINEDTYPE_ID 
                FROM 
                    HIGHWAY_STORAGE.T_COMMODITY{0} 
                WHERE COMMODITY_ID IN ({1})";
            // The storage table name depends on ProvinceCode: 620000 uses T_COMMODITY, and any
            // other code is appended after an underscore. For example, 330000 gives
            // T_COMMODITY_330000. The same suffix is used by all three statements in this method.
            int iCount = new COMMODITY(transaction).ExecuteNonQuery(string.Format(sqlCommand, 
                ProvinceCode == 620000 ? "" : "_" + ProvinceCode, commodityIds));
            // Placeholder {4} appears twice. A NULL description becomes the note, and an existing
            // one gets the note appended after a full-width space.
            sqlCommand = @"UPDATE HIGHWAY_STORAGE.T_COMMODITY{0} 
                SET COMMODITY_STATE = {1},OPERATE_DATE = TO_DATE('{2}','YYYY/MM/DD HH24:MI:SS'),
                    COMMODITY_DESC = CASE WHEN COMMODITY_DESC IS NULL THEN '{4}' ELSE COMMODITY_DESC || '　' || '{4}' END 
                WHERE COMMODITY_ID IN ({3})";
            // The state is set to 1. The note combines staffName with the current time, and its
            // quotes are doubled so it stays one SQL literal.
            sqlCommand = string.Format(sqlCommand, ProvinceCode == 620000 ? "" : "_" + ProvinceCode, 
                1, DateTime.Now.ToString(), commodityIds, (staffName + "于" + DateTime.Now.ToString() + "重新上架了商品").Replace("'", "''"));
            // iCount adds the history rows inserted to the rows updated. Both are zero only when
            // none of the ids exists in the chosen table.
            iCount += new COMMODITY(transaction).ExecuteNonQuery(sqlCommand);

            // The result is false only when nothing matched. No shop is notified in that case.
            if (iCount == 0)
            {
                result = false;
            }
            else
            {
                // Each shop selling any of the relisted commodities is returned once, because the
                // query selects from the shop table and tests the commodities with EXISTS.
                sqlCommand = @"SELECT A.SERVERPART_CODE || A.SHOPCODE 
                    FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP A 
                    WHERE EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_COMMODITY{0} B 
                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE = B.BUSINESSTYPE AND 
                            B.COMMODITY_ID IN ({1}))";
                sqlCommand = string.Format(sqlCommand, ProvinceCode == 620000 ? "" : "_" + ProvinceCode, commodityIds);
                foreach (DataRow dr in new COMMODITY(transaction).ExecuteDataTable(sqlCommand).Rows)
                {
                    string strShopCode = dr[0].ToString();
                    // The same download command as in SynchroCOMMODITY goes to each returned shop
                    // code.
                    HZQR.Common.Common.CommonHelper.PostCommandToSocketService(strShopCode, ((int)WebSocketEnum.DownloadTable.商品表).ToString(), DateTime.Now.ToString());
                }
            }

            return result;
        }
        /// <summary>
        /// 批量下架商品维护,修改商品状态为非1
        /// </summary>
        public static bool LowerShelfCommodity(Transaction transaction, int? ProvinceCode, string commodityIds, int commodityState)
        {
            // The flow matches OnShelfCommodity, but the new state is the caller's commodityState
            // value and no description note is added.
            bool result = true;
            commodityIds = FilterIds(commodityIds);
            string sqlCommand = @"INSERT INTO HIGHWAY_HISTORY.T_COMMODITY (
                    COMMODITY_ID,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,COMMODITY_BARCODE,
                    COMMODITY_SERVERCODE,COMMODITY_ALLNAME,COMMODITY_EN,COMMODITY_UNIT,
                    COMMODITY_RULE,COMMODITY_ORI,COMMODITY_GRADE,COMMODITY_CURRPRICE,COMMODITY_ORIPRICE,
                    COMMODITY_RETAILPRICE,COMMODITY_MAXPRICE,COMMODITY_MINPRICE,COMMODITY_PROMOTIONPRICE,
                    COMMODITY_UNIFORMPRICE,COMMODITY_GROUPPRICE,COMMODITY_MEMBERPRICE,COMMODITY_PURCHASEPRICE,
                    COMMODITY_STATE,COMMODITY_DESC,SUPPLIER_ID,COMMODITY_BRAND,DUTY_PARAGRAPH,
                    RETAIL_DUTY,COMMODITY_COUNT,COMMODITY_FROZENCOUNT,ADDTIME,CANSALE,SERVERPART_ID,
                    PROVINCE_CODE,BUSINESSTYPE,ISBULK,METERINGMETHOD,OPERATE_DATE,COMMODITY_SYMBOL,
                    COMMODITY_HOTKEY,USERDEFINEDTYPE_ID) 
                SELECT 
                    COMMODITY_ID,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,COMMODITY_BARCODE,
                    COMMODITY_SERVERCODE,COMMODITY_ALLNAME,COMMODITY_EN,COMMODITY_UNIT,
                    COMMODITY_RULE,COMMODITY_ORI,COMMODITY_GRADE,COMMODITY_CURRPRICE,COMMODITY_ORIPRICE,
                    COMMODITY_RETAILPRICE,COMMODITY_MAXPRICE,COMMODITY_MINPRICE,COMMODITY_PROMOTIONPRICE,
                    COMMODITY_UNIFORMPRICE,COMMODITY_GROUPPRICE,COMMODITY_MEMBERPRICE,COMMODITY_PURCHASEPRICE,
                    COMMODITY_STATE,COMMODITY_DESC,SUPPLIER_ID,COMMODITY_BRAND,DUTY_PARAGRAPH,
                    RETAIL_DUTY,COMMODITY_COUNT,COMMODITY_FROZENCOUNT,ADDTIME,CANSALE,SERVERPART_ID,
                    PROVINCE_CODE,BUSINESSTYPE,ISBULK,METERINGMETHOD,OPERATE_DATE,COMMODITY_SYMBOL,
                    COMMODITY_HOTKEY,USERDEFINEDTYPE_ID 
                FROM 
                    HIGHWAY_STORAGE.T_COMMODITY{0} 
                WHERE COMMODITY_ID IN ({1})";
            // The rows are copied into history before the state change, as in OnShelfCommodity.
            int iCount = new COMMODITY(transaction).ExecuteNonQuery(string.Format(sqlCommand, 
                ProvinceCode == 620000 ? "" : "_" + ProvinceCode, commodityIds));
            sqlCommand = @"UPDATE HIGHWAY_STORAGE.T_COMMODITY{0} 
                SET COMMODITY_STATE = {1},OPERATE_DATE = TO_DATE('{2}','YYYY/MM/DD HH24:MI:SS') 
                WHERE COMMODITY_ID IN ({3})";
            // OPERATE_DATE is set to the current time and COMMODITY_STATE to the supplied value.
            // The province suffix rule is the same as in OnShelfCommodity.
            sqlCommand = string.Format(sqlCommand, ProvinceCode == 620000 ? "" : "_" + ProvinceCode, 
                commodityState, DateTime.Now.ToString(), commodityIds);
            iCount += new COMMODITY(transaction).ExecuteNonQuery(sqlCommand);

            // Every business-link row of these commodities gets VALID_STATUS 0. The link table
            // name has no province suffix.
            sqlCommand = "UPDATE HIGHWAY_STORAGE.T_RTCOMMODITYBUSINESS SET VALID_STATUS = 0 WHERE COMMODITY_ID IN (" + commodityIds + ")";
            iCount += new COMMODITY(transaction).ExecuteNonQuery(sqlCommand);

            // iCount also counts the link rows changed above, so link updates alone are enough to
            // make the result true.
            if (iCount == 0)
            {
                result = false;
            }
            else
            {
                // Shops matching the commodities' service area and business type each receive the
                // download command.
                sqlCommand = @"SELECT A.SERVERPART_CODE || A.SHOPCODE 
                    FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP A 
                    WHERE EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_COMMODITY{0} B 
                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE = B.BUSINESSTYPE AND 
                            B.COMMODITY_ID IN ({1}))";
                sqlCommand = string.Format(sqlCommand, ProvinceCode == 620000 ? "" : "_" + ProvinceCode, commodityIds);
                foreach (DataRow dr in new COMMODITY(transaction).ExecuteDataTable(sqlCommand).Rows)
                {
                    string strShopCode = dr[0].ToString();
                    HZQR.Common.Common.CommonHelper.PostCommandToSocketService(strShopCode, ((int)WebSocketEnum.DownloadTable.商品表).ToString(), DateTime.Now.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// 批量上传商品
        /// </summary>
        public static bool UploadBusinessCommodity(Transaction transaction, ref string FailureString, int? BusinessManId, int HighwayProinstId,
            string ServerpartShopIds, List<SaleCommodityModel> CommodityList, List<RTQCProinstModel> RTQCProinstList)
        {
            // A blank shop list fails at once, with a message in FailureString asking for a shop
            // to be chosen.
            if (string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                FailureString = "请选择门店！";
                return false;
            }
            // The shop list is cleaned once here and reused by the three queries below.
            ServerpartShopIds = FilterIds(ServerpartShopIds);
            // The result stays true unless a branch below sets it false. In the first branch it
            // starts false and only becomes true once a commodity is inserted.
            bool result = true;
            HighwayRunningDAL.HIGHWAYPROINST _HIGHWAYPROINST = new HighwayRunningDAL.HIGHWAYPROINST(transaction);
            _HIGHWAYPROINST.HIGHWAYPROINST_ID = HighwayProinstId;
            // Everything below depends on the process record with HighwayProinstId. When it is
            // missing, the method fails in the final else.
            if (_HIGHWAYPROINST.Select())
            {
                SERVERPART _SERVERPART = new SERVERPART(transaction);
                // The service area comes from the process record's Dept_ID, and its absence fails
                // the upload.
                _SERVERPART.SERVERPART_ID = _HIGHWAYPROINST.Dept_ID;
                if (!_SERVERPART.Select())
                {
                    FailureString = "服务区不存在！";
                    return false;
                }

                string whereSql = "";
                FieldEnum _FieldEnum = new FieldEnum(transaction);
                _FieldEnum.FieldEnum_ID = _SERVERPART.PROVINCE_CODE;
                // PROVINCE_CODE is used as a FieldEnum id, and FieldEnum_Value is the province
                // text. The value "620000", or a missing enum row, leaves the storage table
                // without a suffix. Any other value adds "_" and the value.
                if (_FieldEnum.Select() && _FieldEnum.FieldEnum_Value != "620000")
                {
                    whereSql = "_" + _FieldEnum.FieldEnum_Value;
                }

                // The storage commodities loaded are those in this service area whose BUSINESSTYPE
                // equals the SHOPTRADE of one of the chosen shops.
                string sqlCommand = string.Format(@"SELECT * FROM HIGHWAY_STORAGE.T_COMMODITY{0} A 
                    WHERE A.SERVERPART_ID = {1} AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.BUSINESSTYPE = B.SHOPTRADE AND 
                            B.SERVERPARTSHOP_ID IN ({2}))", whereSql, _SERVERPART.KeyID, ServerpartShopIds);
                DataTable dtSTORAGECOMMODITY = new COMMODITY(transaction).ExecuteDataTable(sqlCommand);

                // The running commodities are loaded with the same condition, from the running
                // table, which has no province suffix.
                sqlCommand = string.Format(@"SELECT * FROM HIGHWAY_RUNNING.T_COMMODITY A 
                    WHERE A.SERVERPART_ID = {0} AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.BUSINESSTYPE = B.SHOPTRADE AND 
                            B.SERVERPARTSHOP_ID IN ({1}))", _SERVERPART.KeyID, ServerpartShopIds);
                DataTable dtRUNNINGCOMMODITY = new HighwayRunningDAL.COMMODITY(transaction).ExecuteDataTable(sqlCommand);

                sqlCommand = string.Format(@"SELECT SHOPTRADE FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP 
                    WHERE SERVERPARTSHOP_ID IN ({0}) GROUP BY SHOPTRADE", ServerpartShopIds);
                // GROUP BY gives one row per distinct SHOPTRADE, so in the first branch each
                // commodity is inserted once per business type, not once per shop.
                DataTable dtSERVERPARTSHOP = new SERVERPARTSHOP(transaction).ExecuteDataTable(sqlCommand);

                // hasStr and noStr collect skipped commodities as "NAME[BARCODE]" separated by
                // commas, for the FailureString messages at the end.
                string noStr = "", hasStr = "", strQUALIFICATION_IDS = "";
                DataTable dtQUALIFICATION = null;
                // Accept_Code "100100" selects the branch that matches commodities by business
                // barcode. Any other code uses the branch that matches by COMMODITY_ID.
                if (_HIGHWAYPROINST.Accept_Code == "100100")
                {
                    result = false;
                    // These are the businessman's link rows. They are used to find existing
                    // commodity ids by BARCODE_BUSINESS and to avoid inserting duplicate links.
                    DataTable dtBUSINESSMANCOMMODITY = new RTCOMMODITYBUSINESS(transaction).FillDataTable("WHERE BUSINESSMAN_ID = " + BusinessManId);
                    if (RTQCProinstList != null && RTQCProinstList.Count > 0)
                    {
                        // Grouping gives the distinct qualification ids. For example, ids 4, 4 and
                        // 9 give "4,9".
                        foreach (IGrouping<int, RTQCProinstModel> q in RTQCProinstList.GroupBy(o => o.QualificationId).ToList())
                        {
                            strQUALIFICATION_IDS += (strQUALIFICATION_IDS == "" ? "" : ",") + q.Key;
                        }
                        // dtQUALIFICATION is loaded only when the list is non-empty. It is only
                        // read at the qualification step below, which checks the same condition
                        // first, so it is never null there.
                        dtQUALIFICATION = new SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION(transaction).FillDataTable("WHERE QUALIFICATION_ID IN (" + strQUALIFICATION_IDS + ")");
                        // Each image attached to these qualifications is copied onto the process
                        // record with IMAGE_TYPE 1000, the current date and ISVALID 1. Running the
                        // upload again copies them again.
                        foreach (SuperMap.RealEstate.Coop.Merchant.Business.IMAGE iMAGE in new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction).FillCollection(
                            "WHERE TABLE_NAME = 'T_QUALIFICATION' AND TABLE_ID IN (" + strQUALIFICATION_IDS + ")"))
                        {
                            new IMAGE(transaction)
                            {
                                Table_ID = _HIGHWAYPROINST.HIGHWAYPROINST_ID,
                                Table_Name = "T_HIGHWAYPROINST",
                                IMAGE_TYPE = 1000,
                                IMAGE_PATH = iMAGE.IMAGE_PATH,
                                IMAGE_INDEX = iMAGE.IMAGE_INDEX,
                                IMAGE_CONTENT = iMAGE.IMAGE_CONTENT,
                                IMAGE_URL = iMAGE.IMAGE_URL,
                                IMAGE_TITLE = iMAGE.IMAGE_TITLE,
                                IMAGE_DATE = DateTime.Now,
                                ISVALID = 1
                            }.Insert();
                        }
                    }
                    foreach (SaleCommodityModel saleCommodityModel in CommodityList)
                    {
                        string commodityIds = "";
                        // The barcode is compared with BARCODE_BUSINESS in the link rows, and the
                        // commodity ids found are joined into a list. For example, two matches
                        // give "101,205".
                        foreach (DataRow dr in dtBUSINESSMANCOMMODITY.Select("BARCODE_BUSINESS = '" + saleCommodityModel.COMMODITY_BARCODE + "'"))
                        {
                            commodityIds += (commodityIds == "" ? "" : ",") + dr["COMMODITY_ID"];
                        }
                        // If any matched id is an active storage commodity (state 1) in the chosen
                        // business types, the commodity is reported in hasStr and not inserted.
                        if (!string.IsNullOrWhiteSpace(commodityIds) && dtSTORAGECOMMODITY.Select("COMMODITY_STATE = 1 and COMMODITY_ID IN (" + 
                            commodityIds + ")").Length > 0)
                        {
                            hasStr += (hasStr == "" ? "" : ",") + saleCommodityModel.COMMODITY_NAME + "[" + saleCommodityModel.COMMODITY_BARCODE + "]";
                        }
                        else if (!string.IsNullOrWhiteSpace(commodityIds) && dtRUNNINGCOMMODITY.Select("COMMODITY_ID IN (" + commodityIds + ")").Length > 0)
                        {
                            // Otherwise, if a matched id is already in the running table, the
                            // commodity is reported in noStr and not inserted.
                            noStr += (noStr == "" ? "" : ",") + saleCommodityModel.COMMODITY_NAME + "[" + saleCommodityModel.COMMODITY_BARCODE + "]";
                        }
                        else
                        {
                            // With neither match, one running row is inserted for each distinct
                            // business type of the chosen shops.
                            foreach (DataRow drSERVERPARTSHOP in dtSERVERPARTSHOP.Rows)
                            {
                                HighwayRunningDAL.COMMODITY _COMMODITY = new HighwayRunningDAL.COMMODITY(transaction);
                                if (!string.IsNullOrWhiteSpace(commodityIds) && dtSTORAGECOMMODITY.Select("COMMODITY_ID in (" + commodityIds + ") and BUSINESSTYPE = " + drSERVERPARTSHOP[0].TryParseToInt()).Length > 0)
                                {
                                    // When storage already has one of the matched ids for this
                                    // business type, the first such row is the source to copy
                                    // from.
                                    DataRow dataRow = dtSTORAGECOMMODITY.Select("COMMODITY_ID in (" + commodityIds + ") and BUSINESSTYPE = " + drSERVERPARTSHOP[0].TryParseToInt())[0];
                                    COMMODITY _SOURCECOMMODITY = new COMMODITY(transaction);
                                    _SOURCECOMMODITY.COMMODITY_ID = dataRow["COMMODITY_ID"].TryParseToInt();
                                    // whereSql holds the province suffix and is passed to Select.
                                    // If Select fails, the running entity keeps only the values
                                    // set after this block.
                                    if (_SOURCECOMMODITY.Select(whereSql))
                                    {
                                        _COMMODITY.CopyFrom(_SOURCECOMMODITY, true);
                                    }
                                }
                                else
                                {
                                    // Without a storage source, a new row is keyed by the service
                                    // area, its province, this business type and the barcode. The
                                    // model's COMMODITY_ID is reused when present.
                                    if (saleCommodityModel.COMMODITY_ID != null)
                                    {
                                        _COMMODITY.COMMODITY_ID = saleCommodityModel.COMMODITY_ID;
                                    }
                                    _COMMODITY.SERVERPART_ID = _SERVERPART.SERVERPART_ID;
                                    _COMMODITY.PROVINCE_CODE = _SERVERPART.PROVINCE_CODE;
                                    _COMMODITY.BUSINESSTYPE = drSERVERPARTSHOP[0].TryParseToInt();
                                    _COMMODITY.COMMODITY_BARCODE = saleCommodityModel.COMMODITY_BARCODE;
                                }
                                // SUPPLIER_ID ties the running row to this process.
                                // GetProinstCommodityList filters on it when given a process id.
                                _COMMODITY.SUPPLIER_ID = _HIGHWAYPROINST.HIGHWAYPROINST_ID;
                                // The model's fields are laid over the copied or new row. ADDTIME
                                // and CANSALE are only defaulted when still null.
                                SynchroObjectToObject(saleCommodityModel, _COMMODITY);
                                _COMMODITY.Insert();

                                // The link is added only if the businessman has no row for this
                                // business commodity and commodity id. It is created with
                                // VALID_STATUS 0.
                                if (dtBUSINESSMANCOMMODITY.Select("COMMODITY_BUSINESS_ID = " + saleCommodityModel.COMMODITY_BUSINESS_ID + 
                                    " and COMMODITY_ID = " + _COMMODITY.COMMODITY_ID).Length == 0)
                                {
                                    new RTCOMMODITYBUSINESS(transaction)
                                    {
                                        BUSINESSMAN_ID = BusinessManId,
                                        COMMODITY_BUSINESS_ID = saleCommodityModel.COMMODITY_BUSINESS_ID,
                                        BARCODE_BUSINESS = saleCommodityModel.COMMODITY_BARCODE,
                                        COMMODITY_ID = _COMMODITY.COMMODITY_ID,
                                        COMMODITY_BARCODE = _COMMODITY.COMMODITY_BARCODE,
                                        SERVERPART_ID = _COMMODITY.SERVERPART_ID,
                                        VALID_STATUS = 0
                                    }.Insert();
                                }

                                // Each inserted running row is recorded against the process, as a
                                // field name plus the row's key value.
                                new HighwayRunningDAL.MODIFYFROMSTORAGE(transaction)
                                {
                                    HIGHWAYPROINST_ID = _HIGHWAYPROINST.HIGHWAYPROINST_ID,
                                    Field_Value = _COMMODITY.KeyID,
                                    Table_Name = "T_COMMODITY",
                                    Field_Name = "COMMODITY_ID"
                                }.Insert();

                                if (RTQCProinstList != null && RTQCProinstList.Count > 0)
                                {
                                    // Qualifications apply to this commodity when their
                                    // CommodityId equals the model's COMMODITY_BUSINESS_ID.
                                    foreach (RTQCProinstModel rTQCProinstModel in RTQCProinstList.FindAll(o => o.CommodityId == saleCommodityModel.COMMODITY_BUSINESS_ID))
                                    {
                                        // The link is only inserted when the rows loaded earlier
                                        // have none for this qualification and commodity.
                                        if (dtQUALIFICATION.Select("QUALIFICATION_ID = " + rTQCProinstModel.QualificationId +
                                            " and TABLE_NAME = 'HIGHWAY_STORAGE.T_COMMODITY' and TABLE_ID = " + _COMMODITY.COMMODITY_ID).Length == 0)
                                        {
                                            new SuperMap.RealEstate.Coop.Merchant.Business.RTQUALIFICATION(transaction)
                                            {
                                                QUALIFICATION_ID = rTQCProinstModel.QualificationId,
                                                TABLE_ID = _COMMODITY.COMMODITY_ID,
                                                TABLE_NAME = "HIGHWAY_STORAGE.T_COMMODITY",
                                                OPERATE_DATE = DateTime.Now
                                            }.Insert();
                                            // COMMODITY_BRAND takes the qualification id as text
                                            // and is saved again. With several qualifications, the
                                            // last one inserted wins.
                                            _COMMODITY.COMMODITY_BRAND = rTQCProinstModel.QualificationId.ToString();
                                            _COMMODITY.Update();
                                        }
                                    }
                                }
                                
                                // One successful insert is enough to make the whole call return
                                // true, even if other commodities were skipped.
                                result = true;
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(hasStr))
                    {
                        // A non-empty hasStr replaces FailureString with a message listing the
                        // commodities that already exist in this service area.
                        FailureString = @"
以下商品已存在于当前服务区，请申请信息修改流程！
" + hasStr;
                    }
                    if (!string.IsNullOrWhiteSpace(noStr))
                    {
                        // The in-process list is appended with +=. If hasStr was empty, it is
                        // added to whatever FailureString the caller passed in.
                        FailureString += @"
以下商品已在流程中办理，请至相应流程中处理数据！
" + noStr;
                    }
                }
                else
                {
                    foreach (SaleCommodityModel saleCommodityModel in CommodityList)
                    {
                        // A commodity absent from storage for the chosen business types goes to
                        // hasStr and makes the result false. The other commodities are still
                        // processed.
                        if (dtSTORAGECOMMODITY.Select("COMMODITY_ID = " + saleCommodityModel.COMMODITY_ID).Length == 0)
                        {
                            hasStr += (hasStr == "" ? "" : ",") + saleCommodityModel.COMMODITY_NAME + "[" + saleCommodityModel.COMMODITY_BARCODE + "]";
                            result = false;
                        }
                        else if (dtRUNNINGCOMMODITY.Select("COMMODITY_ID = " + saleCommodityModel.COMMODITY_ID).Length > 0)
                        {
                            // A commodity already in the running table goes to noStr and makes the
                            // result false.
                            noStr += (noStr == "" ? "" : ",") + saleCommodityModel.COMMODITY_NAME + "[" + saleCommodityModel.COMMODITY_BARCODE + "]";
                            result = false;
                        }
                        else
                        {
                            // The storage row with the same id is copied, overlaid with the model,
                            // stamped with the process id, inserted and recorded against the
                            // process.
                            HighwayRunningDAL.COMMODITY _COMMODITY = new HighwayRunningDAL.COMMODITY(transaction);
                            COMMODITY _SOURCECOMMODITY = new COMMODITY(transaction);
                            _SOURCECOMMODITY.COMMODITY_ID = saleCommodityModel.COMMODITY_ID;
                            if (_SOURCECOMMODITY.Select(whereSql)) 
                            {
                                _COMMODITY.CopyFrom(_SOURCECOMMODITY, true);
                            }
                            _COMMODITY.SUPPLIER_ID = _HIGHWAYPROINST.HIGHWAYPROINST_ID;
                            SynchroObjectToObject(saleCommodityModel, _COMMODITY);
                            _COMMODITY.Insert();

                            new HighwayRunningDAL.MODIFYFROMSTORAGE(transaction)
                            {
                                HIGHWAYPROINST_ID = _HIGHWAYPROINST.HIGHWAYPROINST_ID,
                                Field_Value = _COMMODITY.KeyID,
                                Table_Name = "T_COMMODITY",
                                Field_Name = "COMMODITY_ID"
                            }.Insert();
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(hasStr))
                    {
                        // Here hasStr lists commodities that are not in this service area, so the
                        // message differs from the first branch.
                        FailureString =@"
以下商品不存在于当前服务区，请申请商品新增流程！
" + hasStr;
                    }
                    if (!string.IsNullOrWhiteSpace(noStr))
                    {
                        FailureString += @"
以下商品已在流程中办理，请至相应流程中处理数据！
" + noStr;
                    }
                }
            }
            else
            {
                // No process record exists for HighwayProinstId, so the method fails with a
                // message and does nothing else.
                FailureString = "业务信息不存在";
                return false;
            }

            return result;
        }
        /// <summary>
        /// The model's editable fields are laid over a running commodity row. Key, service-area,
        /// barcode and supplier columns are left to the caller.
        /// </summary>
        public static void SynchroObjectToObject(SaleCommodityModel saleCommodityModel, HighwayRunningDAL.COMMODITY _COMMODITY)
        {
            _COMMODITY.COMMODITY_NAME = saleCommodityModel.COMMODITY_NAME;
            _COMMODITY.COMMODITY_UNIT = saleCommodityModel.COMMODITY_UNIT;
            _COMMODITY.COMMODITY_RULE = saleCommodityModel.COMMODITY_RULE;
            _COMMODITY.COMMODITY_ORI = saleCommodityModel.COMMODITY_ORI;
            _COMMODITY.COMMODITY_GRADE = saleCommodityModel.COMMODITY_GRADE.TryParseToString();
            _COMMODITY.COMMODITY_RETAILPRICE = saleCommodityModel.COMMODITY_RETAILPRICE;
            _COMMODITY.COMMODITY_MEMBERPRICE = saleCommodityModel.COMMODITY_MEMBERPRICE;
            _COMMODITY.COMMODITY_PURCHASEPRICE = saleCommodityModel.COMMODITY_PURCHASEPRICE;
            _COMMODITY.DUTY_PARAGRAPH = saleCommodityModel.DUTY_PARAGRAPH.TryParseToShort();
            _COMMODITY.RETAIL_DUTY = saleCommodityModel.RETAIL_DUTY.TryParseToShort();
            // ADDTIME and CANSALE keep a value already copied from storage and only get defaults
            // (now, 1) when null.
            if (_COMMODITY.ADDTIME == null)
            {
                _COMMODITY.ADDTIME = DateTime.Now;
            }
            if (_COMMODITY.CANSALE == null)
            {
                _COMMODITY.CANSALE = 1;
            }
            _COMMODITY.METERINGMETHOD = saleCommodityModel.METERINGMETHOD;
            // ISBULK is derived from METERINGMETHOD: 1 gives 0, and any other value, including
            // null, gives 1.
            _COMMODITY.ISBULK = saleCommodityModel.METERINGMETHOD == 1 ? 0 : 1;
            // OPERATE_DATE is always reset to the current time, even when the row was copied from
            // storage.
            _COMMODITY.OPERATE_DATE = DateTime.Now;
            _COMMODITY.COMMODITY_STATE = saleCommodityModel.COMMODITY_STATE;
            _COMMODITY.COMMODITY_DESC = saleCommodityModel.COMMODITY_DESC;
        }

        /// <summary>
        /// 只保留ID列表中的数字、逗号和负号
        /// </summary>
        private static string FilterIds(string ids)
        {
            // Null or empty input is returned unchanged, so callers may still get null back.
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            // Only digits, commas and minus signs are kept, in order. For example, "1, 2, 3"
            // becomes "1,2,3" and "4;5" becomes "45", because characters removed between digits
            // join them.
            return new string(ids.Where(c => (c >= '0' && c <= '9') || c == ',' || c == '-').ToArray());
        }
    }
}
