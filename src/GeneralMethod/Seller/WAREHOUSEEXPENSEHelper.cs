/*
 * Reads, saves, soft-deletes and reports on warehouse expense rows in
 * SELLER_STORAGE.T_WAREHOUSEEXPENSE, each call opening a SELLERPROINST over the caller's
 * transaction. The list method builds a SQL WHERE clause from the search model and loads every
 * matching row. It then applies the keyword filter, sort and paging in memory and maps rows
 * through BindDataRowToModel, which the detail method also uses. Saving either inserts with an id
 * drawn from a sequence or updates an existing row. The report narrows the requested shops and
 * warehouses by the user's permissions, reuses the list method, adds monthly acceptance totals
 * from a view and nests the rows under one parent per warehouse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.Interface;
using SuperMap.RealEstate.Seller.Storage.References;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Enums;
using HZQR.Common;
using System.Data.Common;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod.Seller
{

    /// <summary>
    /// Only static methods and no fields, so each call depends solely on its arguments and on the
    /// database reached through the transaction.
    /// </summary>
    public class WAREHOUSEEXPENSEHelper
    {


        /// <summary>
        /// 获取列表
        /// </summary>
        public static List<WAREHOUSEEXPENSEModel> GetWAREHOUSEEXPENSEList(Transaction transaction,ref int TotalCount,SearchModel<WAREHOUSEEXPENSEModel> searchModel)
        {
            List<WAREHOUSEEXPENSEModel> lstWAREHOUSEEXPENSEModel = new List<WAREHOUSEEXPENSEModel>();
            // Built as a DataView RowFilter expression, not as SQL, because it is applied after
            // the rows are fetched.
            string strWhereKeyword = "";
            string strWhereSQL = "";
            if (searchModel.SearchParameter!=null)
            {
                // The trailing names are handed to GetWhereSQL together with the model; the same
                // range and id-list parameters are then turned into SQL by hand below.
                strWhereSQL = OperationDataHelper<WAREHOUSEEXPENSEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,"",
                    "STATISTICS_MONTH_Start",      //开始日期
                    "STATISTICS_MONTH_End",        //截止日期
                    "WAREHOUSE_IDS",        //所属库房
                    "SERVERPARTSHOP_IDS",   //服务商
                    "WAREHOUSEEXPENSE_STATES", //状态
                    "UsedEXPENSE_AMOUNT",
                    "BalanceEXPENSE_AMOUNT"
                    );

                // WHERE is added only when GetWhereSQL returned something, so each later clause
                // can test for an empty string to choose between WHERE and AND.
                if (strWhereSQL != "")
                {
                    strWhereSQL = " WHERE " + strWhereSQL;
                }

                if (searchModel.SearchParameter.STATISTICS_MONTH_Start.TryParseToString() != "")
                {
                    // The month is compared as an integer, for example "202301" gives
                    // STATISTICS_MONTH >= 202301; text that does not parse becomes 0.
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH >= " + searchModel.SearchParameter.STATISTICS_MONTH_Start.TryParseToInt(0);
                }
                if (searchModel.SearchParameter.STATISTICS_MONTH_End.TryParseToString() != "")
                {
                    // Likewise, text that does not parse becomes 0, which gives STATISTICS_MONTH
                    // <= 0.
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH <= " + searchModel.SearchParameter.STATISTICS_MONTH_End.TryParseToInt(0);
                }
                if (searchModel.SearchParameter.WAREHOUSE_IDS.TryParseToString() != "")
                {
                    // Each comma-separated id is parsed on its own, with 0 for a non-numeric item,
                    // so "3,x,5" becomes WAREHOUSE_ID IN (3,0,5).
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "WAREHOUSE_ID IN ("+ string.Join(",", searchModel.SearchParameter.WAREHOUSE_IDS.Split(',').Select(t => t.TryParseToInt(0))) + ")";
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    // Same id-list handling as WAREHOUSE_IDS, applied to SERVERPARTSHOP_ID.
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + string.Join(",", searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(',').Select(t => t.TryParseToInt(0))) + ")";
                }
                if (searchModel.SearchParameter.WAREHOUSEEXPENSE_STATES.TryParseToString() != "")
                {
                    // Same id-list handling, applied to the state column.
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "WAREHOUSEEXPENSE_STATE IN (" + string.Join(",", searchModel.SearchParameter.WAREHOUSEEXPENSE_STATES.Split(',').Select(t => t.TryParseToInt(0))) + ")";
                }
            }
            // Every row that matches the SQL filter is loaded; keyword filtering, sorting and
            // paging all happen on this DataTable afterwards.
            DataTable drWAREHOUSEEXPENSE=new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_WAREHOUSEEXPENSE" + strWhereSQL);

            if (searchModel.keyWord!=null&& !string.IsNullOrWhiteSpace(searchModel.keyWord.Key)) {
                // Key holds comma-separated column names that are ORed against the same value; for
                // example, Key "WAREHOUSE_NAME,SHOPNAME" with Value "ab" gives "WAREHOUSE_NAME
                // like '%ab%' or SHOPNAME like '%ab%'". Single quotes in the value are doubled so
                // the filter literal stays well-formed.
                foreach (var key in searchModel.keyWord.Key.Split(',')) {
                    strWhereKeyword += (strWhereKeyword == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value.TryParseToString().Replace("'", "''") + "%'";
                }
            }
            if (strWhereKeyword != "") {
                drWAREHOUSEEXPENSE.DefaultView.RowFilter = strWhereKeyword;
            }
            // SortStr is used as a DataView sort expression. ToTable then materialises both the
            // row filter and the sort into a new table.
            drWAREHOUSEEXPENSE.DefaultView.Sort = searchModel.SortStr;
            drWAREHOUSEEXPENSE = drWAREHOUSEEXPENSE.DefaultView.ToTable();
            // The count is taken before paging, so callers get the total number of matching rows
            // rather than the size of the page.
            TotalCount = drWAREHOUSEEXPENSE.Rows.Count;
            drWAREHOUSEEXPENSE =CommonHelper.GetDataTableWithPageSize(drWAREHOUSEEXPENSE, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow item in drWAREHOUSEEXPENSE.Rows)
            {
                WAREHOUSEEXPENSEModel warehouseexpenseModel = new WAREHOUSEEXPENSEModel();
                // Each row is mapped into a fresh model, so properties whose cells are empty keep
                // the model's defaults.
                BindDataRowToModel(item, warehouseexpenseModel);
                lstWAREHOUSEEXPENSEModel.Add(warehouseexpenseModel);
            }
            return lstWAREHOUSEEXPENSEModel;
        }

        /// <summary>
        /// 数据转换
        /// </summary>
        public static void BindDataRowToModel(DataRow drWAREHOUSEEXPENSE, WAREHOUSEEXPENSEModel warehouseexpenseModel)
        {
            // Numeric columns are assigned only when the cell text is not empty, so a DBNull
            // leaves the property at its default. Plain string columns are copied directly, and a
            // DBNull becomes "".
            if (drWAREHOUSEEXPENSE["WAREHOUSEEXPENSE_ID"].ToString() != "")
            {
                warehouseexpenseModel.WAREHOUSEEXPENSE_ID = drWAREHOUSEEXPENSE["WAREHOUSEEXPENSE_ID"].TryParseToInt(0);
            }
            if (drWAREHOUSEEXPENSE["WAREHOUSEEXPENSE_TYPE"].ToString() != "")
            {
                warehouseexpenseModel.WAREHOUSEEXPENSE_TYPE = drWAREHOUSEEXPENSE["WAREHOUSEEXPENSE_TYPE"].TryParseToInt(0);
            }
            // The month and the operate date use a whitespace check instead of an empty-string
            // check.
            if (!string.IsNullOrWhiteSpace(drWAREHOUSEEXPENSE["STATISTICS_MONTH"].ToString()))
            {
                warehouseexpenseModel.STATISTICS_MONTH = drWAREHOUSEEXPENSE["STATISTICS_MONTH"].TryParseToInt(0);
            }
            if (drWAREHOUSEEXPENSE["WAREHOUSE_ID"].ToString() != "")
            {
                warehouseexpenseModel.WAREHOUSE_ID = drWAREHOUSEEXPENSE["WAREHOUSE_ID"].TryParseToInt(0);
            }
            warehouseexpenseModel.WAREHOUSE_NAME = drWAREHOUSEEXPENSE["WAREHOUSE_NAME"].ToString();
            if (drWAREHOUSEEXPENSE["SERVERPARTSHOP_ID"].ToString() != "")
            {
                warehouseexpenseModel.SERVERPARTSHOP_ID = drWAREHOUSEEXPENSE["SERVERPARTSHOP_ID"].TryParseToInt(0);
            }
            warehouseexpenseModel.SHOPNAME = drWAREHOUSEEXPENSE["SHOPNAME"].ToString();
            if (drWAREHOUSEEXPENSE["EXPENSE_AMOUNT"].ToString() != "")
            {
                // The amount is parsed as a double, with 0 when the text does not parse.
                warehouseexpenseModel.EXPENSE_AMOUNT = drWAREHOUSEEXPENSE["EXPENSE_AMOUNT"].TryParseToDouble(0d);
            }
            if (drWAREHOUSEEXPENSE["WAREHOUSEEXPENSE_STATE"].ToString() != "")
            {
                warehouseexpenseModel.WAREHOUSEEXPENSE_STATE = drWAREHOUSEEXPENSE["WAREHOUSEEXPENSE_STATE"].TryParseToInt(0);
            }
            if (drWAREHOUSEEXPENSE["STAFF_ID"].ToString() != "")
            {
                warehouseexpenseModel.STAFF_ID = drWAREHOUSEEXPENSE["STAFF_ID"].TryParseToInt(0);
            }
            warehouseexpenseModel.STAFF_NAME = drWAREHOUSEEXPENSE["STAFF_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drWAREHOUSEEXPENSE["OPERATE_DATE"].ToString()))
            {
                // The date is kept as text in whatever form the provider's ToString produces. It
                // is not reformatted to the layout SynchroWAREHOUSEEXPENSE expects.
                warehouseexpenseModel.OPERATE_DATE = drWAREHOUSEEXPENSE["OPERATE_DATE"].ToString();
            }
            warehouseexpenseModel.WAREHOUSEEXPENSE_DESC = drWAREHOUSEEXPENSE["WAREHOUSEEXPENSE_DESC"].ToString();
  
        }

        /// <summary>
        /// 获取详细信息
        /// </summary>
        public static WAREHOUSEEXPENSEModel GetWAREHOUSEEXPENSEDetail(Transaction transaction, int WAREHOUSEEXPENSEId)
        {
            // When no row matches, an empty model is returned instead of null, so callers must
            // check WAREHOUSEEXPENSE_ID to tell whether the row exists.
            WAREHOUSEEXPENSEModel warehouseexpenseModel = new WAREHOUSEEXPENSEModel();
            string strWhere = "WHERE WAREHOUSEEXPENSE_ID = " + WAREHOUSEEXPENSEId;
            DataTable drWAREHOUSEEXPENSE = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_WAREHOUSEEXPENSE " + strWhere);
            if (drWAREHOUSEEXPENSE.Rows.Count > 0)
            {
                // Only the first row is bound.
                BindDataRowToModel(drWAREHOUSEEXPENSE.Rows[0], warehouseexpenseModel);
            }
            return warehouseexpenseModel;
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        public static bool SynchroWAREHOUSEEXPENSE(Transaction transaction, WAREHOUSEEXPENSEModel warehouseexpenseModel)
        {
            bool result = true;
            string strSQL;
            List<string> Conditions = new List<string>();
            Dictionary<string, string> ColumnsValues = new Dictionary<string, string>();
            string TableName = "SELLER_STORAGE.T_WAREHOUSEEXPENSE";
            string PKName = "WAREHOUSEEXPENSE_ID";
            string PKSequence = "SEQ_WAREHOUSEEXPENSE";

            SELLERPROINST db = new SELLERPROINST(transaction);

            // Conditions collects the model's search and report-only property names (month range,
            // id lists, states and the used and balance amounts) and passes them to
            // GetTableExcuteSQL.
            Conditions.Add("STATISTICS_MONTH_Start");      //开始日期
            Conditions.Add("STATISTICS_MONTH_End");        //截止日期
            Conditions.Add("WAREHOUSE_IDS");        //所属库房
            Conditions.Add("SERVERPARTSHOP_IDS");   //服务商
            Conditions.Add("WAREHOUSEEXPENSE_STATES"); //状态
            Conditions.Add("UsedEXPENSE_AMOUNT"); //已报销金额
            Conditions.Add("BalanceEXPENSE_AMOUNT"); //报销余额


            // ColumnsValues holds raw SQL expressions for columns that need explicit handling; a
            // missing month is written as the literal NULL.
            if (warehouseexpenseModel.STATISTICS_MONTH.HasValue)
            {
                ColumnsValues.Add("STATISTICS_MONTH", warehouseexpenseModel.STATISTICS_MONTH.ToString());
            }
            else
            {
                ColumnsValues.Add("STATISTICS_MONTH", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(warehouseexpenseModel.OPERATE_DATE))
            {
                // The date text is wrapped in Oracle TO_DATE with the format YYYY/MM/DD
                // HH24:MI:SS, so it must be given as year/month/day followed by 24-hour time.
                // Quotes are doubled to keep the literal intact.
                ColumnsValues.Add("OPERATE_DATE", "TO_DATE('" + warehouseexpenseModel.OPERATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                ColumnsValues.Add("OPERATE_DATE", "NULL");
            }
            // A set id selects the update path; no id selects the insert path.
            if (warehouseexpenseModel.WAREHOUSEEXPENSE_ID.HasValue)
            {
                string strWhere = " WHERE WAREHOUSEEXPENSE_ID = " + warehouseexpenseModel.WAREHOUSEEXPENSE_ID;

                #region 修改
                // Updates only when a row with that id already exists.
                if (db.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_WAREHOUSEEXPENSE" + strWhere).Rows.Count > 0)
                {
                    //修改
                    strSQL = OperationDataHelper<WAREHOUSEEXPENSEModel>.GetTableExcuteSQL(warehouseexpenseModel, QueryTypeEnum.Update, TableName, PKName, PKSequence, ColumnsValues, Conditions, strWhere);
                }
                else
                {
                    // Returns false without writing anything when the id is not found; it does not
                    // insert a row under the caller's id.
                    return false;
                }
                #endregion

            }
            else
            {
                #region 添加
                // The next value of the sequence is read from DUAL and written back into the
                // model, so the caller can read the new id after the method returns.
                DataTable drWAREHOUSEEXPENSE = db.ExecuteDataTable("SELECT " + PKSequence + ".NEXTVAL FROM DUAL");
                warehouseexpenseModel.WAREHOUSEEXPENSE_ID = drWAREHOUSEEXPENSE.Rows[0][0].TryParseToInt();
                strSQL = OperationDataHelper<WAREHOUSEEXPENSEModel>.GetTableExcuteSQL(warehouseexpenseModel, QueryTypeEnum.Insert, TableName, PKName, PKSequence, ColumnsValues, Conditions, "");  //添加
                #endregion
            }
            // The result stays true on both paths, so the return value only reports the missing-id
            // case on update.
            db.ExecuteNonQuery(strSQL);

            return result;
        }


        /// <summary>
        /// 删除
        /// </summary>
        public static bool DeleteWAREHOUSEEXPENSE(Transaction transaction, int? WAREHOUSEEXPENSEId)
        {
            // Returns false without running a query when the id is null.
            bool result = false;
            if (WAREHOUSEEXPENSEId.HasValue)
            {
                // This is a soft delete: the row stays in the table and its state is set to 0, so
                // list queries still return it unless they filter on state.
                string strWhere= " SET WAREHOUSEEXPENSE_STATE = 0"
                    + " WHERE WAREHOUSEEXPENSE_ID = " + WAREHOUSEEXPENSEId;

                string sqls = "UPDATE SELLER_STORAGE.T_WAREHOUSEEXPENSE" + strWhere;

                // Returns true only when the update touched at least one row.
                if (new SELLERPROINST(transaction).ExecuteNonQuery(sqls) > 0)
                {
                    result = true;
                }
            }
            return result;
        }


        #region 福利费使用报表

        /// <summary>
        /// 福利费使用报表
        /// </summary>
        public static List<NestingModel<WAREHOUSEEXPENSEModel>> GetWarehouseExpenseReport(Transaction transaction, string StartMonth, string EndMonth, string WAREHOUSE_IDS, string SERVERPARTSHOP_IDS, int? UserId)
        {
            // Starts as true. Any check that leaves the user with no allowed shops or warehouses
            // sets it to false, and then an empty list is returned.
            bool permissionResult = true;
            List<NestingModel<WAREHOUSEEXPENSEModel>> result = new List<NestingModel<WAREHOUSEEXPENSEModel>>();
            string strWhereSQL = "";
            // These start as the caller's requested ids and are replaced by the narrowed sets that
            // are later passed to the list query.
            string permittedShopIds = SERVERPARTSHOP_IDS;
            string permittedWarehouseIds = WAREHOUSE_IDS;
            List<string> permittedShopNames = null;
            if (UserId.HasValue)
            {
                var userMode = USERHelper.GetUSERDetail(transaction, UserId.Value, false);
                // For this pattern, USER_DESC holds comma-separated shop names. For example,
                // "A,B," becomes the clause SHOPNAME IN ('A','B','') and the name list [A, B].
                if (userMode.USER_PATTERN == (int)userpattern.无限制)
                {
                    if (!string.IsNullOrWhiteSpace(userMode.USER_DESC))
                    {
                        var inWhere = userMode.USER_DESC.Replace("'", "''").Replace(",","','");
                        strWhereSQL = strWhereSQL + " AND " +
                            "SHOPNAME" + " IN ('" + inWhere.Substring(0,inWhere.Length-1) + "') ";
                        // The names are kept separately because GetWAREHOUSEEXPENSEList has no
                        // shop-name filter; they are applied in memory after that call.
                        permittedShopNames = userMode.USER_DESC.Substring(0, userMode.USER_DESC.Length - 1).Split(',').ToList();
                    }
                }

                // For this pattern, the requested shop ids are intersected with the user's
                // ServerpartShopList; for example, a request of "1,2,9" against [2,9,12] gives IN
                // (2,9). Access is denied when the intersection is empty, when the user's list is
                // empty but shops were requested, or when neither side has any shops.
                if (userMode.USER_PATTERN == (int)userpattern.受服务商限制)
                {
                    if (!string.IsNullOrWhiteSpace(SERVERPARTSHOP_IDS) || userMode.ServerpartShopList.Any())
                    {
                        if (!string.IsNullOrWhiteSpace(SERVERPARTSHOP_IDS))
                        {
                            if (userMode.ServerpartShopList.Any())
                            {
                                var hs = SERVERPARTSHOP_IDS.Split(",").Select(t => t.TryParseToInt(0)).Intersect(userMode.ServerpartShopList);
                                if (hs.Any())
                                {
                                    strWhereSQL = strWhereSQL + " AND " +
                                        "SERVERPARTSHOP_ID" + " IN (" + string.Join(",", hs) + ")";
                                    permittedShopIds = string.Join(",", hs);
                                }
                                else
                                {
                                    permissionResult = false;
                                }
                            }
                            else
                            {
                                permissionResult = false;
                            }
                        }
                        else
                        {
                            // With no shops requested, the user's whole shop list is used.
                            strWhereSQL = strWhereSQL + " AND " +
                                "SERVERPARTSHOP_ID" + " IN (" + string.Join(",", userMode.ServerpartShopList) + ")";
                            permittedShopIds = string.Join(",", userMode.ServerpartShopList);
                        }
                       
                    }
                    else
                    {
                        permissionResult = false;
                    }
                }

                // Every passport row for the user is fetched, because the page size is
                // int.MaxValue. This warehouse check runs for every user pattern.
                var PASSPORTList = RTSELLERPASSPORTHelper.GetRTSELLERPASSPORTList(transaction, new SearchModel<RTSELLERPASSPORTModel>() {
                    SearchParameter = new RTSELLERPASSPORTModel() { USER_ID = UserId.Value },
                    PageIndex = 1,
                    PageSize = int.MaxValue
                });
                if (PASSPORTList.Any())
                {
                    if (!string.IsNullOrWhiteSpace(WAREHOUSE_IDS))
                    {
                        // Each passport's WAREHOUSE_ID may hold several comma-separated ids, so
                        // they are flattened first. They are intersected with the request as raw
                        // strings, not parsed numbers, so " 3" and "3" do not match.
                        var inWhereList = WAREHOUSE_IDS.Split(",").Intersect(PASSPORTList.Select(t => t.WAREHOUSE_ID).SelectMany(t => t.Split(","))).ToList();
                        if (inWhereList.Any())
                        {
                            strWhereSQL = strWhereSQL + " AND " +
                                "WAREHOUSE_ID" + " IN (" + string.Join(",", inWhereList) + ")";
                            permittedWarehouseIds = string.Join(",", inWhereList);
                        }
                        else
                        {
                            permissionResult = false;
                        }
                    }
                    else
                    {
                        // With no warehouses requested, every warehouse on the user's passports is
                        // allowed.
                        var inWhereList = PASSPORTList.Select(t => t.WAREHOUSE_ID).SelectMany(t => t.Split(","));
                        strWhereSQL = strWhereSQL + " AND " +
                            "WAREHOUSE_ID" + " IN (" + string.Join(",", inWhereList) + ")";
                        permittedWarehouseIds = string.Join(",", inWhereList);
                    }
                }
                else
                {
                    // A user with no passport rows gets an empty report.
                    permissionResult = false;
                }
            }
            else
            {
                permissionResult = false;
            }

            //可用权限
            if (permissionResult)
            {
                int TotalCount = 0;
                // The page size of 999999 fetches every matching expense row in one page. No
                // keyword or sort is set, so only the month range and the permitted ids filter the
                // rows.
                List<WAREHOUSEEXPENSEModel> warehouseexpenseMode = GetWAREHOUSEEXPENSEList(transaction, ref TotalCount, new SearchModel<WAREHOUSEEXPENSEModel>()
                {
                    SearchParameter = new WAREHOUSEEXPENSEModel()
                    {
                        STATISTICS_MONTH_Start = StartMonth,
                        STATISTICS_MONTH_End = EndMonth,
                        SERVERPARTSHOP_IDS = permittedShopIds,
                        WAREHOUSE_IDS = permittedWarehouseIds
                    },
                    PageIndex = 1,
                    PageSize = 999999
                });
                if (permittedShopNames != null)
                {
                    warehouseexpenseMode = warehouseexpenseMode.Where(t => permittedShopNames.Contains(t.SHOPNAME)).ToList();
                }


                if (!string.IsNullOrWhiteSpace(StartMonth))
                {
                    // A month M becomes M followed by eight zeros for the lower bound on
                    // ACCEPTANCE_DATE. The upper bound is M followed by 31000000, and a month that
                    // does not parse becomes 0.
                    strWhereSQL += " AND ACCEPTANCE_DATE >=" + StartMonth.TryParseToInt(0) + "00000000";
                }
                if (!string.IsNullOrWhiteSpace(EndMonth))
                {
                    strWhereSQL += " AND ACCEPTANCE_DATE <=" + EndMonth.TryParseToInt(0) + "31000000";
                }


                // Every clause in strWhereSQL starts with AND, so it can follow 1=1 directly.
                // Acceptance prices are summed per month (the first six characters of
                // ACCEPTANCE_DATE), shop and warehouse.
                var Data = new SELLERPROINST(transaction).ExecuteDataTable(@"
                    SELECT 
                        SUBSTR(ACCEPTANCE_DATE,1,6) AS ACCEPTANCE_DATE,SERVERPARTSHOP_ID,WAREHOUSE_ID,WAREHOUSE_NAME,SHOPNAME,SUM(STORAGE_PRICE) AS STORAGE_PRICE 
                    FROM 
                        SELLER_STORAGE.V_ACCEPTANCELIST_AH
                    WHERE
                        1=1 " + strWhereSQL + @"
                    GROUP BY 
                        SUBSTR(ACCEPTANCE_DATE,1,6),WAREHOUSE_ID,WAREHOUSE_NAME,SHOPNAME,SERVERPARTSHOP_ID");

                foreach (var item in warehouseexpenseMode)
                {
                    // Each expense row is matched to the aggregated row for the same shop,
                    // warehouse and month. When there is no match, UsedEXPENSE_AMOUNT becomes
                    // null.
                    DataRow[] drList= Data.Select(string.Format(" SERVERPARTSHOP_ID = {0} AND WAREHOUSE_ID={1} AND ACCEPTANCE_DATE = {2}", item.SERVERPARTSHOP_ID, item.WAREHOUSE_ID, item.STATISTICS_MONTH));
                        item.UsedEXPENSE_AMOUNT = drList.FirstOrDefault()?.Field<decimal>("STORAGE_PRICE");
                }


                // Warehouse ids come from both the expense rows and the acceptance totals, and
                // Union removes duplicates, so a warehouse with acceptance data but no expense row
                // still gets a parent node.
                foreach (var warehouseId in warehouseexpenseMode.Select(t => t.WAREHOUSE_ID.TryParseToInt(0)).Union(Data.AsEnumerable().Select(t => t["WAREHOUSE_ID"].TryParseToInt(0))).ToList())
                {
                    string WAREHOUSE_NAME = string.Empty;
                    var FirModels = new List<NestingModel<WAREHOUSEEXPENSEModel>>();
                    List<WAREHOUSEEXPENSEModel> warehouseexpenseMode1 = warehouseexpenseMode.Where(t => t.WAREHOUSE_ID == warehouseId).ToList();
                    // When a warehouse has expense rows, only those become its children, so
                    // acceptance months without a matching expense row are not listed under it.
                    if (warehouseexpenseMode1.Count() > 0)
                    {
                        WAREHOUSE_NAME = warehouseexpenseMode1.First().WAREHOUSE_NAME;

                        foreach (var item in warehouseexpenseMode1)
                        {
                            FirModels.Add(new NestingModel<WAREHOUSEEXPENSEModel> { node = item });
                        }
                    }
                    else
                    {
                        // Otherwise the children are built straight from the acceptance totals.
                        // They carry the month, shop and summed price as the used amount, with no
                        // expense amount or id.
                        DataRow[] drList= Data.Select(string.Format("WAREHOUSE_ID={0}", warehouseId));
                        if (drList.Any())
                        {
                            WAREHOUSE_NAME = drList.First()["WAREHOUSE_NAME"].ToString();
                            foreach (var item in drList)
                            {
                                FirModels.Add(new NestingModel<WAREHOUSEEXPENSEModel> { node = new WAREHOUSEEXPENSEModel
                                {
                                    STATISTICS_MONTH = item["ACCEPTANCE_DATE"].TryParseToInt(0),
                                    STATISTICS_MONTH_Start = StartMonth,
                                    STATISTICS_MONTH_End = EndMonth,
                                    WAREHOUSE_ID = warehouseId,
                                    WAREHOUSE_IDS = WAREHOUSE_IDS,
                                    WAREHOUSE_NAME = item["WAREHOUSE_NAME"].ToString(),
                                    SERVERPARTSHOP_ID = item["SERVERPARTSHOP_ID"].TryParseToInt(0),
                                    SERVERPARTSHOP_IDS = SERVERPARTSHOP_IDS,
                                    SHOPNAME = item["SHOPNAME"].ToString(),
                                    UsedEXPENSE_AMOUNT= item["STORAGE_PRICE"].TryParseToDecimal()
                                } });
                            }
                        }
                    }

                    // The parent's used amount is the sum of its children's used amounts, with
                    // nulls skipped. Children are ordered by shop name and then newest month
                    // first.
                    result.Add(new NestingModel<WAREHOUSEEXPENSEModel>()
                    {
                        node = new WAREHOUSEEXPENSEModel() {
                            WAREHOUSE_ID = warehouseId,
                            WAREHOUSE_NAME = WAREHOUSE_NAME,
                            STATISTICS_MONTH_Start = StartMonth,
                            STATISTICS_MONTH_End = EndMonth,
                            WAREHOUSE_IDS = WAREHOUSE_IDS,
                            SERVERPARTSHOP_IDS = SERVERPARTSHOP_IDS,
                            UsedEXPENSE_AMOUNT = FirModels?.Sum(t=>t.node.UsedEXPENSE_AMOUNT),
                        },
                        children = FirModels.OrderBy(t => t.node.SHOPNAME).ThenByDescending(t => t.node.STATISTICS_MONTH).ToList()
                    });
                }
            }

            // Returns an empty list when permission was denied.
            return result;
        }
        #endregion
    }
}
