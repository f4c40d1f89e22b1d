/*
 * Does the same read, save and delete work for MOBILESERVICE_PLATFORM.T_OWNERSERVERPARTSHOP, on a
 * transaction the caller supplies. The list query adds IN conditions from five comma-separated ID
 * strings to the generic WHERE clause and runs it through APPMANAGE. It then filters, sorts,
 * counts and pages the rows in memory, and BindDataRowToModel maps each remaining row; the detail
 * query uses it too. Saving updates a row that already exists or draws a new ID from
 * SEQ_OWNERSERVERPARTSHOP and inserts. Deleting removes only the single row loaded by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HZQR.Common;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds no state; every method works only through the Transaction passed in, so callers can
    /// group several calls in one unit of work.
    /// </summary>
    public class OWNERSERVERPARTSHOPHelper
    {
        #region 获取OWNERSERVERPARTSHOP信息

        /// <summary>
        /// 获取OWNERSERVERPARTSHOP信息(分页)
        /// </summary>
        /// <returns></returns>
        public static List<OWNERSERVERPARTSHOPModel> GetOWNERSERVERPARTSHOPList(Transaction transaction, SearchModel<OWNERSERVERPARTSHOPModel> searchModel)
        {
            // Throwaway counter for the overload that reports the total; only the page of models
            // is returned here.
            int TotalCount = 0;
            return GetOWNERSERVERPARTSHOPList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取OWNERSERVERPARTSHOP信息(分页)
        /// </summary>
        /// <returns></returns>
        public static List<OWNERSERVERPARTSHOPModel> GetOWNERSERVERPARTSHOPList(Transaction transaction, ref int TotalCount, SearchModel<OWNERSERVERPARTSHOPModel> searchModel)
        {
            List<OWNERSERVERPARTSHOPModel> list = new List<OWNERSERVERPARTSHOPModel>();

            string whereSQL = "";
            string keyWords = "";
            if (searchModel.SearchParameter != null)
            {
                // The five list-valued properties are passed by name alongside the parameter, and
                // each is turned into its own condition below; a non-empty result gets the WHERE
                // prefix.
                whereSQL = OperationDataHelper<OWNERSERVERPARTSHOPModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "AUTOTYPE_IDS", "PROVINCE_CODES", "OWNERUNIT_IDS", "SERVERPART_IDS", "SERVERPARTSHOP_IDS");
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }

                if (searchModel.SearchParameter.AUTOTYPE_IDS.TryParseToString() != "")
                {
                    // Each list keeps only entries whose trimmed text parses as an integer; the
                    // survivors go to GetInString with the column name, and the result is joined
                    // with WHERE if nothing precedes it, otherwise with AND.
                    whereSQL = whereSQL + (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("AUTOTYPE_ID",
                        searchModel.SearchParameter.AUTOTYPE_IDS.Split(',').Where(id => int.TryParse(id.Trim(), out int _)).ToList());
                }
                if (searchModel.SearchParameter.PROVINCE_CODES.TryParseToString() != "")
                {
                    // PROVINCE_CODES is joined into a literal IN list instead of going through
                    // GetInString; e.g. "32,x,33" keeps "32" and "33" and appends PROVINCE_CODE IN
                    // (32,33).
                    whereSQL = whereSQL + (whereSQL == "" ? " WHERE " : " AND ") + "PROVINCE_CODE IN (" +
                        string.Join(",", searchModel.SearchParameter.PROVINCE_CODES.Split(',').Where(code => int.TryParse(code.Trim(), out int _))) + ")";
                }
                // Conditions accumulate with AND, so a row must match every list that was
                // supplied; a list whose text converts to an empty string adds no condition.
                if (searchModel.SearchParameter.OWNERUNIT_IDS.TryParseToString() != "")
                {
                    whereSQL = whereSQL + (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("OWNERUNIT_ID",
                        searchModel.SearchParameter.OWNERUNIT_IDS.Split(',').Where(id => int.TryParse(id.Trim(), out int _)).ToList());
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    whereSQL = whereSQL + (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("SERVERPART_ID",
                        searchModel.SearchParameter.SERVERPART_IDS.Split(',').Where(id => int.TryParse(id.Trim(), out int _)).ToList());
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    whereSQL = whereSQL + (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("SERVERPARTSHOP_ID",
                        searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(',').Where(id => int.TryParse(id.Trim(), out int _)).ToList());
                }
            }
            var tableName = "MOBILESERVICE_PLATFORM.T_OWNERSERVERPARTSHOP";
            // The database query applies only the WHERE clause; keyword search, sorting and paging
            // happen afterwards on the loaded DataTable.
            var dt = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM " + tableName + whereSQL);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                var keyArray = searchModel.keyWord.Key.Split(',').ToList();
                foreach (var key in keyArray)
                {
                    // Each comma-separated column name in keyWord.Key becomes a LIKE test, joined
                    // with or, with single quotes doubled for the RowFilter expression; e.g. Key
                    // "SHOPNAME,SERVERPART_NAME" with Value "tea" gives SHOPNAME like '%tea%' or
                    // SERVERPART_NAME like '%tea%'. A null Value yields like '%%'.
                    keyWords = keyWords + (keyWords == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.ToString().Replace("'", "''") + "%'";
                }
            }
            if (keyWords != "")
            {
                dt.DefaultView.RowFilter = keyWords;
            }

            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, so the count and the page
            // below both reflect the keyword filter and the order.
            dt = dt.DefaultView.ToTable();
            //记录总数
            TotalCount = dt.Rows.Count;
            // Paging happens after TotalCount is taken, so the total covers all matching rows
            // while the list holds only the requested page.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                OWNERSERVERPARTSHOPModel model = new OWNERSERVERPARTSHOPModel();
                BindDataRowToModel(dr, model);
                list.Add(model);
            }

            return list;
        }

        /// <summary>
        /// Copies one row into the model, including the SERVERPARTSHOP_ID, SHOPCODE and SHOPNAME
        /// columns. DBNull converts to an empty string, so a null numeric or date column leaves
        /// that property unchanged while text columns become empty strings; a column missing from
        /// the row makes the indexer throw.
        /// </summary>
        public static void BindDataRowToModel(DataRow drOWNERSERVERPARTSHOP, OWNERSERVERPARTSHOPModel ownerserverpartshopModel)
        {
            //ID
            if (drOWNERSERVERPARTSHOP["OWNERSERVERPARTSHOP_ID"].ToString() != "")
            {
                ownerserverpartshopModel.OWNERSERVERPARTSHOP_ID = drOWNERSERVERPARTSHOP["OWNERSERVERPARTSHOP_ID"].TryParseToInt();
            }
            //业态ID
            if (drOWNERSERVERPARTSHOP["AUTOTYPE_ID"].ToString() != "")
            {
                ownerserverpartshopModel.AUTOTYPE_ID = drOWNERSERVERPARTSHOP["AUTOTYPE_ID"].TryParseToInt();
            }
            //业态名称
            ownerserverpartshopModel.AUTOTYPE_NAME = drOWNERSERVERPARTSHOP["AUTOTYPE_NAME"].ToString();
            //管理处code码
            if (drOWNERSERVERPARTSHOP["PROVINCE_CODE"].ToString() != "")
            {
                ownerserverpartshopModel.PROVINCE_CODE = drOWNERSERVERPARTSHOP["PROVINCE_CODE"].TryParseToInt();
            }
            //管理处ID
            if (drOWNERSERVERPARTSHOP["OWNERUNIT_ID"].ToString() != "")
            {
                ownerserverpartshopModel.OWNERUNIT_ID = drOWNERSERVERPARTSHOP["OWNERUNIT_ID"].TryParseToInt();
            }
            //管理处名称
            ownerserverpartshopModel.OWNERUNIT_NAME = drOWNERSERVERPARTSHOP["OWNERUNIT_NAME"].ToString();
            //服务大厅ID
            if (drOWNERSERVERPARTSHOP["SERVERPART_HOSTID"].ToString() != "")
            {
                ownerserverpartshopModel.SERVERPART_HOSTID = drOWNERSERVERPARTSHOP["SERVERPART_HOSTID"].TryParseToInt();
            }
            if (drOWNERSERVERPARTSHOP["PROVINCE_BUSINESSCODE"].ToString() != "")
            {
                ownerserverpartshopModel.PROVINCE_BUSINESSCODE = drOWNERSERVERPARTSHOP["PROVINCE_BUSINESSCODE"].TryParseToInt();
            }
            //服务中心ID
            if (drOWNERSERVERPARTSHOP["SERVERPART_ID"].ToString() != "")
            {
                ownerserverpartshopModel.SERVERPART_ID = drOWNERSERVERPARTSHOP["SERVERPART_ID"].TryParseToInt();
            }
            //服务中心编码
            ownerserverpartshopModel.SERVERPART_CODE = drOWNERSERVERPARTSHOP["SERVERPART_CODE"].ToString();
            //服务中心名称
            ownerserverpartshopModel.SERVERPART_NAME = drOWNERSERVERPARTSHOP["SERVERPART_NAME"].ToString();
            //服务指南ID
            if (drOWNERSERVERPARTSHOP["SERVERPARTSHOP_ID"].ToString() != "")
            {
                ownerserverpartshopModel.SERVERPARTSHOP_ID = drOWNERSERVERPARTSHOP["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            //指南编码
            ownerserverpartshopModel.SHOPCODE = drOWNERSERVERPARTSHOP["SHOPCODE"].ToString();
            //指南名称
            ownerserverpartshopModel.SHOPNAME = drOWNERSERVERPARTSHOP["SHOPNAME"].ToString();
            //操作人
            if (drOWNERSERVERPARTSHOP["STAFF_ID"].ToString() != "")
            {
                ownerserverpartshopModel.STAFF_ID = drOWNERSERVERPARTSHOP["STAFF_ID"].TryParseToInt();
            }
            //操作人
            ownerserverpartshopModel.STAFF_NAME = drOWNERSERVERPARTSHOP["STAFF_NAME"].ToString();
            //操作时间
            if (drOWNERSERVERPARTSHOP["OPERATE_DATE"].ToString() != "")
            {
                ownerserverpartshopModel.OPERATE_DATE = drOWNERSERVERPARTSHOP["OPERATE_DATE"].TryParseToDateTime();
            }
            //备注
            ownerserverpartshopModel.OWNERSERVERPARTSHOP_DESC = drOWNERSERVERPARTSHOP["OWNERSERVERPARTSHOP_DESC"].ToString();
        }
        #endregion

        #region 获取OWNERSERVERPARTSHOP详情
        /// <summary>
        /// 获取OWNERSERVERPARTSHOP详情
        /// </summary>
        /// <returns></returns>
        public static OWNERSERVERPARTSHOPModel GetOWNERSERVERPARTSHOPDetail(Transaction transaction, int OWNERSERVERPARTSHOPId)
        {
            // If no row matches, this new, unfilled model is returned rather than null, so callers
            // can detect a miss only from its empty fields.
            OWNERSERVERPARTSHOPModel model = new OWNERSERVERPARTSHOPModel();

            // The integer ID is concatenated into the clause; a space is added before it below
            // since the clause has no leading blank.
            string whereSQL = "WHERE OWNERSERVERPARTSHOP_ID = " + OWNERSERVERPARTSHOPId;
            var tableName = "MOBILESERVICE_PLATFORM.T_OWNERSERVERPARTSHOP";
            var dt = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM " + tableName + " " + whereSQL);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], model);
            }
            return model;
        }
        #endregion

        #region 数据同步-服务指南
        /// <summary>
        /// 数据同步-服务指南
        /// </summary>
        /// <returns></returns>
        public static bool SynchroOWNERSERVERPARTSHOP(Transaction transaction, OWNERSERVERPARTSHOPModel ownerserverpartshopModel)
        {
            // b is never changed, so success is reported whenever the SQL executes; false comes
            // only from an update whose ID has no row.
            bool b = true;
            string sqlText;

            //不需要插入字段集合
            List<string> excludeField = new List<string>();
            //需要特殊转换字段集合
            Dictionary<string, string> specialField = new Dictionary<string, string>();
            //需要序列的表
            string tableName = "MOBILESERVICE_PLATFORM.T_OWNERSERVERPARTSHOP";
            string idName = "OWNERSERVERPARTSHOP_ID";
            //ID使用的序列
            string seqId = "SEQ_OWNERSERVERPARTSHOP";

            //数据处理类
            APPMANAGE appmanageData = new APPMANAGE(transaction);


            // These are the same five names the list query handles separately; here they are kept
            // out of the generated statement.
            excludeField.Add("AUTOTYPE_IDS");
            excludeField.Add("PROVINCE_CODES");
            excludeField.Add("OWNERUNIT_IDS");
            excludeField.Add("SERVERPART_IDS");
            excludeField.Add("SERVERPARTSHOP_IDS");

            //更新
            if (ownerserverpartshopModel.OWNERSERVERPARTSHOP_ID != null)
            {
                // A non-null ID selects the update path; the row must already exist, otherwise the
                // method returns false without building any SQL.
                string whereText = " WHERE OWNERSERVERPARTSHOP_ID = " + ownerserverpartshopModel.OWNERSERVERPARTSHOP_ID;

                //如果数据存在则执行update,不存在则返回false
                if (appmanageData.ExecuteDataTable("SELECT * FROM " + tableName + whereText).Rows.Count > 0)
                {
                    // Mode 1 with this WHERE text builds the update for the given ID.
                    sqlText = OperationDataHelper<OWNERSERVERPARTSHOPModel>.GetTableExcuteSQL(ownerserverpartshopModel, 1, tableName, idName, seqId, specialField, excludeField, whereText);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For an insert, the next sequence value is fetched and stored on the model first,
                // so the INSERT uses it and the caller sees the new ID afterwards.
                DataTable dt = appmanageData.ExecuteDataTable("SELECT " + seqId + ".NEXTVAL FROM DUAL");
                ownerserverpartshopModel.OWNERSERVERPARTSHOP_ID = dt.Rows[0][0].TryParseToInt();
                // Mode 0 with an empty WHERE text builds the insert.
                sqlText = OperationDataHelper<OWNERSERVERPARTSHOPModel>.GetTableExcuteSQL(ownerserverpartshopModel, 0, tableName, idName, seqId, specialField, excludeField, "");
            }
            // One execution serves both paths; any database exception propagates rather than
            // producing false.
            appmanageData.ExecuteNonQuery(sqlText);
            return b;
        }

        #endregion

        #region 删除OWNERSERVERPARTSHOP
        /// <summary>
        /// 删除服OWNERSERVERPARTSHOP
        /// </summary>
        /// <returns>成功失败</returns>
        public static bool DeleteOWNERSERVERPARTSHOP(Transaction transaction, int? OWNERSERVERPARTSHOPId)
        {
            //操作是否成功
            bool success = false;

            // A null ID, or an ID that Select cannot load, leaves the table untouched and returns
            // false.
            if (OWNERSERVERPARTSHOPId != null)
            {
                OWNERSERVERPARTSHOP OWNERSERVERPARTSHOPData = new OWNERSERVERPARTSHOP(transaction);
                OWNERSERVERPARTSHOPData.OWNERSERVERPARTSHOP_ID = OWNERSERVERPARTSHOPId;
                // Select must find the row before Delete runs; unlike the OWNERSERVERPART delete,
                // no rows in other tables are removed here.
                if (OWNERSERVERPARTSHOPData.Select())
                {
                    OWNERSERVERPARTSHOPData.Delete();
                    success = true;
                }
            }
            return success;
        }
        #endregion
    }
}
