/*
 * Reads, saves and deletes rows of MOBILESERVICE_PLATFORM.T_OWNERSERVERPART through APPMANAGE and
 * the OWNERSERVERPART data object, all on a transaction the caller supplies. The list query builds
 * a SQL WHERE clause from the search parameter and loads the rows. It then filters, sorts, counts
 * and pages them in memory, and BindDataRowToModel copies each row into a model; the detail query
 * reuses it for its single row. Saving either updates a row that already exists or takes a new ID
 * from a sequence and inserts. Deleting first removes matching rows of T_OWNERSERVERPARTSHOP, then
 * the row itself.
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
    /// Holds no state; every method works only through the Transaction it is given, so several
    /// calls can share one unit of work.
    /// </summary>
    public class OWNERSERVERPARTHelper
    {
        #region 获取OWNERSERVERPART信息
        /// <summary>
        /// 获取OWNERSERVERPART信息(分页)
        /// </summary>
        /// <returns></returns>
        public static List<OWNERSERVERPARTModel> GetOWNERSERVERPARTList(Transaction transaction, SearchModel<OWNERSERVERPARTModel> searchModel)
        {
            // Throwaway counter for the overload that reports the total; the count is dropped here
            // and only the page of models is returned.
            int TotalCount = 0;
            return GetOWNERSERVERPARTList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 获取OWNERSERVERPART信息(分页)
        /// </summary>
        /// <returns></returns>
        public static List<OWNERSERVERPARTModel> GetOWNERSERVERPARTList(Transaction transaction, ref int TotalCount, SearchModel<OWNERSERVERPARTModel> searchModel)
        {
            List<OWNERSERVERPARTModel> list = new List<OWNERSERVERPARTModel>();

            string whereSQL = "";
            string keyWords = "";
            if (searchModel.SearchParameter != null)
            {
                // ShopList and AUTOTYPE_IDS are passed by name alongside the parameter, and
                // AUTOTYPE_IDS gets its own IN condition just below; the returned condition has no
                // keyword, so WHERE is added only when it is not empty.
                whereSQL = OperationDataHelper<OWNERSERVERPARTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "ShopList", "AUTOTYPE_IDS");
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }

                if (searchModel.SearchParameter.AUTOTYPE_IDS.TryParseToString() != "")
                {
                    // Only entries that parse as integers after trimming are kept, but the kept
                    // text itself is not trimmed; e.g. "1,abc, 3" keeps "1" and " 3" and appends
                    // AUTOTYPE_ID IN (1, 3), joined with WHERE if no condition exists yet,
                    // otherwise with AND.
                    whereSQL = whereSQL + (whereSQL == "" ? " WHERE " : " AND ") + "AUTOTYPE_ID IN (" +
                        string.Join(",", searchModel.SearchParameter.AUTOTYPE_IDS.Split(',').Where(id => int.TryParse(id.Trim(), out int _))) + ")";
                }
            }

            var tableName = "MOBILESERVICE_PLATFORM.T_OWNERSERVERPART";
            // The database query applies only the WHERE clause; keyword search, sorting and paging
            // all happen afterwards on the loaded DataTable.
            var dt = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM " + tableName + whereSQL);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                var keyArray = searchModel.keyWord.Key.Split(',').ToList();
                foreach (var key in keyArray)
                {
                    // Each comma-separated name in keyWord.Key becomes a LIKE test on that column,
                    // joined with or, and single quotes in the value are doubled for the RowFilter
                    // expression; e.g. Key "SERVERPART_NAME,OWNERUNIT_NAME" with Value "a'b" gives
                    // SERVERPART_NAME like '%a''b%' or OWNERUNIT_NAME like '%a''b%'. A null Value
                    // yields like '%%'.
                    keyWords = keyWords + (keyWords == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.ToString().Replace("'", "''") + "%'";
                }
            }
            if (keyWords != "")
            {
                dt.DefaultView.RowFilter = keyWords;
            }

            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, so the count and the page
            // taken next reflect both the keyword filter and the order.
            dt = dt.DefaultView.ToTable();
            //记录总数
            TotalCount = dt.Rows.Count;
            // Paging comes after TotalCount is set, so the count covers every matching row, not
            // just the returned page.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                OWNERSERVERPARTModel model = new OWNERSERVERPARTModel();
                BindDataRowToModel(dr, model);
                list.Add(model);
            }

            return list;
        }

        /// <summary>
        /// Copies one row into the model. DBNull converts to an empty string, so a null numeric or
        /// date column leaves that property at whatever the model already holds, while string
        /// columns become empty strings; every named column must exist in the row or the indexer
        /// throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drOWNERSERVERPART, OWNERSERVERPARTModel ownerserverpartModel)
        {
            //ID
            if (drOWNERSERVERPART["OWNERSERVERPART_ID"].ToString() != "")
            {
                ownerserverpartModel.OWNERSERVERPART_ID = drOWNERSERVERPART["OWNERSERVERPART_ID"].TryParseToInt();
            }
            //业态ID
            if (drOWNERSERVERPART["AUTOTYPE_ID"].ToString() != "")
            {
                ownerserverpartModel.AUTOTYPE_ID = drOWNERSERVERPART["AUTOTYPE_ID"].TryParseToInt();
            }
            //业态名称
            ownerserverpartModel.AUTOTYPE_NAME = drOWNERSERVERPART["AUTOTYPE_NAME"].ToString();
            //管理处code码
            if (drOWNERSERVERPART["PROVINCE_CODE"].ToString() != "")
            {
                ownerserverpartModel.PROVINCE_CODE = drOWNERSERVERPART["PROVINCE_CODE"].TryParseToInt();
            }
            //管理处ID
            if (drOWNERSERVERPART["OWNERUNIT_ID"].ToString() != "")
            {
                ownerserverpartModel.OWNERUNIT_ID = drOWNERSERVERPART["OWNERUNIT_ID"].TryParseToInt();
            }
            //管理处名称
            ownerserverpartModel.OWNERUNIT_NAME = drOWNERSERVERPART["OWNERUNIT_NAME"].ToString();
            //服务大厅ID
            if (drOWNERSERVERPART["SERVERPART_HOSTID"].ToString() != "")
            {
                ownerserverpartModel.SERVERPART_HOSTID = drOWNERSERVERPART["SERVERPART_HOSTID"].TryParseToInt();
            }
            if (drOWNERSERVERPART["PROVINCE_BUSINESSCODE"].ToString() != "")
            {
                ownerserverpartModel.PROVINCE_BUSINESSCODE = drOWNERSERVERPART["PROVINCE_BUSINESSCODE"].TryParseToInt();
            }
            //服务中心ID
            if (drOWNERSERVERPART["SERVERPART_ID"].ToString() != "")
            {
                ownerserverpartModel.SERVERPART_ID = drOWNERSERVERPART["SERVERPART_ID"].TryParseToInt();
            }
            //服务中心编码
            ownerserverpartModel.SERVERPART_CODE = drOWNERSERVERPART["SERVERPART_CODE"].ToString();
            //服务中心名称
            ownerserverpartModel.SERVERPART_NAME = drOWNERSERVERPART["SERVERPART_NAME"].ToString();
            //操作人
            if (drOWNERSERVERPART["STAFF_ID"].ToString() != "")
            {
                ownerserverpartModel.STAFF_ID = drOWNERSERVERPART["STAFF_ID"].TryParseToInt();
            }
            //操作人
            ownerserverpartModel.STAFF_NAME = drOWNERSERVERPART["STAFF_NAME"].ToString();
            //操作时间
            if (drOWNERSERVERPART["OPERATE_DATE"].ToString() != "")
            {
                ownerserverpartModel.OPERATE_DATE = drOWNERSERVERPART["OPERATE_DATE"].TryParseToDateTime();
            }
            //备注
            ownerserverpartModel.OWNERSERVERPART_DESC = drOWNERSERVERPART["OWNERSERVERPART_DESC"].ToString();
        }
        #endregion

        #region 获取OWNERSERVERPART详情
        /// <summary>
        /// 获取OWNERSERVERPART详情
        /// </summary>
        /// <returns></returns>
        public static OWNERSERVERPARTModel GetOWNERSERVERPARTDetail(Transaction transaction, int OWNERSERVERPARTId)
        {
            // When no row has the ID, the freshly built model is returned as is rather than null,
            // so a miss shows only as unset fields.
            OWNERSERVERPARTModel model = new OWNERSERVERPARTModel();

            // The integer ID is concatenated straight into the clause; a space is inserted before
            // it below because this clause has no leading blank.
            string whereSQL = "WHERE OWNERSERVERPART_ID = " + OWNERSERVERPARTId;
            var tableName = "MOBILESERVICE_PLATFORM.T_OWNERSERVERPART";
            var dt = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM " + tableName + " " + whereSQL);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], model);
            }
            return model;
        }
        #endregion

        #region 数据同步-服务中心
        /// <summary>
        /// 数据同步-服务中心
        /// </summary>
        /// <returns></returns>
        public static bool SynchroOWNERSERVERPART(Transaction transaction, OWNERSERVERPARTModel ownerserverpartModel)
        {
            // b never changes, so the method returns true once the SQL has run, and false only
            // when an update names an ID with no row.
            bool b = true;
            string sqlText;

            //不需要插入字段集合
            List<string> excludeField = new List<string>();
            //需要特殊转换字段集合
            Dictionary<string, string> specialField = new Dictionary<string, string>();
            //需要序列的表
            string tableName = "MOBILESERVICE_PLATFORM.T_OWNERSERVERPART";
            string idName = "OWNERSERVERPART_ID";
            //ID使用的序列
            string seqId = "SEQ_OWNERSERVERPART";

            //数据处理类
            APPMANAGE appmanageData = new APPMANAGE(transaction);


            // The same two names are handed to GetWhereSQL by the list query; here they are kept
            // out of the generated statement.
            excludeField.Add("ShopList");
            excludeField.Add("AUTOTYPE_IDS");

            //更新
            if (ownerserverpartModel.OWNERSERVERPART_ID != null)
            {
                // A non-null ID means update; the row is looked up first, so an ID with no row
                // returns false before any SQL is built.
                string whereText = " WHERE OWNERSERVERPART_ID = " + ownerserverpartModel.OWNERSERVERPART_ID;

                //如果数据存在则执行update,不存在则返回false
                if (appmanageData.ExecuteDataTable("SELECT * FROM " + tableName + whereText).Rows.Count > 0)
                {
                    // Mode 1 together with the WHERE text produces the update statement for this
                    // ID.
                    sqlText = OperationDataHelper<OWNERSERVERPARTModel>.GetTableExcuteSQL(ownerserverpartModel, 1, tableName, idName, seqId, specialField, excludeField, whereText);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The insert path reads the next value of the Oracle sequence and writes it into
                // the model before building the SQL, so the INSERT carries that ID and the
                // caller's model holds it afterwards.
                DataTable dt = appmanageData.ExecuteDataTable("SELECT " + seqId + ".NEXTVAL FROM DUAL");
                ownerserverpartModel.OWNERSERVERPART_ID = dt.Rows[0][0].TryParseToInt();
                // Mode 0 with an empty WHERE text produces the insert statement.
                sqlText = OperationDataHelper<OWNERSERVERPARTModel>.GetTableExcuteSQL(ownerserverpartModel, 0, tableName, idName, seqId, specialField, excludeField, "");
            }
            // Both branches share this single execution; a database exception propagates instead
            // of turning into false.
            appmanageData.ExecuteNonQuery(sqlText);
            return b;
        }

        #endregion

        #region 删除OWNERSERVERPART
        /// <summary>
        /// 删除服OWNERSERVERPART
        /// </summary>
        /// <returns>成功失败</returns>
        public static bool DeleteOWNERSERVERPART(Transaction transaction, int? OWNERSERVERPARTId)
        {
            //操作是否成功
            bool success = false;

            // A null ID skips all work and reports false, as does an ID whose row Select cannot
            // load.
            if (OWNERSERVERPARTId != null)
            {
                OWNERSERVERPART OWNERSERVERPARTData = new OWNERSERVERPART(transaction);
                OWNERSERVERPARTData.OWNERSERVERPART_ID = OWNERSERVERPARTId;
                // Select loads the row, so its AUTOTYPE_ID and SERVERPART_HOSTID are known before
                // anything is removed.
                if (OWNERSERVERPARTData.Select())
                {

                    //首先删除关联关系
                    var sqlText = "DELETE FROM MOBILESERVICE_PLATFORM.T_OWNERSERVERPARTSHOP WHERE AUTOTYPE_ID = " + OWNERSERVERPARTData.AUTOTYPE_ID + " AND SERVERPART_HOSTID = " + OWNERSERVERPARTData.SERVERPART_HOSTID;
                    // Linked T_OWNERSERVERPARTSHOP rows are matched by the loaded row's
                    // AUTOTYPE_ID and SERVERPART_HOSTID pair, not by OWNERSERVERPART_ID, and are
                    // deleted before the row itself on the same transaction.
                    OWNERSERVERPARTData.ExecuteNonQuery(sqlText);

                    OWNERSERVERPARTData.Delete();
                    success = true;
                }
            }
            return success;
        }
        #endregion
    }
}
