/*
 * Reads, saves and archives revenue confirmation rows in CONTRACT_STORAGE.T_REVENUECONFIRM, and
 * creates or refreshes the first payment bill for a shop royalty plan. The search-model list
 * method builds an Oracle WHERE clause from the search parameters and runs it through a
 * BUSINESSPROJECT object on the caller's transaction. It then filters by keyword, sorts, counts
 * and pages the rows in memory, and BindDataRowToModel turns each row into a model.
 * SynchroREVENUECONFIRM either updates an existing row or takes a new key from SEQ_REVENUECONFIRM
 * and inserts, while DeleteREVENUECONFIRM copies a row into CONTRACT_HISTORY before removing it.
 * The database methods all run on the Transaction they are given and none of them commits it, and
 * ToSafeIdList strips ID lists down before they are pasted into SQL.
 */
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using GARNETO.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds only static helpers and no state, so each call builds its own data objects on the
    /// transaction it receives.
    /// </summary>
    public class REVENUECONFIRMHelper
    {
        /// <summary>
        /// 读取REVENUECONFIRM列表，并设定分页参数
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<REVENUECONFIRMModel> GetREVENUECONFIRMList(Transaction transaction, SearchModel<REVENUECONFIRMModel> searchModel)
        {
            // The full overload still computes the total, but this overload throws it away, so
            // callers that need the count across pages must use the ref overload.
            int TotalCount = 0;
            return GetREVENUECONFIRMList(transaction, ref TotalCount, searchModel);
        }
        /// <summary>
        /// 读取REVENUECONFIRM列表，并设定分页参数
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<REVENUECONFIRMModel> GetREVENUECONFIRMList(Transaction transaction, ref int TotalCount, SearchModel<REVENUECONFIRMModel> searchModel)
        {
            List<REVENUECONFIRMModel> revenueconfirmList = new List<REVENUECONFIRMModel>();
            // strWhere is SQL text sent to the database, while strWhereWithKey is a DataView
            // RowFilter expression applied later to rows already fetched, so keyword matching
            // never reaches the SQL.
            string strWhere = "", strWhereWithKey = "";
            // With no SearchParameter the query has no WHERE and reads the whole table; keyword
            // filtering, sorting and paging still apply.
            if (searchModel.SearchParameter != null)
            {
                //拼接where语句             
                strWhere = OperationDataHelper<REVENUECONFIRMModel>.GetWhereSQL(t_model: searchModel.SearchParameter,
                                                QueryType: searchModel.QueryType,
                                                TablePrefix: "",
                                                ExtFilter: new[] { "MERCHANTS_ID", "MERCHANTS_NAME", "BUSINESSPROJECT_IDS","SHOPROYALTY_IDS","BUSINESS_TRADES","BUSINESS_BRANDS",
                                                                   "BUSINESSAPPROVAL_IDS","BUSINESS_STARTDATE_Start","BUSINESS_STARTDATE_End",
                                                                   "BUSINESS_ENDDATE_Start","BUSINESS_ENDDATE_End"});

                // The generic builder returns clause text without the keyword, so WHERE is
                // prefixed only when it produced something; several of the names passed in
                // ExtFilter are turned into the hand-built clauses below instead.
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
                // Each extra clause opens with WHERE if nothing came before, otherwise AND;
                // ToSafeIdList strips the IN list, e.g. "12,3a4; DROP" becomes "12,34 ".
                if (searchModel.SearchParameter.BUSINESSPROJECT_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESSPROJECT_ID IN (" + ToSafeIdList(searchModel.SearchParameter.BUSINESSPROJECT_IDS) + ")";
                }
                if (searchModel.SearchParameter.SHOPROYALTY_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SHOPROYALTY_ID IN (" + ToSafeIdList(searchModel.SearchParameter.SHOPROYALTY_IDS) + ")";
                }
                if (searchModel.SearchParameter.BUSINESSAPPROVAL_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESSAPPROVAL_ID IN (" + ToSafeIdList(searchModel.SearchParameter.BUSINESSAPPROVAL_IDS) + ")";
                }
                if (searchModel.SearchParameter.BUSINESS_TRADES.TryParseToString() != "")
                {
                    // Text lists are quoted item by item: single quotes are doubled first, then
                    // each comma becomes ',' so "A,B" yields BUSINESS_TRADE IN ('A','B').
                    // Replacing the commas first would double the quotes that step had just added.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESS_TRADE IN ('" + searchModel.SearchParameter.BUSINESS_TRADES.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.BUSINESS_BRANDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESS_BRAND IN ('" + searchModel.SearchParameter.BUSINESS_BRANDS.Replace("'", "''").Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.BUSINESS_STARTDATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is used, so a value carrying a time
                    // keeps just its date part for the YYYY/MM/DD mask.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESS_STARTDATE >= TO_DATE('" + searchModel.SearchParameter.BUSINESS_STARTDATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.BUSINESS_STARTDATE_End.TryParseToString() != "")
                {
                    // The upper bound is the next day's midnight (TO_DATE(...) + 1) and is
                    // exclusive, so a row starting at any time on the end day is still included.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESS_STARTDATE < TO_DATE('" + searchModel.SearchParameter.BUSINESS_STARTDATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
                if (searchModel.SearchParameter.BUSINESS_ENDDATE_Start.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESS_ENDDATE >= TO_DATE('" + searchModel.SearchParameter.BUSINESS_ENDDATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.BUSINESS_ENDDATE_End.TryParseToString() != "")
                {
                    // The same whole-day rule as for the start-date range, applied to
                    // BUSINESS_ENDDATE.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "BUSINESS_ENDDATE < TO_DATE('" + searchModel.SearchParameter.BUSINESS_ENDDATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
            }

            // All rows matching the SQL are loaded at once; keyword filtering, sorting, counting
            // and paging below all happen in memory on this DataTable.
            DataTable dtRevenueConfirms = new BUSINESSPROJECT(transaction).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_REVENUECONFIRM" + strWhere);

            //拼接模糊查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma-separated list of column names and keyWord.Value the text
                // to find; each column gets its own LIKE joined by or, so "A,B" with "x" gives "A
                // like '%x%' or B like '%x%'". A null Value becomes an empty search text through +
                // "".
                var keys = searchModel.keyWord.Key.Split(',');
                foreach (var item in keys)
                {
                    strWhereWithKey += (strWhereWithKey == "" ? "" : " or ") + item + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }            

            if (strWhereWithKey != "")
            {
                // RowFilter uses DataColumn expression syntax, not SQL, and every name in Key must
                // be a column of the fetched table or setting the filter throws.
                dtRevenueConfirms.DefaultView.RowFilter = strWhereWithKey;
            }
            // SortStr is a DataView sort expression over the fetched columns; without one, rows go
            // by end date, then start date, with the ID as the last tie-breaker.
            dtRevenueConfirms.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "BUSINESS_ENDDATE,BUSINESS_STARTDATE,REVENUECONFIRM_ID" : searchModel.SortStr;
            // ToTable copies only the rows that pass the filter, in sorted order, so the count and
            // the page below see the filtered set.
            dtRevenueConfirms = dtRevenueConfirms.DefaultView.ToTable();
            // TotalCount is taken before paging, so it is the number of matches over all pages,
            // not the size of the returned list.
            TotalCount = dtRevenueConfirms.Rows.Count;
            // The page is cut from the sorted, filtered table, so PageIndex counts pages in that
            // order.
            dtRevenueConfirms = CommonHelper.GetDataTableWithPageSize(dtRevenueConfirms, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drREVENUECONFIRM in dtRevenueConfirms.Rows)
            {
                // Each row binds into a fresh model, so fields whose columns are empty keep the
                // model's defaults.
                REVENUECONFIRMModel revenueconfirmModel = new REVENUECONFIRMModel();
                BindDataRowToModel(drREVENUECONFIRM, revenueconfirmModel);
                revenueconfirmList.Add(revenueconfirmModel);
            }
            return revenueconfirmList;
        }

        /// <summary>
        /// 过滤ID列表中的非法字符
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string ToSafeIdList(string ids)
        {
            // Keeps digits, commas, hyphens and spaces and drops every other character without
            // checking the list's shape, so "1,,2" passes unchanged; the hyphen lets negative IDs
            // through.
            return new string(ids.Where(c => char.IsDigit(c) || c == ',' || c == '-' || c == ' ').ToArray());
        }

        /// <summary>
        /// 从DataRow读取数据到Model
        /// </summary>
        /// <param name="drREVENUECONFIRM"></param>
        /// <param name="revenueconfirmModel"></param>
        public static void BindDataRowToModel(DataRow drREVENUECONFIRM, REVENUECONFIRMModel revenueconfirmModel)
        {
            // A database null prints as an empty string, so each numeric field is set only when
            // its column holds something and otherwise keeps whatever the passed model already
            // had. Every column read here must exist in the row or the DataRow indexer throws; the
            // callers in this class pass rows from SELECT * on T_REVENUECONFIRM.
            if (drREVENUECONFIRM["REVENUECONFIRM_ID"].ToString() != "")
            {
                revenueconfirmModel.REVENUECONFIRM_ID = drREVENUECONFIRM["REVENUECONFIRM_ID"].TryParseToInt(0);
            }
            if (drREVENUECONFIRM["BUSINESSAPPROVAL_ID"].ToString() != "")
            {
                revenueconfirmModel.BUSINESSAPPROVAL_ID = drREVENUECONFIRM["BUSINESSAPPROVAL_ID"].TryParseToInt(0);
            }
            if (drREVENUECONFIRM["BUSINESSPROJECT_ID"].ToString() != "")
            {
                revenueconfirmModel.BUSINESSPROJECT_ID = drREVENUECONFIRM["BUSINESSPROJECT_ID"].TryParseToInt(0);
            }
            if (drREVENUECONFIRM["SHOPROYALTY_ID"].ToString() != "")
            {
                revenueconfirmModel.SHOPROYALTY_ID = drREVENUECONFIRM["SHOPROYALTY_ID"].TryParseToInt(0);
            }

            // Text columns are always assigned, so a null column becomes "" rather than null.
            revenueconfirmModel.SERVERPARTSHOP_ID = drREVENUECONFIRM["SERVERPARTSHOP_ID"].ToString();
            revenueconfirmModel.BUSINESS_TRADE = drREVENUECONFIRM["BUSINESS_TRADE"].ToString();
            revenueconfirmModel.BUSINESS_BRAND = drREVENUECONFIRM["BUSINESS_BRAND"].ToString();
            revenueconfirmModel.BUSINESS_MONTH = drREVENUECONFIRM["BUSINESS_MONTH"].ToString();
            // Dates are kept as text holding only the part before the first space, dropping the
            // time that DateTime.ToString prints; the date part's format follows the current
            // culture.
            if (!string.IsNullOrWhiteSpace(drREVENUECONFIRM["BUSINESS_STARTDATE"].ToString()))
            {
                revenueconfirmModel.BUSINESS_STARTDATE = drREVENUECONFIRM["BUSINESS_STARTDATE"].ToString().Split(' ')[0];
            }
            if (!string.IsNullOrWhiteSpace(drREVENUECONFIRM["BUSINESS_ENDDATE"].ToString()))
            {
                revenueconfirmModel.BUSINESS_ENDDATE = drREVENUECONFIRM["BUSINESS_ENDDATE"].ToString().Split(' ')[0];
            }
            revenueconfirmModel.BUSINESS_PERIOD = drREVENUECONFIRM["BUSINESS_PERIOD"].ToString();
            if (drREVENUECONFIRM["PERIOD_INDEX"].ToString() != "")
            {
                // PERIOD_INDEX, EARLY_SETTLEMENT and REVENUE_VALID are read as short,
                // BUSINESS_DAYS as long, and the money and ratio columns as double.
                revenueconfirmModel.PERIOD_INDEX = drREVENUECONFIRM["PERIOD_INDEX"].TryParseToShort(0);
            }
            if (drREVENUECONFIRM["BUSINESS_DAYS"].ToString() != "")
            {
                revenueconfirmModel.BUSINESS_DAYS = drREVENUECONFIRM["BUSINESS_DAYS"].TryParseToLong(0);
            }
            if (drREVENUECONFIRM["GUARANTEE_AMOUNT"].ToString() != "")
            {
                revenueconfirmModel.GUARANTEE_AMOUNT = drREVENUECONFIRM["GUARANTEE_AMOUNT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["GUARANTEERATIO"].ToString() != "")
            {
                revenueconfirmModel.GUARANTEERATIO = drREVENUECONFIRM["GUARANTEERATIO"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["ACTUAL_REVENUE"].ToString() != "")
            {
                revenueconfirmModel.ACTUAL_REVENUE = drREVENUECONFIRM["ACTUAL_REVENUE"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["CORRECT_AMOUNT"].ToString() != "")
            {
                revenueconfirmModel.CORRECT_AMOUNT = drREVENUECONFIRM["CORRECT_AMOUNT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["PARTYA_SHAREPROFIT"].ToString() != "")
            {
                revenueconfirmModel.PARTYA_SHAREPROFIT = drREVENUECONFIRM["PARTYA_SHAREPROFIT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["PARTYB_SHAREPROFIT"].ToString() != "")
            {
                revenueconfirmModel.PARTYB_SHAREPROFIT = drREVENUECONFIRM["PARTYB_SHAREPROFIT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["PARTYC_SHAREPROFIT"].ToString() != "")
            {
                revenueconfirmModel.PARTYC_SHAREPROFIT = drREVENUECONFIRM["PARTYC_SHAREPROFIT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["LIQUIDATION_AMOUNT"].ToString() != "")
            {
                revenueconfirmModel.LIQUIDATION_AMOUNT = drREVENUECONFIRM["LIQUIDATION_AMOUNT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["ACTUAL_ACCOUNTS"].ToString() != "")
            {
                revenueconfirmModel.ACTUAL_ACCOUNTS = drREVENUECONFIRM["ACTUAL_ACCOUNTS"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["ROYALTY_PRICE"].ToString() != "")
            {
                revenueconfirmModel.ROYALTY_PRICE = drREVENUECONFIRM["ROYALTY_PRICE"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["SUBROYALTY_PRICE"].ToString() != "")
            {
                revenueconfirmModel.SUBROYALTY_PRICE = drREVENUECONFIRM["SUBROYALTY_PRICE"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["MOBILEPAY_AMOUNT"].ToString() != "")
            {
                revenueconfirmModel.MOBILEPAY_AMOUNT = drREVENUECONFIRM["MOBILEPAY_AMOUNT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["CASHPAY_AMOUNT"].ToString() != "")
            {
                revenueconfirmModel.CASHPAY_AMOUNT = drREVENUECONFIRM["CASHPAY_AMOUNT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["OTHERPAY_AMOUNT"].ToString() != "")
            {
                revenueconfirmModel.OTHERPAY_AMOUNT = drREVENUECONFIRM["OTHERPAY_AMOUNT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["PROPERTYFEE"].ToString() != "")
            {
                revenueconfirmModel.PROPERTYFEE = drREVENUECONFIRM["PROPERTYFEE"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["HOUSERENT"].ToString() != "")
            {
                revenueconfirmModel.HOUSERENT = drREVENUECONFIRM["HOUSERENT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["BREACHPENALTY"].ToString() != "")
            {
                revenueconfirmModel.BREACHPENALTY = drREVENUECONFIRM["BREACHPENALTY"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["ELECTRICITYCHARGE"].ToString() != "")
            {
                revenueconfirmModel.ELECTRICITYCHARGE = drREVENUECONFIRM["ELECTRICITYCHARGE"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["WATERCHARGE"].ToString() != "")
            {
                revenueconfirmModel.WATERCHARGE = drREVENUECONFIRM["WATERCHARGE"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["OTHERFEE"].ToString() != "")
            {
                revenueconfirmModel.OTHERFEE = drREVENUECONFIRM["OTHERFEE"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["PAID_AMOUNT"].ToString() != "")
            {
                revenueconfirmModel.PAID_AMOUNT = drREVENUECONFIRM["PAID_AMOUNT"].TryParseToDouble(0);
            }
            if (drREVENUECONFIRM["EARLY_SETTLEMENT"].ToString() != "")
            {
                revenueconfirmModel.EARLY_SETTLEMENT = drREVENUECONFIRM["EARLY_SETTLEMENT"].TryParseToShort(0);
            }
            if (drREVENUECONFIRM["REVENUE_VALID"].ToString() != "")
            {
                revenueconfirmModel.REVENUE_VALID = drREVENUECONFIRM["REVENUE_VALID"].TryParseToShort(0);
            }
            // The description is assigned unconditionally, like the other text columns.
            revenueconfirmModel.REVENUECONFIRM_DESC = drREVENUECONFIRM["REVENUECONFIRM_DESC"].ToString();
        }

        /// <summary>
        /// 获取REVENUECONFIRMModel明细信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="REVENUECONFIRMId"></param>
        /// <returns></returns>
        public static REVENUECONFIRMModel GetREVENUECONFIRMDetail(Transaction transaction, int REVENUECONFIRMId)
        {
            // The model exists before the query, so an ID with no row returns an empty model
            // rather than null, and a miss shows as REVENUECONFIRM_ID still holding the model's
            // default.
            REVENUECONFIRMModel revenueconfirmModel = new REVENUECONFIRMModel();
            // The ID is an int, so only its digits and sign reach the SQL text.
            string strWhere = "WHERE REVENUECONFIRM_ID = " + REVENUECONFIRMId.ToString();
            DataTable dtRevenueConfirm = new BUSINESSPROJECT(transaction).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_REVENUECONFIRM " + strWhere);

            // Only the first returned row is bound.
            if (dtRevenueConfirm.Rows.Count > 0)
            {
                BindDataRowToModel(dtRevenueConfirm.Rows[0], revenueconfirmModel);
            }
            return revenueconfirmModel;
        }

        /// <summary>
        /// 更新REVENUECONFIRMModel数据
        /// </summary>
        /// <param name="revenueconfirmModel"></param>
        /// <returns></returns>
        public static bool SynchroREVENUECONFIRM(Transaction transaction, REVENUECONFIRMModel revenueconfirmModel)
        {
            // Result never changes; false comes only from the early return when an update targets
            // a row that does not exist.
            bool Result = true;            

            string strSQL = "";
            // oSchemaVerifys lists the property names passed as schemaVerify, which are the
            // ExtFilter names from the list query plus BUSINESSPROJECT_NAME; oExtFields maps
            // column names to raw SQL expressions passed as extFields.
            List<string> oSchemaVerifys = new List<string>();
            Dictionary<string, string> oExtFields = new Dictionary<string, string>();

            // All three names are passed to GetTableExcuteSQL, and the sequence is also queried
            // directly below for new keys.
            string TableName = "CONTRACT_STORAGE.T_REVENUECONFIRM";
            string TablePrimaryKey = "REVENUECONFIRM_ID";
            string TableSequence = "SEQ_REVENUECONFIRM";

            BUSINESSPROJECT businessproject = new BUSINESSPROJECT(transaction);

            oSchemaVerifys.Add("MERCHANTS_ID");
            oSchemaVerifys.Add("MERCHANTS_NAME");
            oSchemaVerifys.Add("BUSINESSPROJECT_IDS");
            oSchemaVerifys.Add("SHOPROYALTY_IDS");
            oSchemaVerifys.Add("BUSINESS_TRADES");
            oSchemaVerifys.Add("BUSINESS_BRANDS");
            oSchemaVerifys.Add("BUSINESSAPPROVAL_IDS");
            oSchemaVerifys.Add("BUSINESS_STARTDATE_Start");
            oSchemaVerifys.Add("BUSINESS_STARTDATE_End");
            oSchemaVerifys.Add("BUSINESS_ENDDATE_Start");
            oSchemaVerifys.Add("BUSINESS_ENDDATE_End");
            oSchemaVerifys.Add("BUSINESSPROJECT_NAME");

            #region 独有字段
            if (!string.IsNullOrWhiteSpace(revenueconfirmModel.BUSINESS_STARTDATE))
            {
                // Dates are sent as TO_DATE expressions with the 'YYYY/MM/DD HH24:MI:SS' mask, and
                // quotes are doubled so the value stays inside its literal.
                oExtFields.Add("BUSINESS_STARTDATE", "TO_DATE('" + revenueconfirmModel.BUSINESS_STARTDATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                // A blank date becomes the expression NULL for that column.
                oExtFields.Add("BUSINESS_STARTDATE", "NULL");
            }

            if (!string.IsNullOrWhiteSpace(revenueconfirmModel.BUSINESS_ENDDATE))
            {
                oExtFields.Add("BUSINESS_ENDDATE", "TO_DATE('" + revenueconfirmModel.BUSINESS_ENDDATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                oExtFields.Add("BUSINESS_ENDDATE", "NULL");
            }
            #endregion

            //是否为修改
            if (revenueconfirmModel.REVENUECONFIRM_ID != null)
            {
                //验证是否存在
                string strWhere = " WHERE REVENUECONFIRM_ID = " + revenueconfirmModel.REVENUECONFIRM_ID.ToString();
                // The update path first checks that the row exists; if it does not, the method
                // returns false and writes nothing, instead of inserting under the given ID.
                if (businessproject.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_REVENUECONFIRM" + strWhere).Rows.Count > 0)
                {
                    // Mode 1 selects the modify form, and strWhere, limited to this ID, is passed
                    // as its extra condition.
                    strSQL = OperationDataHelper<REVENUECONFIRMModel>.GetTableExcuteSQL(
                                                            t_model: revenueconfirmModel,//数据模型
                                                            Mode: 1,//操作模式(1：修改，0：新增)
                                                            TableName: TableName,//表名
                                                            TablePrimaryKey: TablePrimaryKey,//主键字段
                                                            TableSequence: TableSequence,//序列
                                                            extFields: oExtFields,//扩展字段
                                                            schemaVerify: oSchemaVerifys,//过滤字段
                                                            whereSQL: strWhere);//附加条件
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //New ID
                DataTable dtID = businessproject.ExecuteDataTable("SELECT " + TableSequence + ".NEXTVAL FROM DUAL");
                // The new key comes from SEQ_REVENUECONFIRM.NEXTVAL before the insert is built and
                // is stored on the passed model, so the caller sees it after the call. An Oracle
                // sequence value, once fetched, is used up even if the insert later fails.
                revenueconfirmModel.REVENUECONFIRM_ID = dtID.Rows[0][0].TryParseToInt(0);

                //new Data
                strSQL = OperationDataHelper<REVENUECONFIRMModel>.GetTableExcuteSQL(revenueconfirmModel, 0, TableName, TablePrimaryKey, TableSequence, oExtFields, oSchemaVerifys);
            }

            // Runs the update or insert built above on the same BUSINESSPROJECT object.
            businessproject.ExecuteNonQuery(strSQL);
            return Result;
        }

        /// <summary>
        /// 移动REVENUECONFIRMModel数据至历史表
        /// </summary>
        /// <param name="REVENUECONFIRMId"></param>
        /// <returns></returns>
        public static bool DeleteREVENUECONFIRM(Transaction transaction, int? REVENUECONFIRMId)
        {
            bool Result = false;
            //数据是否存在
            if (REVENUECONFIRMId != null)
            {
                // Select loads the record for the ID set here, and the copy and delete run only
                // when it finds one.
                REVENUECONFIRM objrevenueconfirm = new REVENUECONFIRM(transaction);
                objrevenueconfirm.REVENUECONFIRM_ID = REVENUECONFIRMId;
                if (objrevenueconfirm.Select())
                {
                    //Copy Data To History
                    string strSQL = string.Format(@"INSERT INTO CONTRACT_HISTORY.T_REVENUECONFIRM 
                        SELECT * FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE REVENUECONFIRM_ID = {0}", REVENUECONFIRMId);
                    // INSERT ... SELECT * with no column list needs
                    // CONTRACT_HISTORY.T_REVENUECONFIRM to have the same columns in the same
                    // order. The copy has to run before the delete, while the row still exists.
                    objrevenueconfirm.ExecuteNonQuery(strSQL);

                    //Delete Data
                    strSQL = string.Format("DELETE FROM CONTRACT_STORAGE.T_REVENUECONFIRM WHERE REVENUECONFIRM_ID = {0}", REVENUECONFIRMId);
                    // Deleting after the copy leaves the row only in the history table.
                    objrevenueconfirm.ExecuteNonQuery(strSQL);
                    return true;
                }
            }
            // A null ID or an ID with no row returns false without touching either table.
            return Result;
        }

        /// <summary>
        /// 创建分成账户
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ShopRoyaltyId"></param>
        /// <returns></returns>
        public static bool CreateRevenueAccount(Transaction transaction, int ShopRoyaltyId)
        {
            // Result is never set to false, so a royalty ID with no plan still returns true with
            // nothing written.
            bool Result = true;

            SHOPROYALTY shopRoyalty = new SHOPROYALTY(transaction);
            shopRoyalty.SHOPROYALTY_ID = ShopRoyaltyId;
            //存在分成方案则继续后续操作
            if (shopRoyalty.Select())
            {
                string merchantsName = "";
                BUSINESSPROJECT BusinessProject = new BUSINESSPROJECT(transaction);
                BusinessProject.BUSINESSPROJECT_ID = shopRoyalty.BUSINESSPROJECT_ID;
                // BUSINESS_TYPE and the merchant name come from the royalty's project; if that
                // project is not found, the royalty keeps its own BUSINESS_TYPE and the name stays
                // "".
                if (BusinessProject.Select())
                {
                    shopRoyalty.BUSINESS_TYPE = BusinessProject.BUSINESS_TYPE;
                    merchantsName = BusinessProject.MERCHANTS_NAME;
                }
                //添加账单信息
                PAYMENTCONFIRM objPaymentConfirm = new PAYMENTCONFIRM(transaction);
                // An existing bill is looked up by project, start date as yyyyMMdd, valid flag 1
                // and account type 1000. STARTDATE must be set, since .Value on an empty nullable
                // throws.
                objPaymentConfirm.AddSearchParameter("BUSINESSPROJECT_ID", shopRoyalty.BUSINESSPROJECT_ID);
                objPaymentConfirm.AddSearchParameter("ACCOUNT_DATE", shopRoyalty.STARTDATE.Value.ToString("yyyyMMdd"));
                objPaymentConfirm.AddSearchParameter("PAYMENTCONFIRM_VALID", 1);
                objPaymentConfirm.AddSearchParameter("ACCOUNT_TYPE", 1000);

                // A matching bill is updated in place, so calling again for the same royalty
                // refreshes that bill instead of adding another.
                if (objPaymentConfirm.Search())
                {
                    // Business type 2000 bills RENTFEE and any other type MINTURNOVER, scaled by
                    // 10000; e.g. a RENTFEE of 12.5 gives 125000.
                    objPaymentConfirm.ACCOUNT_AMOUNT = ((shopRoyalty.BUSINESS_TYPE == 2000) ? shopRoyalty.RENTFEE : shopRoyalty.MINTURNOVER) * 10000;
                    // The balance is the new amount less what was already paid, e.g. 125000 -
                    // 30000.456 = 94999.544, passed through Round(2); with no payment recorded it
                    // is the amount itself.
                    objPaymentConfirm.CURRENTBALANCE = (objPaymentConfirm.ACTUAL_PAYMENT != null) ? (objPaymentConfirm.ACCOUNT_AMOUNT - objPaymentConfirm.ACTUAL_PAYMENT).Value.Round(2) : objPaymentConfirm.ACCOUNT_AMOUNT.Value.Round(2);
                    // CONFIRMDATE is the current local time packed into a yyyyMMddHHmmss number.
                    objPaymentConfirm.CONFIRMDATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                    objPaymentConfirm.Update();
                }
                else
                {
                    // After a failed search the same object is reset and filled as a new bill.
                    objPaymentConfirm.ResetProperty();
                    objPaymentConfirm.REGISTERCOMPACT_ID = shopRoyalty.REGISTERCOMPACT_ID;
                    objPaymentConfirm.BUSINESSPROJECT_ID = shopRoyalty.BUSINESSPROJECT_ID;
                    objPaymentConfirm.MERCHANTS_ID = shopRoyalty.MERCHANTS_ID;
                    objPaymentConfirm.MERCHANTS_NAME = merchantsName;

                    objPaymentConfirm.BUSINESS_TYPE = shopRoyalty.BUSINESS_TYPE;
                    // MANAGEMONTH is the start date's yyyyMM and ACCOUNT_DATE its yyyyMMdd, both
                    // as ints; ACCOUNT_DATE uses the search's format, so a later call finds this
                    // bill.
                    objPaymentConfirm.MANAGEMONTH = int.Parse(shopRoyalty.STARTDATE.Value.ToString("yyyyMM"));
                    objPaymentConfirm.ACCOUNT_TYPE = 1000;
                    // ACCOUNT_NAME is the dictionary display name for ACCOUNT_TYPE 1000, read on
                    // the same transaction.
                    objPaymentConfirm.ACCOUNT_NAME = DictionaryHelper.GetFieldEnumName("ACCOUNT_TYPE", "1000", transaction);
                    objPaymentConfirm.ACCOUNT_DATE = int.Parse(shopRoyalty.STARTDATE.Value.ToString("yyyyMMdd"));
                    objPaymentConfirm.ACCOUNT_AMOUNT = ((shopRoyalty.BUSINESS_TYPE == 2000) ? shopRoyalty.RENTFEE : shopRoyalty.MINTURNOVER) * 10000;
                    // A new bill starts with nothing paid, so its balance equals the full amount.
                    objPaymentConfirm.ACTUAL_PAYMENT = 0;
                    objPaymentConfirm.CURRENTBALANCE = objPaymentConfirm.ACCOUNT_AMOUNT;
                    objPaymentConfirm.PAYMENTCONFIRM_VALID = 1;
                    objPaymentConfirm.CONFIRMDATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                    // The description divides the amount back by 10000 to show it in the 万元 unit,
                    // so 125000 prints as 12.5.
                    objPaymentConfirm.PAYMENTCONFIRM_DESC = "[" + objPaymentConfirm.MANAGEMONTH + "]账期:" + objPaymentConfirm.ACCOUNT_NAME + "," + (objPaymentConfirm.ACCOUNT_AMOUNT / 10000) + "万元";
                    objPaymentConfirm.Insert();
                }

                // The royalty is marked with state 1 whether the bill was inserted or updated, and
                // the royalty object, now carrying the project's BUSINESS_TYPE, is updated.
                shopRoyalty.SHOPROYALTY_STATE = 1;
                shopRoyalty.Update();
            }
            return Result;
        }

        /// <summary>
        /// 根据服务商获取分成确认表数据
        /// </summary>
        /// <param name="TotalCount"></param>
        /// <returns></returns>
        public static List<REVENUECONFIRMModel> GetREVENUECONFIRMList(Transaction transaction, ref int TotalCount, string ServerpartId, string MerchantsId, string BusinessType,
            string StartDate, string EndDate, int? PageSize, int? PageIndex, string SortStr)
        {
            List<REVENUECONFIRMModel> revenueconfirmList = new List<REVENUECONFIRMModel>();

            // Filters follow fixed join conditions in the base query, so each begins with AND and
            // no WHERE handling is needed.
            string strWhere = "";
            //服务商筛选
            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                // Keeps a project only if a registered compact linked to it through
                // T_RTBUSINESSPROJECT has a SERVERPART_ID in the list; the subquery refers to the
                // outer alias A.
                strWhere += @" AND EXISTS (SELECT 1 FROM CONTRACT_STORAGE.T_RTREGISTERCOMPACT C,
                            CONTRACT_STORAGE.T_RTBUSINESSPROJECT D 
                    WHERE A.BUSINESSPROJECT_ID = D.BUSINESSPROJECT_ID AND 
                        C.REGISTERCOMPACT_ID = D.REGISTERCOMPACT_ID AND 
                        C.SERVERPART_ID IN ("+ ToSafeIdList(ServerpartId) + "))";
            }
            //商户筛选
            if (!string.IsNullOrWhiteSpace(MerchantsId))
            {
                // MERCHANTS_ID and BUSINESS_TYPE are matched on the project table A, not on the
                // revenue row.
                strWhere += " AND A.MERCHANTS_ID IN (" + ToSafeIdList(MerchantsId) + ")";
            }
            //类型筛选
            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                strWhere += " AND A.BUSINESS_TYPE IN (" + ToSafeIdList(BusinessType) + ")";
            }
            //时间起筛选
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                // Both date bounds test B.BUSINESS_ENDDATE: a row counts when its period ends on
                // or after StartDate and before the day after EndDate.
                strWhere += " AND B.BUSINESS_ENDDATE >= TO_DATE('" + StartDate.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
            }
            //时间止筛选
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                strWhere += " AND B.BUSINESS_ENDDATE < TO_DATE('" + EndDate.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
            }

             // All three tables are inner-joined, so a revenue row appears only when its project
             // is valid and its royalty plan exists; GUARANTEERATIO comes from the plan E, not the
             // revenue row.
             String strSQL = string.Format(@"SELECT 
                    A.MERCHANTS_ID,A.MERCHANTS_NAME,A.BUSINESSPROJECT_ID,A.BUSINESSPROJECT_NAME,
                    B.REVENUECONFIRM_ID,B.BUSINESSPROJECT_ID,B.SHOPROYALTY_ID,B.SERVERPARTSHOP_ID,
                    B.BUSINESS_MONTH,B.BUSINESS_STARTDATE,B.BUSINESS_ENDDATE,B.BUSINESS_DAYS,
                    B.GUARANTEE_AMOUNT,B.ACTUAL_REVENUE,B.PARTYA_SHAREPROFIT,B.PARTYB_SHAREPROFIT,
                    B.PARTYC_SHAREPROFIT,B.LIQUIDATION_AMOUNT,B.ACTUAL_ACCOUNTS,B.REVENUE_VALID,
                    B.CORRECT_AMOUNT,B.REVENUECONFIRM_DESC,E.GUARANTEERATIO 
                FROM 
                    CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                    CONTRACT_STORAGE.T_REVENUECONFIRM B,
                    CONTRACT_STORAGE.T_SHOPROYALTY E 
                WHERE 
                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                    B.SHOPROYALTY_ID = E.SHOPROYALTY_ID AND 
                    A.PROJECT_VALID = 1{0}", strWhere);
            // The REVENUECONFIRM object is used here only to run the query on the transaction.
            DataTable dtRevenueConfirm = new REVENUECONFIRM(transaction).ExecuteDataTable(strSQL);
            // Same default order as the other list; SortStr must name columns in this query's
            // select list.
            dtRevenueConfirm.DefaultView.Sort = string.IsNullOrWhiteSpace(SortStr) ? "BUSINESS_ENDDATE,BUSINESS_STARTDATE,REVENUECONFIRM_ID" : SortStr;
            dtRevenueConfirm = dtRevenueConfirm.DefaultView.ToTable();
            // TotalCount counts every joined row before paging.
            TotalCount = dtRevenueConfirm.Rows.Count;

            //分页读取REVENUECONFIRM
            if (PageSize != null && PageIndex != null)
            {
                // Paging applies only when both values are given; otherwise every row is returned.
                dtRevenueConfirm = CommonHelper.GetDataTableWithPageSize(dtRevenueConfirm, PageSize.Value, PageIndex.Value);
            }

            // Rows are mapped here instead of through BindDataRowToModel, and only the columns
            // this query selects are read.
            foreach (DataRow dr in dtRevenueConfirm.Rows)
            {
                REVENUECONFIRMModel revenueconfirmModel = new REVENUECONFIRMModel();
                // Each numeric column is read with a default argument of 0 and assigned whether or
                // not it is empty.
                revenueconfirmModel.REVENUECONFIRM_ID = dr["REVENUECONFIRM_ID"].TryParseToInt(0);
                revenueconfirmModel.MERCHANTS_ID = dr["MERCHANTS_ID"].TryParseToInt(0);
                revenueconfirmModel.MERCHANTS_NAME = dr["MERCHANTS_NAME"].ToString();
                revenueconfirmModel.BUSINESSPROJECT_ID = dr["BUSINESSPROJECT_ID"].TryParseToInt(0);
                revenueconfirmModel.BUSINESSPROJECT_NAME = dr["BUSINESSPROJECT_NAME"].ToString();
                revenueconfirmModel.SHOPROYALTY_ID = dr["SHOPROYALTY_ID"].TryParseToInt(0);
                // Money and ratio values go through Round(2) and back to double.
                revenueconfirmModel.GUARANTEERATIO = Convert.ToDouble(dr["GUARANTEERATIO"].TryParseToDouble(0).Round(2));
                revenueconfirmModel.SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString();
                revenueconfirmModel.BUSINESS_MONTH = dr["BUSINESS_MONTH"].ToString();
                // Dates are copied as full DateTime text with the time, unlike BindDataRowToModel,
                // which keeps only the part before the first space.
                revenueconfirmModel.BUSINESS_STARTDATE = dr["BUSINESS_STARTDATE"].ToString();
                revenueconfirmModel.BUSINESS_ENDDATE = dr["BUSINESS_ENDDATE"].ToString();
                revenueconfirmModel.BUSINESS_DAYS = dr["BUSINESS_DAYS"].TryParseToLong(0);
                revenueconfirmModel.GUARANTEE_AMOUNT = Convert.ToDouble(dr["GUARANTEE_AMOUNT"].TryParseToDouble(0).Round(2));
                revenueconfirmModel.ACTUAL_REVENUE = Convert.ToDouble(dr["ACTUAL_REVENUE"].TryParseToDouble(0).Round(2));
                revenueconfirmModel.CORRECT_AMOUNT = Convert.ToDouble(dr["CORRECT_AMOUNT"].TryParseToDouble(0).Round(2));
                revenueconfirmModel.PARTYA_SHAREPROFIT = Convert.ToDouble(dr["PARTYA_SHAREPROFIT"].TryParseToDouble(0).Round(2));
                revenueconfirmModel.PARTYB_SHAREPROFIT = Convert.ToDouble(dr["PARTYB_SHAREPROFIT"].TryParseToDouble(0).Round(2));
                revenueconfirmModel.PARTYC_SHAREPROFIT = Convert.ToDouble(dr["PARTYC_SHAREPROFIT"].TryParseToDouble(0).Round(2));
                revenueconfirmModel.LIQUIDATION_AMOUNT = Convert.ToDouble(dr["LIQUIDATION_AMOUNT"].TryParseToDouble(0).Round(2));
                revenueconfirmModel.ACTUAL_ACCOUNTS = Convert.ToDouble(dr["ACTUAL_ACCOUNTS"].TryParseToDouble(0).Round(2));
                revenueconfirmModel.REVENUE_VALID = dr["REVENUE_VALID"].TryParseToShort(0);
                revenueconfirmModel.REVENUECONFIRM_DESC = dr["REVENUECONFIRM_DESC"].ToString();

                revenueconfirmList.Add(revenueconfirmModel);
            }

            return revenueconfirmList;
        }
    }
}
