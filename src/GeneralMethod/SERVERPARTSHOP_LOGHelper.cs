/*
 * Reads shop log rows from HIGHWAY_STORAGE.T_SERVERPARTSHOP_LOG and turns them into
 * SERVERPARTSHOP_LOGModel objects. The list method builds a SQL WHERE clause from the search
 * parameters and runs it through HIGHWAYPROINST on the caller's transaction. It then filters by
 * keyword, sorts and pages the rows in memory on the DataTable's DefaultView. TotalCount is taken
 * after keyword filtering but before paging, so it counts every matching row, not just the page.
 * Each remaining row is copied into a model by BindDataRowToModel, which is public and also works
 * on any row that carries the same columns.
 */
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Enums;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.Presentation;
using SuperMap.RealEstate.HighWay.Storage.Provider;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using AlsaRen.Common.Model;
using HZQR.Common;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using SuperMap.RealEstate;
using SuperMap.RealEstate.HighWay.Storage.Enums.Helper;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 店铺日志类
    /// </summary>
    public class SERVERPARTSHOP_LOGHelper
    {
        #region  列表查询 + GetSERVERPARTSHOP_LOGList(Transaction transaction, ref int TotalCount, SearchModel<SERVERPARTSHOP_LOGModel> searchModel)

        /// <summary>
        /// 列表查询
        /// </summary>
        /// <param name="transaction">请求</param>
        /// <param name="TotalCount">总数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns>列表类</returns>
        public static List<SERVERPARTSHOP_LOGModel> GetSERVERPARTSHOP_LOGList(Transaction transaction, ref int TotalCount, SearchModel<SERVERPARTSHOP_LOGModel> searchModel)
        {

            List<SERVERPARTSHOP_LOGModel> SERVERPARTSHOP_LOGModelList = new List<SERVERPARTSHOP_LOGModel>();
            // sqlWhere stays empty when nothing filters, so the query then has no WHERE at all;
            // sqlKeyWhere is not SQL but a DataView RowFilter expression applied after the rows
            // are loaded.
            string sqlWhere = "";
            string sqlKeyWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The five named fields are left out of the generic builder and handled one by one
                // below, because they hold comma lists or date bounds rather than a single column
                // value.
                sqlWhere = OperationDataHelper<SERVERPARTSHOP_LOGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPARTSHOP_IDS", "SHOPTRADES", "SERVERPART_IDS", "OPERATE_DATE_Start", "OPERATE_DATE_End"});
                if (sqlWhere != "")
                {
                    sqlWhere = " WHERE " + sqlWhere;
                }

                // Each hand-built condition starts with " WHERE " while sqlWhere is still empty
                // and with " AND " after that. The ID list keeps only digits and commas, so "12,
                // 15a" becomes SERVERPARTSHOP_ID IN (12,15).
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    sqlWhere += (sqlWhere == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + Regex.Replace(searchModel.SearchParameter.SERVERPARTSHOP_IDS, "[^0-9,]", "") + ")";
                }
                if (searchModel.SearchParameter.SHOPTRADES.TryParseToString() != "")
                {
                    // Every comma-separated trade becomes its own quoted literal, so "A,B" gives
                    // SHOPTRADE IN ('A','B'). Quotes are doubled before the commas are expanded,
                    // so a quote inside a value stays part of that literal.
                    sqlWhere += (sqlWhere == "" ? " WHERE " : " AND ") + "SHOPTRADE IN ('" + searchModel.SearchParameter.SHOPTRADES.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Same digit-and-comma filtering as the shop ID list, applied to
                    // SERVERPART_ID.
                    sqlWhere += (sqlWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + Regex.Replace(searchModel.SearchParameter.SERVERPART_IDS, "[^0-9,]", "") + ")";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is kept, so a time part is dropped and
                    // the lower bound is midnight at the start of the given day. The text must
                    // match the YYYY/MM/DD mask or TO_DATE fails in the database.
                    sqlWhere += (sqlWhere == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    // Adding 1 to the parsed day makes the bound midnight of the following day,
                    // and the comparison is strict. Rows at any time on the end day are therefore
                    // included, and nothing from the next day is.
                    sqlWhere += (sqlWhere == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
                
            }
            HIGHWAYPROINST highWayproinst = new HIGHWAYPROINST(transaction);
            // All rows that pass the SQL filter are loaded at once; paging happens later in
            // memory, not in the query.
            DataTable dt = highWayproinst.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP_LOG" + sqlWhere);

            // keyWord.Key lists column names separated by commas, and each becomes a LIKE test
            // joined with or. For example, Key "SHOPNAME,SHOPCODE" with Value "A" gives SHOPNAME
            // like '%A%' or SHOPCODE like '%A%'. A null Value is treated as an empty string.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string s in searchModel.keyWord.Key.Split(','))
                {
                    sqlKeyWhere += (sqlKeyWhere == "" ? "" : " or ") + s + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";                    
                }
            }

            if (sqlKeyWhere != string.Empty)
            {
                // RowFilter uses DataColumn expression syntax, not Oracle SQL. Each name in
                // keyWord.Key must therefore be a column of the loaded table.
                dt.DefaultView.RowFilter = sqlKeyWhere;
            }

            // SortStr goes straight into DataView.Sort. ToTable then materialises the filtered and
            // sorted view, so the count and the page below both see the final rows in their final
            // order.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();

            // Counted before paging, so callers get the full match count for pager controls while
            // the list holds only one page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);


            // Each row on the current page gets a fresh model, so values left unset by
            // BindDataRowToModel keep the model's defaults.
            foreach (DataRow dr in dt.Rows)
            {
                SERVERPARTSHOP_LOGModel serverpartshop_logModel = new SERVERPARTSHOP_LOGModel();
                BindDataRowToModel(dr, serverpartshop_logModel);
                SERVERPARTSHOP_LOGModelList.Add(serverpartshop_logModel);
            }

            return SERVERPARTSHOP_LOGModelList;
        }

        #endregion
        #region 获取表信息 + BindDataRowToModel(DataRow drSERVERPARTSHOP_LOG, SERVERPARTSHOP_LOGModel serverpartshop_logModel)
        /// <summary>
        /// 获取表信息
        /// </summary>
        /// <param name="drSERVERPARTSHOP_LOG">行信息</param>
        /// <param name="serverpartshop_logModel">model类</param>
        public static void BindDataRowToModel(DataRow drSERVERPARTSHOP_LOG, SERVERPARTSHOP_LOGModel serverpartshop_logModel)
        {

            // Numeric and date columns are parsed only when their text is non-empty; a DBNull
            // value yields "" from ToString, so the model property keeps its default. Plain text
            // columns are copied directly and become "" for DBNull.
            if (drSERVERPARTSHOP_LOG["SERVERPARTSHOP_ID"].ToString() != "")
            {
                serverpartshop_logModel.SERVERPARTSHOP_ID = drSERVERPARTSHOP_LOG["SERVERPARTSHOP_ID"].TryParseToInt();
            }

            serverpartshop_logModel.SHOPTRADE = drSERVERPARTSHOP_LOG["SHOPTRADE"].ToString();

            serverpartshop_logModel.SHOPNAME = drSERVERPARTSHOP_LOG["SHOPNAME"].ToString();

            serverpartshop_logModel.SHOPSHORTNAME = drSERVERPARTSHOP_LOG["SHOPSHORTNAME"].ToString();

            if (drSERVERPARTSHOP_LOG["ISVALID"].ToString() != "")
            {
                serverpartshop_logModel.ISVALID = drSERVERPARTSHOP_LOG["ISVALID"].TryParseToInt();
            }

            if (drSERVERPARTSHOP_LOG["SERVERPARTSHOP_INDEX"].ToString() != "")
            {
                serverpartshop_logModel.SERVERPARTSHOP_INDEX = drSERVERPARTSHOP_LOG["SERVERPARTSHOP_INDEX"].TryParseToInt();
            }

            serverpartshop_logModel.TOPPERSON = drSERVERPARTSHOP_LOG["TOPPERSON"].ToString();

            serverpartshop_logModel.TOPPERSON_MOBILE = drSERVERPARTSHOP_LOG["TOPPERSON_MOBILE"].ToString();

            serverpartshop_logModel.LINKMAN = drSERVERPARTSHOP_LOG["LINKMAN"].ToString();

            serverpartshop_logModel.LINKMAN_MOBILE = drSERVERPARTSHOP_LOG["LINKMAN_MOBILE"].ToString();

            if (drSERVERPARTSHOP_LOG["SERVERPART_ID"].ToString() != "")
            {
                serverpartshop_logModel.SERVERPART_ID = drSERVERPARTSHOP_LOG["SERVERPART_ID"].TryParseToInt();
            }

            serverpartshop_logModel.SERVERPART_NAME = drSERVERPARTSHOP_LOG["SERVERPART_NAME"].ToString();

            if (drSERVERPARTSHOP_LOG["SHOPREGION"].ToString() != "")
            {
                serverpartshop_logModel.SHOPREGION = drSERVERPARTSHOP_LOG["SHOPREGION"].TryParseToInt();
            }

            serverpartshop_logModel.SHOPCODE = drSERVERPARTSHOP_LOG["SHOPCODE"].ToString();

            if (drSERVERPARTSHOP_LOG["ROYALTYRATE"].ToString() != "")
            {
                // ROYALTYRATE is parsed as a double, unlike the integer and short codes around it.
                serverpartshop_logModel.ROYALTYRATE = drSERVERPARTSHOP_LOG["ROYALTYRATE"].TryParseToDouble();
            }

            serverpartshop_logModel.BUSINESS_UNIT = drSERVERPARTSHOP_LOG["BUSINESS_UNIT"].ToString();

            if (drSERVERPARTSHOP_LOG["BUSINESS_DATE"].ToString() != "")
            {
                // BUSINESS_DATE is parsed to a DateTime, while BUS_STARTDATE below is copied as
                // raw text with no parsing.
                serverpartshop_logModel.BUSINESS_DATE = drSERVERPARTSHOP_LOG["BUSINESS_DATE"].TryParseToDateTime();
            }

            serverpartshop_logModel.BUS_STARTDATE = drSERVERPARTSHOP_LOG["BUS_STARTDATE"].ToString();

            if (drSERVERPARTSHOP_LOG["BUSINESSAREA"].ToString() != "")
            {
                serverpartshop_logModel.BUSINESSAREA = drSERVERPARTSHOP_LOG["BUSINESSAREA"].TryParseToDouble();
            }

            if (drSERVERPARTSHOP_LOG["SETTLINGACCOUNTS"].ToString() != "")
            {
                // SETTLINGACCOUNTS and the BUSINESS_* code columns that follow are parsed as
                // short, not int.
                serverpartshop_logModel.SETTLINGACCOUNTS = drSERVERPARTSHOP_LOG["SETTLINGACCOUNTS"].TryParseToShort();
            }

            if (drSERVERPARTSHOP_LOG["SELLER_ID"].ToString() != "")
            {
                serverpartshop_logModel.SELLER_ID = drSERVERPARTSHOP_LOG["SELLER_ID"].TryParseToInt();
            }

            if (drSERVERPARTSHOP_LOG["BUSINESS_TYPE"].ToString() != "")
            {
                serverpartshop_logModel.BUSINESS_TYPE = drSERVERPARTSHOP_LOG["BUSINESS_TYPE"].TryParseToShort();
            }

            if (drSERVERPARTSHOP_LOG["BUSINESS_STATE"].ToString() != "")
            {
                serverpartshop_logModel.BUSINESS_STATE = drSERVERPARTSHOP_LOG["BUSINESS_STATE"].TryParseToShort();
            }

            if (drSERVERPARTSHOP_LOG["BUSINESS_REGION"].ToString() != "")
            {
                serverpartshop_logModel.BUSINESS_REGION = drSERVERPARTSHOP_LOG["BUSINESS_REGION"].TryParseToShort();
            }

            if (drSERVERPARTSHOP_LOG["BUSINESS_NATURE"].ToString() != "")
            {
                serverpartshop_logModel.BUSINESS_NATURE = drSERVERPARTSHOP_LOG["BUSINESS_NATURE"].TryParseToShort();
            }

            if (drSERVERPARTSHOP_LOG["STATISTIC_TYPE"].ToString() != "")
            {
                serverpartshop_logModel.STATISTIC_TYPE = drSERVERPARTSHOP_LOG["STATISTIC_TYPE"].TryParseToShort();
            }

            if (drSERVERPARTSHOP_LOG["BUSINESS_ENDDATE"].ToString() != "")
            {
                serverpartshop_logModel.BUSINESS_ENDDATE = drSERVERPARTSHOP_LOG["BUSINESS_ENDDATE"].TryParseToDateTime();
            }

            if (drSERVERPARTSHOP_LOG["REGISTERCOMPACT_ID"].ToString() != "")
            {
                serverpartshop_logModel.REGISTERCOMPACT_ID = drSERVERPARTSHOP_LOG["REGISTERCOMPACT_ID"].TryParseToInt();
            }

            serverpartshop_logModel.BUSINESS_TRADE = drSERVERPARTSHOP_LOG["BUSINESS_TRADE"].ToString();

            if (drSERVERPARTSHOP_LOG["BUSINESS_BRAND"].ToString() != "")
            {
                serverpartshop_logModel.BUSINESS_BRAND = drSERVERPARTSHOP_LOG["BUSINESS_BRAND"].TryParseToShort();
            }

            serverpartshop_logModel.STATISTICS_TYPE = drSERVERPARTSHOP_LOG["STATISTICS_TYPE"].ToString();

            if (drSERVERPARTSHOP_LOG["STAFF_ID"].ToString() != "")
            {
                // STAFF_ID is parsed as a double rather than an integer.
                serverpartshop_logModel.STAFF_ID = drSERVERPARTSHOP_LOG["STAFF_ID"].TryParseToDouble();
            }

            serverpartshop_logModel.STAFF_NAME = drSERVERPARTSHOP_LOG["STAFF_NAME"].ToString();

            // This check uses IsNullOrWhiteSpace where the others compare with "". OPERATE_DATE is
            // stored as text, so if the column comes back as a DateTime its format follows the
            // current culture.
            if (!string.IsNullOrWhiteSpace(drSERVERPARTSHOP_LOG["OPERATE_DATE"].ToString()))
            {
                serverpartshop_logModel.OPERATE_DATE = drSERVERPARTSHOP_LOG["OPERATE_DATE"].ToString();
            }

            // SERVERPARTSHOP_DESC is the last column read; any column missing from the row makes
            // the indexer throw rather than be skipped.
            serverpartshop_logModel.SERVERPARTSHOP_DESC = drSERVERPARTSHOP_LOG["SERVERPARTSHOP_DESC"].ToString();

        }
        #endregion

    }
}
