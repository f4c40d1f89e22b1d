/*
 * Reads and writes rows of SENDREC_STORAGE.T_RAWMATERIAL_RUNNING through a SENDRECPROINST object
 * built on the caller's transaction. The list query builds a SQL WHERE clause from the search
 * parameter, which can include a type ID set widened through COMMODITYTYPE. Keyword filtering,
 * sorting and paging then run in memory on the returned DataTable, and each remaining row is
 * mapped by BindDataRowToModel. The detail lookup uses the same mapping for one ID. Saving updates
 * an existing row found by its ID, or takes a new ID from an Oracle sequence and inserts, with the
 * statement text produced by OperationDataHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.SendRec.Storage.Model;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.References;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 说明：RAWMATERIAL_RUNNING帮助类
    /// 描述：RAWMATERIAL_RUNNING帮助类
    /// </summary>
    public class RAWMATERIAL_RUNNINGHelper
    {
        #region 列表查询
        /// <summary>
        /// 说明：查询原材料流水数据
        /// 描述：查询原材料流水数据
        /// </summary>
        /// <param name="transaction">Transaction对象</param>
        /// <param name="TotalCount">总记录数引用</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns>RAWMATERIAL_RUNNINGModel列表</returns>
        public static List<RAWMATERIAL_RUNNINGModel> GetRAWMATERIAL_RUNNINGList(Transaction transaction, ref int TotalCount, SearchModel<RAWMATERIAL_RUNNINGModel> searchModel)
        {
            List<RAWMATERIAL_RUNNINGModel> list = new List<RAWMATERIAL_RUNNINGModel>();
            string condition = "";
            string keyWhere = "";

            if (searchModel.SearchParameter != null)
            {
                // RAWMATERIAL_TYPEIDS is passed as excluded here because it is turned into its own
                // IN clause below; if SearchParameter is null, no condition is built and every row
                // of the table is read.
                condition = OperationDataHelper<RAWMATERIAL_RUNNINGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "RAWMATERIAL_TYPEIDS" });
                if (condition != "")
                {
                    // Later clauses check whether condition is still empty to choose between "
                    // WHERE " and " AND ", so this prefix must stay in place before they append.
                    condition = " WHERE " + condition;
                }

                if (searchModel.SearchParameter.RAWMATERIAL_TYPEIDS.TryParseToString() != "")
                {
                    string rt;

                    COMMODITYTYPE commdity = new COMMODITYTYPE(transaction);
                    // Keeps only integer entries, so " 3, x,7" becomes "3,7" before reaching the
                    // commodity type call.
                    string typeIds = GetIntegerIdList(searchModel.SearchParameter.RAWMATERIAL_TYPEIDS);
                    rt = typeIds;
                    // rt starts as the cleaned list and is passed by reference, so whatever the
                    // call leaves in it becomes the set of type IDs that the query filters on.
                    commdity.GetSubCommodityType(ref rt, typeIds, "", true);
                    // rt is cleaned again before being concatenated into SQL; for example, a base
                    // condition of "A = 1" becomes " WHERE A = 1 AND RAWMATERIAL_TYPEID IN (3,7)".
                    condition += (condition == "" ? " WHERE " : " AND ") + "RAWMATERIAL_TYPEID IN (" + GetIntegerIdList(rt) + ")";
                }
            }

            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST svrBll = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);
            string sqlExcute = "";
            sqlExcute = "SELECT * FROM SENDREC_STORAGE.T_RAWMATERIAL_RUNNING" + condition;
            DataTable dt = svrBll.ExecuteDataTable(sqlExcute);

            // The keyword filter is not part of the SQL; it is applied afterwards to the rows
            // already fetched.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string k in keys)
                {
                    // Each comma-separated entry of Key is a column name, ORed together. With Key
                    // "RAWMATERIAL_NAME,RAWMATERIAL_CODE" and Value "a'b" this yields
                    // "RAWMATERIAL_NAME like '%a''b%' or RAWMATERIAL_CODE like '%a''b%'", the
                    // quote doubled for the DataView expression literal.
                    keyWhere += (keyWhere == "" ? "" : " or ") + k + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (keyWhere != "")
            {
                dt.DefaultView.RowFilter = keyWhere;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows that pass the filter, in sorted order, so the count and
            // the page taken below follow the filter and sort.
            dt = dt.DefaultView.ToTable();

            // Counted before paging, so TotalCount holds every matching row while the returned
            // list holds only one page.
            TotalCount = dt.Rows.Count;
            dt = dt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                RAWMATERIAL_RUNNINGModel model = new RAWMATERIAL_RUNNINGModel();
                RAWMATERIAL_RUNNINGHelper.BindDataRowToModel(dr, model);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 过滤逗号分隔的ID列表，仅保留整数
        /// </summary>
        /// <param name="ids">逗号分隔的ID列表</param>
        private static string GetIntegerIdList(string ids)
        {
            List<string> idList = new List<string>();
            // A null input is treated as empty, and "".Split(',') yields one empty entry that
            // fails to parse.
            foreach (string id in (ids ?? "").Split(','))
            {
                int value;
                // Re-serialising the parsed int normalises the text, so "007" becomes "7" and
                // anything non-numeric is dropped.
                if (int.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // When nothing parses, "NULL" is returned so the caller's "IN (NULL)" stays valid SQL
            // and matches no rows.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }
        #endregion

        #region 数据转化
        /// <summary>
        /// 说明：将DataRow转化为RAWMATERIAL_RUNNINGModel
        /// 描述：将DataRow转化为RAWMATERIAL_RUNNINGModel
        /// </summary>
        /// <param name="drRAWMATERIAL_RUNNING">DataRow</param>
        /// <param name="rawmaterial_runningModel">RAWMATERIAL_RUNNINGModel</param>
        public static void BindDataRowToModel(DataRow drRAWMATERIAL_RUNNING, RAWMATERIAL_RUNNINGModel rawmaterial_runningModel)
        {

            // Nullable numeric properties are set only when the column text is non-empty, so a
            // DBNull cell leaves the property unset rather than forcing a parsed default; every
            // column read here must exist in the row or the indexer throws.
            if (drRAWMATERIAL_RUNNING["RAWMATERIAL_RUNNING_ID"].ToString() != "")
            {
                rawmaterial_runningModel.RAWMATERIAL_RUNNING_ID = drRAWMATERIAL_RUNNING["RAWMATERIAL_RUNNING_ID"].TryParseToInt();
            }
            if (drRAWMATERIAL_RUNNING["APPLYPROINST_ID"].ToString() != "")
            {
                rawmaterial_runningModel.APPLYPROINST_ID = drRAWMATERIAL_RUNNING["APPLYPROINST_ID"].TryParseToInt();
            }
            if (drRAWMATERIAL_RUNNING["RAWMATERIAL_TYPEID"].ToString() != "")
            {
                rawmaterial_runningModel.RAWMATERIAL_TYPEID = drRAWMATERIAL_RUNNING["RAWMATERIAL_TYPEID"].TryParseToInt();
            }
            // Text columns are copied directly, and a DBNull cell becomes an empty string.
            rawmaterial_runningModel.RAWMATERIAL_NAME = drRAWMATERIAL_RUNNING["RAWMATERIAL_NAME"].ToString();
            rawmaterial_runningModel.RAWMATERIAL_CODE = drRAWMATERIAL_RUNNING["RAWMATERIAL_CODE"].ToString();
            rawmaterial_runningModel.RAWMATERIAL_BARCODE = drRAWMATERIAL_RUNNING["RAWMATERIAL_BARCODE"].ToString();
            rawmaterial_runningModel.RAWMATERIAL_RULE = drRAWMATERIAL_RUNNING["RAWMATERIAL_RULE"].ToString();
            rawmaterial_runningModel.RAWMATERIAL_UNIT = drRAWMATERIAL_RUNNING["RAWMATERIAL_UNIT"].ToString();
            if (drRAWMATERIAL_RUNNING["RAWMATERIAL_PURCHASEPRICE"].ToString() != "")
            {
                rawmaterial_runningModel.RAWMATERIAL_PURCHASEPRICE = drRAWMATERIAL_RUNNING["RAWMATERIAL_PURCHASEPRICE"].TryParseToDouble();
            }
            if (drRAWMATERIAL_RUNNING["FLOATING_RATIO"].ToString() != "")
            {
                rawmaterial_runningModel.FLOATING_RATIO = drRAWMATERIAL_RUNNING["FLOATING_RATIO"].TryParseToDouble();
            }
            if (drRAWMATERIAL_RUNNING["RAWMATERIAL_MAXPRICE"].ToString() != "")
            {
                rawmaterial_runningModel.RAWMATERIAL_MAXPRICE = drRAWMATERIAL_RUNNING["RAWMATERIAL_MAXPRICE"].TryParseToDouble();
            }
            if (drRAWMATERIAL_RUNNING["DOWNWARDFLOATING_RATIO"].ToString() != "")
            {
                rawmaterial_runningModel.DOWNWARDFLOATING_RATIO = drRAWMATERIAL_RUNNING["DOWNWARDFLOATING_RATIO"].TryParseToDouble();
            }
            if (drRAWMATERIAL_RUNNING["RAWMATERIAL_MINPRICE"].ToString() != "")
            {
                rawmaterial_runningModel.RAWMATERIAL_MINPRICE = drRAWMATERIAL_RUNNING["RAWMATERIAL_MINPRICE"].TryParseToDouble();
            }
            if (drRAWMATERIAL_RUNNING["RAWMATERIAL_STATE"].ToString() != "")
            {
                rawmaterial_runningModel.RAWMATERIAL_STATE = drRAWMATERIAL_RUNNING["RAWMATERIAL_STATE"].TryParseToShort();
            }
            rawmaterial_runningModel.RAWMATERIAL_DESC = drRAWMATERIAL_RUNNING["RAWMATERIAL_DESC"].ToString();
            if (drRAWMATERIAL_RUNNING["UNIT_COUNT"].ToString() != "")
            {
                rawmaterial_runningModel.UNIT_COUNT = drRAWMATERIAL_RUNNING["UNIT_COUNT"].TryParseToInt();
            }

        }

        #endregion

        #region 详细
        /// <summary>
        /// 获取原材料流水详细
        /// </summary>
        /// <param name="transaction">Transaction对象</param>
        /// <param name="RAWMATERIAL_RUNNINGId">系统原材料流水ID</param>
        public static RAWMATERIAL_RUNNINGModel GetRAWMATERIAL_RUNNINGDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, Int32 RAWMATERIAL_RUNNINGId)
        {
            RAWMATERIAL_RUNNINGModel rawmaterial_runningModel = new RAWMATERIAL_RUNNINGModel();
            // The integer parameter is concatenated straight into the query text.
            string condition = "WHERE RAWMATERIAL_RUNNING_ID = " + RAWMATERIAL_RUNNINGId;
            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST cBLL = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);

            DataTable dt = cBLL.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_RAWMATERIAL_RUNNING " + condition);
            if (dt.Rows.Count > 0)
            {
                RAWMATERIAL_RUNNINGHelper.BindDataRowToModel(dt.Rows[0], rawmaterial_runningModel);
            }
            // When no row matches, a new model with no properties set is returned instead of null,
            // so callers must check RAWMATERIAL_RUNNING_ID to detect a missing record.
            return rawmaterial_runningModel;
        }
        #endregion

        #region 同步
        /// <summary>
        /// 保存原材料流水
        /// </summary>
        public static bool SynchroRAWMATERIAL_RUNNING(SuperMap.RealEstate.ServiceModel.Transaction transaction, RAWMATERIAL_RUNNINGModel rawmaterial_runningModel)
        {
            bool result = true;
            string pkname = "RAWMATERIAL_RUNNING_ID";
            string seqname = "SEQ_RAWMATERIAL_RUNNING";
            string tablename = "SENDREC_STORAGE.T_RAWMATERIAL_RUNNING";

            List<string> m_noUpdateProterty = new List<string>();
            Dictionary<string, string> m_specifyProterty = new Dictionary<string, string>();
            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST cBLL = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);

            // RAWMATERIAL_TYPEIDS is a filter input used by the list query and is not a column
            // bound from the table, so it is handed to the SQL generator in this list.
            m_noUpdateProterty.Add("RAWMATERIAL_TYPEIDS");


            string sqlexcute;
            // Having an ID selects the update path and having none selects the insert path; a
            // caller cannot insert a row with a chosen ID.
            if (rawmaterial_runningModel.RAWMATERIAL_RUNNING_ID.HasValue)
            {
                string sqlWhere = " WHERE RAWMATERIAL_RUNNING_ID = " + rawmaterial_runningModel.RAWMATERIAL_RUNNING_ID;
                // Checks that the row exists before building an update, so an unknown ID writes
                // nothing.
                DataTable dt = cBLL.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_RAWMATERIAL_RUNNING" + sqlWhere);
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 with the WHERE clause builds the update statement for the existing
                    // row.
                    sqlexcute = OperationDataHelper<RAWMATERIAL_RUNNINGModel>.GetTableExcuteSQL(rawmaterial_runningModel, 1, tablename, pkname, seqname, m_specifyProterty, m_noUpdateProterty, sqlWhere);

                }
                else
                {
                    // The only case that returns false: an ID was supplied but no row matched.
                    return false;
                }
            }
            else
            {
                // Oracle sequence value taken from DUAL; it is consumed even if the insert later
                // does not run.
                DataTable dt = cBLL.ExecuteDataTable("SELECT " + seqname + ".NEXTVAL FROM DUAL");
                // The new ID is stored on the caller's model before the insert text is built, so
                // both the statement and the caller see it.
                rawmaterial_runningModel.RAWMATERIAL_RUNNING_ID = dt.Rows[0][0].TryParseToInt();
                // Mode 0 with an empty WHERE clause builds the insert statement.
                sqlexcute = OperationDataHelper<RAWMATERIAL_RUNNINGModel>.GetTableExcuteSQL(rawmaterial_runningModel, 0, tablename, pkname, seqname, m_specifyProterty, m_noUpdateProterty, "");
            }
            cBLL.ExecuteNonQuery(sqlexcute);
            // Reached only after the statement has run, so this always returns true.
            return result;

        }
        #endregion




        #region 删除
        /// <summary>
        /// 删除原材料流水
        /// </summary>
        /// <param name="transaction">Transaction对象</param>
        /// <param name="RAWMATERIAL_RUNNINGId">原材料流水ID</param>
        public static bool DeleteRAWMATERIAL_RUNNING(SuperMap.RealEstate.ServiceModel.Transaction transaction, Int32? RAWMATERIAL_RUNNINGId)
        {

            bool result = false;
            return result;
        }
        #endregion

    }

}
