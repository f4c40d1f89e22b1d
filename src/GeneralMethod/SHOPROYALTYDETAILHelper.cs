/*
 * Reads, saves and soft-deletes rows of CONTRACT_STORAGE.T_SHOPROYALTYDETAIL, each query running
 * through a BUSINESSPROJECT object built on the caller's transaction. The list query builds a SQL
 * WHERE clause from the search parameters and runs it. It then filters, sorts, counts and pages
 * the result in memory, and maps each row to a model with BindDataRowToModel. The detail lookup
 * uses the same mapper. The save method updates a row when the model has an id, and inserts a row
 * with a fresh sequence value when it does not. Delete only sets the state column to 0.
 */
using HZQR.Common.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using HZQR.Common;
using System.Data;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 商铺提成明细信息表
    /// </summary>
    public class SHOPROYALTYDETAILHelper
    {
        /// <summary>
        /// 获取商铺提成明细信息表列表(列表显示用)
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="searchModel">查询对象</param>
        /// <returns>List</returns>
        public static List<SHOPROYALTYDETAILModel> GetSHOPROYALTYDETAILList(SuperMap.RealEstate.ServiceModel.Transaction transaction, SearchModel<SHOPROYALTYDETAILSearchModel> searchModel)
        {
            // The total count is written here and then dropped, so callers that only need the
            // current page can use this overload.
            int TotalCount = 0;
            return GetSHOPROYALTYDETAILList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取商铺提成明细信息表列表(列表显示用)
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="TotalCount">总数量</param>
        /// <param name="searchModel">查询对象</param>
        /// <returns>List</returns>
        public static List<SHOPROYALTYDETAILModel> GetSHOPROYALTYDETAILList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<SHOPROYALTYDETAILSearchModel> searchModel)
        {
            #region 处理查询参数
            //modelList
            List<SHOPROYALTYDETAILModel> modelList = new List<SHOPROYALTYDETAILModel>();

            //查询条件
            string strWhere = "";
            // Kept apart from strWhere because the keyword filter is applied to the loaded
            // DataTable, not sent to the database.
            string strFilter = "";

            if (searchModel.SearchParameter != null)
            {
                // SHOPROYALTY_IDS is named here and handled on its own in the next step, where it
                // becomes an IN condition.
                strWhere = OperationDataHelper<SHOPROYALTYDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SHOPROYALTY_IDS");

                if (searchModel.SearchParameter.SHOPROYALTY_IDS.TryParseToString() != "")
                {
                    // Only entries that parse as integers reach the IN list, so "3,x, 5" yields
                    // the ids 3 and 5.
                    strWhere += (strWhere == "" ? "" : " AND ") + HZQR.Common.Common.Common.GetInString("SHOPROYALTY_ID", GetIntIdList(searchModel.SearchParameter.SHOPROYALTY_IDS));
                }

                if (strWhere != "")
                {
                    // The WHERE keyword is added only when some condition exists, so an empty
                    // search loads the whole table.
                    strWhere = " WHERE " + strWhere;
                }
            }

            //数据库查询出的所有数据
            DataTable dt = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTYDETAIL" + strWhere, null);

            if (searchModel.keyWord != null)
            {
                if (!string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
                {
                    foreach (string key in searchModel.keyWord.Key.Split(','))
                    {
                        // Each comma-separated key is a column name, and the clauses are joined
                        // with OR. Single quotes in the value are doubled, so Key "A,B" and Value
                        // "x'y" give "A like '%x''y%' or B like '%x''y%'".
                        strFilter += (strFilter == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value.TryParseToString().Replace("'", "''") + "%'";
                    }
                }
            }

            if (strFilter != "")
            {
                dt.DefaultView.RowFilter = strFilter;
            }

            // SortStr is applied even when it is empty, and ToTable on the next line turns the
            // filtered, sorted view into a new table.
            dt.DefaultView.Sort = searchModel.SortStr;

            // Filtering and sorting must be done before TotalCount is taken, so the count reflects
            // all matching rows rather than only the current page.
            dt = dt.DefaultView.ToTable();

            //总数量
            TotalCount = dt.Rows.Count;

            //分页
            dt = dt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);
            #endregion

            // The loop maps only the rows of the requested page.
            foreach (DataRow dr in dt.Rows)
            {
                SHOPROYALTYDETAILModel model = new SHOPROYALTYDETAILModel();
                SHOPROYALTYDETAILHelper.BindDataRowToModel(dr, model);

                modelList.Add(model);
            }
            return modelList;
        }

        /// <summary>
        /// 将逗号分隔的Id字符串转换为整数Id列表
        /// </summary>
        /// <param name="ids">逗号分隔的Id</param>
        /// <returns>List</returns>
        private static List<string> GetIntIdList(string ids)
        {
            // The result holds strings, because it is passed straight into the IN-string builder.
            // Each value is re-rendered from the parsed int, not copied from the input.
            List<string> idList = new List<string>();
            foreach (string id in ids.Split(','))
            {
                int value;
                // Parsing with int.TryParse accepts surrounding spaces, and it skips empty pieces
                // such as those from "1,,2" instead of failing.
                if (int.TryParse(id, out value))
                {
                    idList.Add(value.ToString());
                }
            }
            return idList;
        }

        /// <summary>
        /// 绑定DataRow到Model
        /// </summary>
        /// <param name="drSHOPROYALTYDETAIL">数据行</param>
        /// <param name="shoproyaltydetailModel">商铺提成明细信息表模型</param>
        public static void BindDataRowToModel(DataRow drSHOPROYALTYDETAIL, SHOPROYALTYDETAILModel shoproyaltydetailModel)
        {
            // A DBNull column turns into "" through ToString, so this check leaves the nullable
            // model field unset for NULL values instead of parsing them.
            if (drSHOPROYALTYDETAIL["SHOPROYALTYDETAIL_ID"].ToString() != "")
            {
                shoproyaltydetailModel.SHOPROYALTYDETAIL_ID = drSHOPROYALTYDETAIL["SHOPROYALTYDETAIL_ID"].TryParseToInt();
            }
            if (drSHOPROYALTYDETAIL["SHOPROYALTY_ID"].ToString() != "")
            {
                shoproyaltydetailModel.SHOPROYALTY_ID = drSHOPROYALTYDETAIL["SHOPROYALTY_ID"].TryParseToInt();
            }
            if (drSHOPROYALTYDETAIL["REGISTERCOMPACT_ID"].ToString() != "")
            {
                shoproyaltydetailModel.REGISTERCOMPACT_ID = drSHOPROYALTYDETAIL["REGISTERCOMPACT_ID"].TryParseToInt();
            }
            if (drSHOPROYALTYDETAIL["BUSINESSPROJECT_ID"].ToString() != "")
            {
                shoproyaltydetailModel.BUSINESSPROJECT_ID = drSHOPROYALTYDETAIL["BUSINESSPROJECT_ID"].TryParseToInt();
            }
            // The two shop fields are copied as text without an empty check, so a NULL in the
            // database becomes an empty string rather than null.
            shoproyaltydetailModel.SERVERPARTSHOP_ID = drSHOPROYALTYDETAIL["SERVERPARTSHOP_ID"].ToString();
            shoproyaltydetailModel.SERVERPARTSHOP_NAME = drSHOPROYALTYDETAIL["SERVERPARTSHOP_NAME"].ToString();
            if (drSHOPROYALTYDETAIL["MINTURNOVER"].ToString() != "")
            {
                shoproyaltydetailModel.MINTURNOVER = drSHOPROYALTYDETAIL["MINTURNOVER"].TryParseToDouble();
            }
            if (drSHOPROYALTYDETAIL["GUARANTEERATIO"].ToString() != "")
            {
                shoproyaltydetailModel.GUARANTEERATIO = drSHOPROYALTYDETAIL["GUARANTEERATIO"].TryParseToDouble();
            }
            if (drSHOPROYALTYDETAIL["DAILY_AMOUNT"].ToString() != "")
            {
                shoproyaltydetailModel.DAILY_AMOUNT = drSHOPROYALTYDETAIL["DAILY_AMOUNT"].TryParseToDouble();
            }
            if (drSHOPROYALTYDETAIL["SHOPROYALTYDETAIL_STATE"].ToString() != "")
            {
                shoproyaltydetailModel.SHOPROYALTYDETAIL_STATE = drSHOPROYALTYDETAIL["SHOPROYALTYDETAIL_STATE"].TryParseToShort();
            }
            if (drSHOPROYALTYDETAIL["OPERATE_DATE"].ToString() != "")
            {
                shoproyaltydetailModel.OPERATE_DATE = drSHOPROYALTYDETAIL["OPERATE_DATE"].TryParseToDateTime();
            }
        }

        /// <summary>
        /// 获取商铺提成明细信息表对象
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="SHOPROYALTYDETAILId">商铺提成明细信息表Id</param>
        /// <returns>商铺提成明细信息表模型</returns>
        public static SHOPROYALTYDETAILModel GetSHOPROYALTYDETAILDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int SHOPROYALTYDETAILId)
        {
            // A model is created before the query runs, so a missing id returns an empty model
            // with all fields unset, never null.
            SHOPROYALTYDETAILModel shoproyaltydetailModel = new SHOPROYALTYDETAILModel();

            string strWhere = "WHERE SHOPROYALTYDETAIL_ID = " + SHOPROYALTYDETAILId.ToString();

            DataTable dt = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTYDETAIL " + strWhere, null);
            // Only the first row is bound. The id is compared for equality, so at most one row is
            // expected.
            if (dt.Rows.Count > 0)
            {
                SHOPROYALTYDETAILHelper.BindDataRowToModel(dt.Rows[0], shoproyaltydetailModel);
            }

            return shoproyaltydetailModel;
        }

        /// <summary>
        /// 同步商铺提成明细信息表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="shoproyaltydetailModel">商铺提成明细信息表模型</param>
        /// <returns>true/false</returns>
        public static bool SynchroSHOPROYALTYDETAIL(SuperMap.RealEstate.ServiceModel.Transaction transaction, SHOPROYALTYDETAILModel shoproyaltydetailModel)
        {
            // Nothing sets this to false, so every path that reaches the final return reports
            // true. The only false result is the early return when an update targets a row that
            // does not exist.
            bool result = true;

            string strDBSQL;

            //存储该表的可以操作的字段
            List<string> listField = new List<string>();
            //存储该表更新操作下替换的字段
            Dictionary<string, string> listFieldAndValue = new Dictionary<string, string>();

            //表名
            string tableName = "CONTRACT_STORAGE.T_SHOPROYALTYDETAIL";
            //主键
            string tablePKColumn = "SHOPROYALTYDETAIL_ID";
            //序列
            string tablePkSequence = "SEQ_SHOPROYALTYDETAIL";

            // Both the lookup and the write go through this single object, so they run inside the
            // caller's transaction.
            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT bus = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);


            //修改
            if (shoproyaltydetailModel.SHOPROYALTYDETAIL_ID != null)
            {
                // The same condition is used first for the existence check and then passed to the
                // SQL builder as the UPDATE filter.
                string strWhere = " WHERE SHOPROYALTYDETAIL_ID = " + shoproyaltydetailModel.SHOPROYALTYDETAIL_ID.ToString();

                //判断当前信息，选择性操作
                if (bus.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTYDETAIL" + strWhere, null).Rows.Count > 0)
                {
                    // Mode 1 asks the shared builder for an update statement. listField and
                    // listFieldAndValue are passed in empty.
                    strDBSQL = OperationDataHelper<SHOPROYALTYDETAILModel>.GetTableExcuteSQL(shoproyaltydetailModel, 1, tableName, tablePKColumn, tablePkSequence, listFieldAndValue, listField, strWhere);
                }
                else
                {
                    // An update is never turned into an insert. A stale id makes the method return
                    // false without writing anything.
                    return false;
                }
            }
            //新增
            else
            {
                //获取主键
                DataTable dtPK = bus.ExecuteDataTable("SELECT " + tablePkSequence + ".NEXTVAL FROM DUAL", null);

                // The new key is stored on the model before the insert is built. The insert then
                // uses it, and the caller can read the assigned id after the call.
                shoproyaltydetailModel.SHOPROYALTYDETAIL_ID = dtPK.Rows[0][0].TryParseToInt();

                // Mode 0 asks for an insert statement. No WHERE clause is passed here.
                strDBSQL = OperationDataHelper<SHOPROYALTYDETAILModel>.GetTableExcuteSQL(shoproyaltydetailModel, 0, tableName, tablePKColumn, tablePkSequence, listFieldAndValue, listField);
            }

            // The statement runs without parameters, and its affected-row count is not checked.
            bus.ExecuteNonQuery(strDBSQL);

            return result;
        }

        /// <summary>
        /// 删除商铺提成明细信息表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="SHOPROYALTYDETAILId">SHOPROYALTYDETAIL_ID</param>
        /// <returns>true/false</returns>
        public static bool DeleteSHOPROYALTYDETAIL(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? SHOPROYALTYDETAILId)
        {
            // A null id returns false without touching the database.
            bool result = false;

            if (SHOPROYALTYDETAILId != null)
            {
                // The row is kept and only marked with state 0. The method returns true only when
                // at least one row was updated, so an unknown id gives false.
                if (new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteNonQuery("UPDATE CONTRACT_STORAGE.T_SHOPROYALTYDETAIL SET SHOPROYALTYDETAIL_STATE = 0 WHERE SHOPROYALTYDETAIL_ID = " + SHOPROYALTYDETAILId, null) > 0)
                {
                    result = true;
                }
            }

            return result;
        }
    }
}
