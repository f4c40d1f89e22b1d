/*
 * Reads and writes rows of HIGHWAY_STORAGE.T_PROPERTYASSETSLOG through HIGHWAYPROINST objects
 * built on the caller's Transaction. The list method builds a WHERE clause from the search
 * parameters and loads every matching row. It then filters by keyword, sorts and pages that table
 * in memory, and maps each row with BindDataRowToModel. The detail lookup uses the same mapper for
 * a single row. Saving updates when the model has an ID and inserts otherwise, taking the new ID
 * from an Oracle sequence first.
 */
using System;
using System.Collections.Generic;
using drawing = System.Drawing;
using proj = System.Drawing.Drawing2D;
using HZQR.Common;
using System.Data;
using System.Data.OleDb;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public class PROPERTYASSETSLOGHelper
    {
        #region 获取属性资产流水列表
        /// <summary>
        /// TotalCount receives the row count after the keyword filter but before paging, so callers
        /// can work out the number of pages while the returned list holds only one page.
        /// </summary>
        public static List<PROPERTYASSETSLOGModel> GetPROPERTYASSETSLOGList(Transaction transaction, ref int TotalCount, SearchModel<PROPERTYASSETSLOGModel> searchModel)
        {
            List<PROPERTYASSETSLOGModel> modelList = new List<PROPERTYASSETSLOGModel>();
            string strWhereSQL = "";
            string strKeyWordSQL = "";

            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL yields only the condition text, and an empty result means no WHERE
                // clause is added.
                strWhereSQL = OperationDataHelper<PROPERTYASSETSLOGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);

                if (strWhereSQL != "")
                    strWhereSQL = " WHERE " + strWhereSQL;
            }

            // Every matching row is fetched here. The keyword filter, sort and paging below all
            // work on this in-memory table.
            DataTable dtPROPERTYASSETSLOG = new HIGHWAYPROINST(transaction).ExecuteDataTable(
                "SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYASSETSLOG" + strWhereSQL, null, 0, 0);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma-separated list of column names, and Value is matched against each
                // of them with OR. For example, Key "TABLE_NAME,OPERATE_NAME" and Value "ab" give
                // "TABLE_NAME like '%ab%' or OPERATE_NAME like '%ab%'".
                string[] arrField = searchModel.keyWord.Key.Split(',');
                // Doubling single quotes keeps the value inside the string literal of the
                // RowFilter expression. A null Value becomes empty, giving the pattern '%%'.
                string strKeyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");

                for (int i = 0; i < arrField.Length; i++)
                {
                    strKeyWordSQL += ((strKeyWordSQL == "") ? "" : " or ") + arrField[i] + " like '%" + strKeyWordValue + "%'";
                }
            }
            if (strKeyWordSQL != "")
            {
                dtPROPERTYASSETSLOG.DefaultView.RowFilter = strKeyWordSQL;
            }
            dtPROPERTYASSETSLOG.DefaultView.Sort = searchModel.SortStr;
            // ToTable turns the filtered and sorted view into a new table, so the count and the
            // paging below see only the rows that passed the filter, in sort order.
            dtPROPERTYASSETSLOG = dtPROPERTYASSETSLOG.DefaultView.ToTable();
            TotalCount = dtPROPERTYASSETSLOG.Rows.Count;
            // Paging comes after the count so that TotalCount covers all filtered rows, not just
            // the current page.
            dtPROPERTYASSETSLOG = CommonHelper.GetDataTableWithPageSize(dtPROPERTYASSETSLOG, searchModel.PageSize, searchModel.PageIndex);

            for (int i = 0; i < dtPROPERTYASSETSLOG.Rows.Count; i++)
            {
                PROPERTYASSETSLOGModel Model = new PROPERTYASSETSLOGModel();
                BindDataRowToModel(dtPROPERTYASSETSLOG.Rows[i], Model);
                modelList.Add(Model);
            }

            return modelList;
        }

        /// <summary>
        /// Integer and date columns are parsed only when their text is not empty, so a DBNull cell
        /// leaves that model property at its existing value. String columns are always assigned,
        /// and DBNull becomes "". Every named column must be present in the row, or the DataRow
        /// indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drPROPERTYASSETSLOG, PROPERTYASSETSLOGModel propertyassetslogModel)
        {
            if (drPROPERTYASSETSLOG["PROPERTYASSETSLOG_ID"].ToString() != "")
            {
                propertyassetslogModel.PROPERTYASSETSLOG_ID = drPROPERTYASSETSLOG["PROPERTYASSETSLOG_ID"].TryParseToInt();
            }
            if (drPROPERTYASSETSLOG["TABLE_ID"].ToString() != "")
            {
                propertyassetslogModel.TABLE_ID = drPROPERTYASSETSLOG["TABLE_ID"].TryParseToInt();
            }
            propertyassetslogModel.TABLE_NAME = drPROPERTYASSETSLOG["TABLE_NAME"].ToString();
            if (drPROPERTYASSETSLOG["CHANGE_TYPE"].ToString() != "")
            {
                propertyassetslogModel.CHANGE_TYPE = drPROPERTYASSETSLOG["CHANGE_TYPE"].TryParseToInt();
            }
            if (drPROPERTYASSETSLOG["OPERATE_DATE"].ToString() != "")
            {
                propertyassetslogModel.OPERATE_DATE = drPROPERTYASSETSLOG["OPERATE_DATE"].TryParseToDateTime();
            }
            propertyassetslogModel.OPERATE_DESC = drPROPERTYASSETSLOG["OPERATE_DESC"].ToString();
            propertyassetslogModel.OPERATE_TYPE = drPROPERTYASSETSLOG["OPERATE_TYPE"].ToString();
            propertyassetslogModel.OPERATE_VALUE = drPROPERTYASSETSLOG["OPERATE_VALUE"].ToString();
            propertyassetslogModel.OPERATE_NEWVALUE = drPROPERTYASSETSLOG["OPERATE_NEWVALUE"].ToString();
            if (drPROPERTYASSETSLOG["OPERATE_ID"].ToString() != "")
            {
                propertyassetslogModel.OPERATE_ID = drPROPERTYASSETSLOG["OPERATE_ID"].TryParseToInt();
            }
            propertyassetslogModel.OPERATE_NAME = drPROPERTYASSETSLOG["OPERATE_NAME"].ToString();
        }
        #endregion       

        #region 获取属性资产流水详情
        /// <summary>
        /// When no row has this ID, the returned model is still a new instance with nothing set,
        /// not null.
        /// </summary>
        public static PROPERTYASSETSLOGModel GetPROPERTYASSETSLOGDetail(Transaction transaction, int PROPERTYASSETSLOGId)
        {
            PROPERTYASSETSLOGModel propertyassetslogmodel = new PROPERTYASSETSLOGModel();

            string strWhereSQL = "WHERE PROPERTYASSETSLOG_ID = " + PROPERTYASSETSLOGId;

            DataTable DtPROPERTYASSETSLOG = new HIGHWAYPROINST(transaction).ExecuteDataTable(
                "SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYASSETSLOG " + strWhereSQL, null, 0, 0);

            if (DtPROPERTYASSETSLOG.Rows.Count > 0)
            {
                BindDataRowToModel(DtPROPERTYASSETSLOG.Rows[0], propertyassetslogmodel);
            }

            return propertyassetslogmodel;
        }
        #endregion     

        #region 保存属性资产流水
        /// <summary>
        /// Returns false only when the model carries an ID that has no row in the table. Otherwise
        /// the generated SQL is executed and the method returns true.
        /// </summary>
        public static bool SynchroPROPERTYASSETSLOG(Transaction transaction, PROPERTYASSETSLOGModel propertyassetslogModel)
        {
            bool success;
            string strExcuteSQL;

            string strTableName = "HIGHWAY_STORAGE.T_PROPERTYASSETSLOG";
            string strTablePrimaryKey = "PROPERTYASSETSLOG_ID";
            string strTableSequence = "SEQ_PROPERTYASSETSLOG";
            Dictionary<string, string> dicExtendParameter = new Dictionary<string, string>();
            List<string> ExceptFieldList = new List<string>();
            HIGHWAYPROINST highwayproinst = new HIGHWAYPROINST(transaction);

            if (propertyassetslogModel.PROPERTYASSETSLOG_ID.HasValue)
            {
                string strWhereSql = " WHERE PROPERTYASSETSLOG_ID = " + propertyassetslogModel.PROPERTYASSETSLOG_ID;
                DataTable dt = highwayproinst.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYASSETSLOG" + strWhereSql, null, 0, 0);
                if (dt.Rows.Count > 0)//存在
                {
                    // The same WHERE clause used for the existence check limits the update to this
                    // one row.
                    strExcuteSQL = OperationDataHelper<PROPERTYASSETSLOGModel>.GetTableExcuteSQL(propertyassetslogModel, (int)OperationType.Modify, strTableName, strTablePrimaryKey, strTableSequence, dicExtendParameter, ExceptFieldList, strWhereSql);
                }
                else//不存在
                {
                    return false;
                }
            }
            else
            {
                // The new key comes from the Oracle sequence through DUAL before the INSERT is
                // built.
                DataTable dt = highwayproinst.ExecuteDataTable("SELECT " + strTableSequence + ".NEXTVAL FROM DUAL", null, 0, 0);
                // The ID is written back to the model, so the INSERT includes it and the caller
                // can read the new key afterwards.
                propertyassetslogModel.PROPERTYASSETSLOG_ID = dt.Rows[0][0].TryParseToInt();

                strExcuteSQL = OperationDataHelper<PROPERTYASSETSLOGModel>.GetTableExcuteSQL(propertyassetslogModel, (int)OperationType.Add, strTableName, strTablePrimaryKey, strTableSequence, dicExtendParameter, ExceptFieldList, "");
            }

            // This runs on the same HIGHWAYPROINST, built on the caller's transaction, that did
            // the existence check or the sequence read.
            highwayproinst.ExecuteNonQuery(strExcuteSQL, null);

            return success = true;
        }
        #endregion       

        #region 删除属性资产流水
        public static bool DeletePROPERTYASSETSLOG(Transaction transaction, int? PROPERTYASSETSLOGId)
        {
            bool success = false;

            return success;
        }
        #endregion
    }
}
