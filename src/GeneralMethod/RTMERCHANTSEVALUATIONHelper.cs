/*
 * Reads, writes and deletes rows of COOP_MERCHANT.T_RTMERCHANTSEVALUATION through an OWNERUNIT
 * built on the caller's Transaction, and maps each row onto RTMERCHANTSEVALUATIONModel. The list
 * query builds a SQL WHERE clause from the search parameter, then filters by keyword, sorts and
 * pages the returned DataTable in memory. The single save updates a row whose id already exists,
 * or takes a new id from the sequence and inserts. The batch save checks a list of entries, drops
 * users already stored for the same province and value under type 3000, and passes each remaining
 * entry to the single save inside the same transaction.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Interface;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.Coop.Merchant.References;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class RTMERCHANTSEVALUATIONHelper
    {
        public static List<RTMERCHANTSEVALUATIONModel> GetRTMERCHANTSEVALUATIONList(Transaction transaction, ref int TotalCount, SearchModel<RTMERCHANTSEVALUATIONModel> searchModel)
        {
            List<RTMERCHANTSEVALUATIONModel> rtmerchantsevaluationModelList = new List<RTMERCHANTSEVALUATIONModel>();
            string strSql = "", whereSql = "";
            if (searchModel.SearchParameter != null)
            {
                // SERVERPART_IDS is excluded from the generated clause because it holds a
                // comma-separated list, and the next block turns that list into an IN condition.
                strSql = OperationDataHelper<RTMERCHANTSEVALUATIONModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPART_IDS" });
                if (strSql != "")
                {
                    strSql = " WHERE " + strSql;
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Entries are trimmed and only those that int.TryParse accepts are kept, so "
                    // 12, x,7" becomes "12,7".
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()
                        .Split(',').Select(id => id.Trim()).Where(id => { int parsedId; return int.TryParse(id, out parsedId); }));
                    // When no entry survives, IN (NULL) is emitted so the clause stays valid SQL
                    // and matches no rows. Without this, the clause would be "IN ()".
                    strSql += (strSql == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + (serverpartIds == "" ? "NULL" : serverpartIds) + ")";
                }
            }

            OWNERUNIT owneUnit = new OWNERUNIT(transaction);
            // Every row matching the SQL filter is loaded. The keyword filter, the sort and the
            // paging below all run on this in-memory table.
            DataTable dt = owneUnit.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_RTMERCHANTSEVALUATION" + strSql);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated name in Key is a column. Names that are not columns of the
                // result are skipped, and the kept columns are joined with "or", so a row matches
                // if any of them contains the value.
                string[] keys = searchModel.keyWord.Key.Split(',');//?key=NAME,DESCRIPTOR&value=Admin 搜索姓名或描述包含Admin的数据
                // Doubling single quotes keeps the value inside the quoted literal of the
                // RowFilter expression.
                string keyValue = searchModel.keyWord.Value.TryParseToString().Replace("'", "''");
                foreach (var item in keys)
                {
                    string columnName = item.Trim();
                    if (!dt.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    // The name is taken from the real column and wrapped in brackets, with
                    // backslash and closing bracket escaped as DataColumn expressions require.
                    columnName = "[" + dt.Columns[columnName].ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
                    whereSql += (whereSql == "" ? "" : " or ") + columnName + " like '%" + keyValue + "%'";
                }
            }
            if (whereSql != "")
                dt.DefaultView.RowFilter = whereSql;  //设置过滤条件
            // SortStr goes straight into the DataView sort. The comment's example shows the
            // expected "column DESC, column DESC" form.
            dt.DefaultView.Sort = searchModel.SortStr;  //设置排序列 (*Sorting: Name DESC, ID DESC*)
            // ToTable materialises the filtered, sorted view, so the count and the paging below
            // see only matching rows in their sorted order.
            dt = dt.DefaultView.ToTable();
            // TotalCount is the number of matches before paging, so callers can compute how many
            // pages exist.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                // A new model is made for each row, so the models in the list share no state.
                RTMERCHANTSEVALUATIONModel model = new RTMERCHANTSEVALUATIONModel();
                BindDataRowToModel(dr, model);
                rtmerchantsevaluationModelList.Add(model);
            }
            return rtmerchantsevaluationModelList;
        }

        /// <summary>
        /// Numeric and date columns are assigned only when their text is non-empty, so a DBNull
        /// leaves the model property at its default. String columns are always assigned, and a
        /// DBNull becomes an empty string. Every listed column must exist in the row, because the
        /// DataRow indexer throws for an unknown column name.
        /// </summary>
        public static void BindDataRowToModel(DataRow drRTMERCHANTSEVALUATION, RTMERCHANTSEVALUATIONModel rtmerchantsevaluationModel)
        {
            if (drRTMERCHANTSEVALUATION["RTMERCHANTSEVALUATION_ID"].ToString() != "")
            {
                rtmerchantsevaluationModel.RTMERCHANTSEVALUATION_ID = drRTMERCHANTSEVALUATION["RTMERCHANTSEVALUATION_ID"].TryParseToInt();
            }
            if (drRTMERCHANTSEVALUATION["RTMERCHANTSEVALUATION_TYPE"].ToString() != "")
            {
                rtmerchantsevaluationModel.RTMERCHANTSEVALUATION_TYPE = drRTMERCHANTSEVALUATION["RTMERCHANTSEVALUATION_TYPE"].TryParseToInt();
            }
            if (drRTMERCHANTSEVALUATION["SERVERPART_ID"].ToString() != "")
            {
                rtmerchantsevaluationModel.SERVERPART_ID = drRTMERCHANTSEVALUATION["SERVERPART_ID"].TryParseToInt();
            }
            rtmerchantsevaluationModel.SERVERPART_NAME = drRTMERCHANTSEVALUATION["SERVERPART_NAME"].ToString();
            if (drRTMERCHANTSEVALUATION["SERVERPARTSHOP_ID"].ToString() != "")
            {
                rtmerchantsevaluationModel.SERVERPARTSHOP_ID = drRTMERCHANTSEVALUATION["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            rtmerchantsevaluationModel.SHOPNAME = drRTMERCHANTSEVALUATION["SHOPNAME"].ToString();
            if (drRTMERCHANTSEVALUATION["USER_ID"].ToString() != "")
            {
                rtmerchantsevaluationModel.USER_ID = drRTMERCHANTSEVALUATION["USER_ID"].TryParseToInt();
            }
            rtmerchantsevaluationModel.USER_NAME = drRTMERCHANTSEVALUATION["USER_NAME"].ToString();
            rtmerchantsevaluationModel.USER_PASSPORT = drRTMERCHANTSEVALUATION["USER_PASSPORT"].ToString();
            if (drRTMERCHANTSEVALUATION["PROVINCE_CODE"].ToString() != "")
            {
                rtmerchantsevaluationModel.PROVINCE_CODE = drRTMERCHANTSEVALUATION["PROVINCE_CODE"].TryParseToInt();
            }
            if (drRTMERCHANTSEVALUATION["COOPMERCHANTS_ID"].ToString() != "")
            {
                rtmerchantsevaluationModel.COOPMERCHANTS_ID = drRTMERCHANTSEVALUATION["COOPMERCHANTS_ID"].TryParseToInt();
            }
            rtmerchantsevaluationModel.COOPMERCHANTS_NAME = drRTMERCHANTSEVALUATION["COOPMERCHANTS_NAME"].ToString();
            if (drRTMERCHANTSEVALUATION["RTMERCHANTSEVALUATION_VALUE"].ToString() != "")
            {
                rtmerchantsevaluationModel.RTMERCHANTSEVALUATION_VALUE = drRTMERCHANTSEVALUATION["RTMERCHANTSEVALUATION_VALUE"].TryParseToInt();
            }
            if (drRTMERCHANTSEVALUATION["STAFF_ID"].ToString() != "")
            {
                rtmerchantsevaluationModel.STAFF_ID = drRTMERCHANTSEVALUATION["STAFF_ID"].TryParseToInt();
            }
            rtmerchantsevaluationModel.STAFF_NAME = drRTMERCHANTSEVALUATION["STAFF_NAME"].ToString();
            if (drRTMERCHANTSEVALUATION["OPERATE_DATE"].ToString() != "")
            {
                rtmerchantsevaluationModel.OPERATE_DATE = drRTMERCHANTSEVALUATION["OPERATE_DATE"].TryParseToDateTime();
            }
            rtmerchantsevaluationModel.RTMERCHANTSEVALUATION_DESC = drRTMERCHANTSEVALUATION["RTMERCHANTSEVALUATION_DESC"].ToString();
        }

        public static RTMERCHANTSEVALUATIONModel GetRTMERCHANTSEVALUATIONDetail(Transaction transaction, int RTMERCHANTSEVALUATIONId)
        {
            // When no row matches the id, this model is returned with all properties at their
            // defaults rather than null.
            RTMERCHANTSEVALUATIONModel rtmerchantsevaluationModel = new RTMERCHANTSEVALUATIONModel();
            // The id is an int, so concatenating it gives only digits and an optional minus sign.
            string strWhere = "WHERE RTMERCHANTSEVALUATION_ID = " + RTMERCHANTSEVALUATIONId;
            OWNERUNIT owneUnit = new OWNERUNIT(transaction);
            DataTable dt = owneUnit.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_RTMERCHANTSEVALUATION " + strWhere);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], rtmerchantsevaluationModel);
            }
            return rtmerchantsevaluationModel;
        }
        public static bool SynchroRTMERCHANTSEVALUATION(Transaction transaction, RTMERCHANTSEVALUATIONModel rtmerchantsevaluationModel)
        {
            bool result = true;
            string strSql;
            // SERVERPART_IDS is listed so the generated insert or update statement leaves out this
            // search-only field.
            List<string> notConditionList = new List<string>();
            Dictionary<string, string> policyData = new Dictionary<string, string>();
            string tableName = "COOP_MERCHANT.T_RTMERCHANTSEVALUATION";
            string primeKey = "RTMERCHANTSEVALUATION_ID";
            string seqName = "SEQ_RTMERCHANTSEVALUATION";
            OWNERUNIT owneUnit = new OWNERUNIT(transaction);
            notConditionList.Add("SERVERPART_IDS");
            // A model that carries an id is treated as an update, and the row must already exist.
            // A model without an id gets a new one below.
            if (rtmerchantsevaluationModel.RTMERCHANTSEVALUATION_ID.HasValue)
            {
                string strWhere = " WHERE RTMERCHANTSEVALUATION_ID = " + rtmerchantsevaluationModel.RTMERCHANTSEVALUATION_ID;
                if (owneUnit.ExecuteDataTable("SELECT * FROM COOP_MERCHANT.T_RTMERCHANTSEVALUATION" + strWhere).Rows.Count > 0)
                {
                    // The update path passes 1 and the same WHERE clause used for the existence
                    // check, so only the row with this id is targeted.
                    strSql = OperationDataHelper<RTMERCHANTSEVALUATIONModel>.GetTableExcuteSQL(rtmerchantsevaluationModel, 1, tableName, primeKey, seqName, policyData, notConditionList, strWhere);
                }
                else
                {
                    // An id with no matching row returns false before any write, so the caller
                    // cannot create a row with an id it chose itself.
                    return false;
                }
            }
            else
            {
                // The id comes from the Oracle sequence through DUAL before the statement is
                // built, and it is stored on the model, so the caller can read the new id
                // afterwards.
                DataTable dt = owneUnit.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                rtmerchantsevaluationModel.RTMERCHANTSEVALUATION_ID = dt.Rows[0][0].TryParseToInt();
                strSql = OperationDataHelper<RTMERCHANTSEVALUATIONModel>.GetTableExcuteSQL(rtmerchantsevaluationModel, 0, tableName, primeKey, seqName, policyData, notConditionList, "");
            }
            // Reaching this point means a statement was run, so the method returns true. Errors
            // from the database surface as exceptions and not as false.
            owneUnit.ExecuteNonQuery(strSql);
            return result;
        }
        /// <summary>
        /// 删除RTMERCHANTSEVALUATION
        /// </summary>
        /// <param name="RTMERCHANTSEVALUATIONId"></param>
        /// <returns></returns>
        public static bool DeleteRTMERCHANTSEVALUATION(Transaction transaction, int? RTMERCHANTSEVALUATIONId, int provinceCode, int userId)
        {
            // Rows are deleted only when the id, province and user all match. The result is true
            // only when at least one row was removed. A null id returns false without running any
            // query.
            bool result = false;
            if (RTMERCHANTSEVALUATIONId.HasValue)
            {
                string strSql = "DELETE FROM COOP_MERCHANT.T_RTMERCHANTSEVALUATION  WHERE RTMERCHANTSEVALUATION_ID = " + RTMERCHANTSEVALUATIONId + " AND PROVINCE_CODE=" + provinceCode + " AND USER_ID=" + userId;
                OWNERUNIT owneUnit = new OWNERUNIT(transaction);
                if (owneUnit.ExecuteNonQuery(strSql) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// 批量同步RTMERCHANTSEVALUATION
        /// </summary>
        public static JsonResult<string> BatchSynchroRTMERCHANTSEVALUATION(Transaction transaction, RTMERCHANTSEVALUATIONListModel model)
        {
            // The result starts as a failure. Each early return below keeps Success false and
            // gives the reason in Message.
            JsonResult<string> result = new JsonResult<string>() { Success = false };
            if (model == null || model.DetailList == null || model.DetailList.Count == 0)
            {
                result.Message = "参数不能为空";
                return result;
            }
            //检查必填参数
            List<RTMERCHANTSEVALUATION> list = model.DetailList;
            // Every entry must have a user id, user name, user passport, province code and value.
            // One incomplete entry rejects the whole batch.
            if (list.Count(p => !p.USER_ID.HasValue || string.IsNullOrEmpty(p.USER_NAME) || string.IsNullOrEmpty(p.USER_PASSPORT) || !p.PROVINCE_CODE.HasValue || !p.RTMERCHANTSEVALUATION_VALUE.HasValue) > 0)
            {
                result.Message = "必填参数不能为空";
                return result;
            }
            //检查参数合法性
            if (list.Select(p => p.PROVINCE_CODE).Distinct().Count() > 1)
            {
                result.Message = "省份必须保持一致";
                return result;
            }
            if (list.Select(p => p.RTMERCHANTSEVALUATION_VALUE).Distinct().Count() > 1)
            {
                result.Message = "关联值必须保持一致";
                return result;
            }
            //根据省份+关联值获取已经存在的用户，已存在的用户不再添加
            int totalCount = 0;
            // The list is known to be non-empty and uniform, so the first entry gives the province
            // and the value for the whole batch.
            RTMERCHANTSEVALUATION firstItem = list.FirstOrDefault();
            int provinceCode = firstItem.PROVINCE_CODE.Value;
            int relationValue = firstItem.RTMERCHANTSEVALUATION_VALUE.Value;
            // The existing type 3000 rows for this province and value are fetched. A page size of
            // 999999 with page 1 returns them all in one page.
            List<RTMERCHANTSEVALUATIONModel> list2 = GetRTMERCHANTSEVALUATIONList(transaction, ref totalCount,
             new SearchModel<RTMERCHANTSEVALUATIONModel>()
             {
                 SearchParameter = new RTMERCHANTSEVALUATIONModel()
                 {
                     PROVINCE_CODE = provinceCode,
                     RTMERCHANTSEVALUATION_VALUE = relationValue,
                     RTMERCHANTSEVALUATION_TYPE = 3000
                 },
                 PageIndex = 1,
                 PageSize = 999999
             });
            if (list2 != null && list2.Count > 0)
            {
                // Incoming entries whose USER_ID is already stored are dropped. For example,
                // stored users {5, 8} and incoming users {5, 9} leave only user 9 to save.
                // Duplicate user ids within the incoming list itself are not removed here.
                List<int?> userIdList = list2.Select(p => p.USER_ID).ToList();
                list = list.Where(p => !userIdList.Contains(p.USER_ID)).ToList();
            }
            // One timestamp is shared by every entry saved in this batch.
            DateTime now = DateTime.Now;
            foreach (var item in list)
            {
                RTMERCHANTSEVALUATIONModel shopbusiness = new RTMERCHANTSEVALUATIONModel();
                // An entry that carries an id goes through the update path of the single save,
                // which writes nothing when no row has that id.
                shopbusiness.RTMERCHANTSEVALUATION_ID = item.RTMERCHANTSEVALUATION_ID;
                shopbusiness.SERVERPART_ID = item.SERVERPART_ID;
                shopbusiness.SERVERPART_NAME = item.SERVERPART_NAME;
                shopbusiness.SERVERPARTSHOP_ID = item.SERVERPARTSHOP_ID;
                shopbusiness.SHOPNAME = item.SHOPNAME;
                shopbusiness.USER_ID = item.USER_ID;
                shopbusiness.USER_NAME = item.USER_NAME;
                shopbusiness.USER_PASSPORT = item.USER_PASSPORT;
                shopbusiness.PROVINCE_CODE = item.PROVINCE_CODE;
                shopbusiness.COOPMERCHANTS_ID = item.COOPMERCHANTS_ID;
                shopbusiness.COOPMERCHANTS_NAME = item.COOPMERCHANTS_NAME;
                shopbusiness.RTMERCHANTSEVALUATION_VALUE = item.RTMERCHANTSEVALUATION_VALUE;
                shopbusiness.RTMERCHANTSEVALUATION_DESC = item.RTMERCHANTSEVALUATION_DESC;
                // The type is fixed to 3000, the same type used in the lookup above, so the next
                // batch with this province and value sees these users as existing.
                shopbusiness.RTMERCHANTSEVALUATION_TYPE = 3000;
                // The staff fields come from the batch model, not from the individual entries.
                shopbusiness.STAFF_ID = model.STAFF_ID;
                shopbusiness.STAFF_NAME = model.STAFF_NAME;
                shopbusiness.OPERATE_DATE = now;
                // The boolean from the single save is not checked, so Success below is set even if
                // some entries were skipped.
                SynchroRTMERCHANTSEVALUATION(transaction, shopbusiness);
            }
            result.Success = true;
            return result;
        }
    }
}
