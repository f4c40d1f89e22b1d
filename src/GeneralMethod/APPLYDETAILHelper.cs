/*
 * Reads and writes rows of SENDREC_STORAGE.T_APPLYDETAIL through a SENDRECPROINST object built on
 * the caller's transaction. The list method selects rows with an SQL condition from the advanced
 * search, then filters by keyword, sorts, counts and pages in memory before turning each row into
 * a model through BindDataRowToModel. The detail method fetches one row by id with the same
 * binder. SynchroAPPLYDETAIL updates when the model carries an id that exists in the table, and
 * otherwise draws a new id from a sequence and inserts. The class holds no state, and every
 * database call runs on the transaction passed in.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;

using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Interface;
using SuperMap.RealEstate.ServiceModel;

using HZQR.Common;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 申请单明细的数据处理方法
    /// </summary>
    public class APPLYDETAILHelper
    {
        /// <summary>
        /// 从数据库中获取申请单明细列表
        /// </summary>
        /// <param name="transaction">事物</param>
        /// <param name="TotalCount">总条数</param>
        /// <param name="searchModel">查询条件：高级搜索、关键字、排序及分页</param>
        /// <returns>从数据库中获取的申请单明细列表数据</returns>
        public static List<APPLYDETAILModel> GetAPPLYDETAILList(Transaction transaction, ref int TotalCount, SearchModel<APPLYDETAILModel> searchModel)
        {
            // Filled from the page of rows left after filtering, sorting and paging.
            List<APPLYDETAILModel> lsApplydetailModels = new List<APPLYDETAILModel>();
            //获取查询条件 高级搜索
            string strWhere = "";
            // Keyword filter text for the DataView, applied after the rows are loaded rather than
            // in the SQL.
            string strRowFilter = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL turns the advanced search parameters and query type into a
                // condition; an empty result adds no WHERE, so the whole table is read.
                strWhere = OperationDataHelper<APPLYDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }
            }
            // All rows matching the SQL condition are loaded at once; keyword filtering, sorting
            // and paging below all work on this in-memory DataTable.
            DataTable dtAPPLYDETAILList = new SENDRECPROINST(transaction).ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_APPLYDETAIL" + strWhere);
            //获取查询条件 关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled so the value stays inside the quoted pattern, e.g.
                // O'Brien becomes O''Brien; a null value becomes empty, giving the pattern '%%'.
                string keyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                // Key is a comma-separated list of column names, and the like tests are joined
                // with or, so a row passes if any column contains the value; Key
                // "RAWMATERIAL_NAME,SUPPLIER_NAME" with Value "steel" gives "RAWMATERIAL_NAME like
                // '%steel%' or SUPPLIER_NAME like '%steel%'".
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    strRowFilter += (strRowFilter == "" ? "" : " or ") + key + " like '%" + keyWordValue + "%'";
                }
            }
            // The filter is set only when a keyword produced one, leaving every row visible
            // otherwise.
            if (strRowFilter != "")
            {
                dtAPPLYDETAILList.DefaultView.RowFilter = strRowFilter;
            }
            //排序查询
            dtAPPLYDETAILList.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table, so the count and
            // paging below see only matching rows in sort order.
            dtAPPLYDETAILList = dtAPPLYDETAILList.DefaultView.ToTable();
            // Taken before paging, so the caller gets the number of all matches, not just the size
            // of the returned page.
            TotalCount = dtAPPLYDETAILList.Rows.Count;
            //分页
            dtAPPLYDETAILList = CommonHelper.GetDataTableWithPageSize(dtAPPLYDETAILList, searchModel.PageSize, searchModel.PageIndex);
            // Each row on the requested page becomes a separate new model.
            foreach (DataRow dr in dtAPPLYDETAILList.Rows)
            {
                APPLYDETAILModel modelAPPLYDETAIL = new APPLYDETAILModel();
                BindDataRowToModel(dr, modelAPPLYDETAIL);
                lsApplydetailModels.Add(modelAPPLYDETAIL);
            }
            return lsApplydetailModels;
        }

        /// <summary>
        /// 将查出的一行DataRow值绑定到申请单详细模型
        /// </summary>
        /// <param name="drAPPLYDETAIL">数据行</param>
        /// <param name="applydetailModel">与DataRow中字段一直的Model</param>
        public static void BindDataRowToModel(DataRow drAPPLYDETAIL, APPLYDETAILModel applydetailModel)
        {
            #region 对象列表字段赋值

            // Numeric columns are parsed only when their text is non-empty; a database null prints
            // as an empty string, so null columns leave the model property at its default instead
            // of being set.
            if(drAPPLYDETAIL["APPLYDETAIL_ID"].ToString() != "")
            {
                applydetailModel.APPLYDETAIL_ID = drAPPLYDETAIL["APPLYDETAIL_ID"].TryParseToInt(0);
            }  
            if(drAPPLYDETAIL["SENDRECPROINST_ID"].ToString() != "")
            {
                applydetailModel.SENDRECPROINST_ID = drAPPLYDETAIL["SENDRECPROINST_ID"].TryParseToInt(0);
            }  
            if(drAPPLYDETAIL["RAWMATERIAL_ID"].ToString() != "")
            {
                applydetailModel.RAWMATERIAL_ID = drAPPLYDETAIL["RAWMATERIAL_ID"].TryParseToInt(0);
            }  
            // Text columns are copied as their string form, so a null column becomes an empty
            // string rather than null.
            applydetailModel.RAWMATERIAL_NAME = drAPPLYDETAIL["RAWMATERIAL_NAME"].ToString();
            applydetailModel.RAWMATERIAL_CODE = drAPPLYDETAIL["RAWMATERIAL_CODE"].ToString();
            applydetailModel.RAWMATERIAL_BARCODE = drAPPLYDETAIL["RAWMATERIAL_BARCODE"].ToString();
            if(drAPPLYDETAIL["OPERATE_UNIT"].ToString() != "")
            {
                // OPERATE_UNIT is parsed as a short, unlike the other integer columns, which are
                // parsed as int.
                applydetailModel.OPERATE_UNIT = drAPPLYDETAIL["OPERATE_UNIT"].TryParseToShort(0);
            }  
            if(drAPPLYDETAIL["UNIT_COUNT"].ToString() != "")
            {
                applydetailModel.UNIT_COUNT = drAPPLYDETAIL["UNIT_COUNT"].TryParseToInt(0);
            }  
            if(drAPPLYDETAIL["OPERATE_COUNT"].ToString() != "")
            {
                // Quantities, prices and the tax column are parsed as double.
                applydetailModel.OPERATE_COUNT = drAPPLYDETAIL["OPERATE_COUNT"].TryParseToDouble(0);
            }  
            if(drAPPLYDETAIL["TOTAL_COUNT"].ToString() != "")
            {
                applydetailModel.TOTAL_COUNT = drAPPLYDETAIL["TOTAL_COUNT"].TryParseToDouble(0);
            }  
            if(drAPPLYDETAIL["PURCHASE_TAXPRICE"].ToString() != "")
            {
                applydetailModel.PURCHASE_TAXPRICE = drAPPLYDETAIL["PURCHASE_TAXPRICE"].TryParseToDouble(0);
            }  
            if(drAPPLYDETAIL["PURCHASE_PRICE"].ToString() != "")
            {
                applydetailModel.PURCHASE_PRICE = drAPPLYDETAIL["PURCHASE_PRICE"].TryParseToDouble(0);
            }  
            if(drAPPLYDETAIL["TOTAL_TAXPRICE"].ToString() != "")
            {
                applydetailModel.TOTAL_TAXPRICE = drAPPLYDETAIL["TOTAL_TAXPRICE"].TryParseToDouble(0);
            }  
            if(drAPPLYDETAIL["TOTAL_PRICE"].ToString() != "")
            {
                applydetailModel.TOTAL_PRICE = drAPPLYDETAIL["TOTAL_PRICE"].TryParseToDouble(0);
            }  
            if(drAPPLYDETAIL["RAWMATERIAL_MAXPRICE"].ToString() != "")
            {
                applydetailModel.RAWMATERIAL_MAXPRICE = drAPPLYDETAIL["RAWMATERIAL_MAXPRICE"].TryParseToDouble(0);
            }  
            if(drAPPLYDETAIL["RAWMATERIAL_MINPRICE"].ToString() != "")
            {
                applydetailModel.RAWMATERIAL_MINPRICE = drAPPLYDETAIL["RAWMATERIAL_MINPRICE"].TryParseToDouble(0);
            }  
            if(drAPPLYDETAIL["DUTY_PARAGRAPH"].ToString() != "")
            {
                applydetailModel.DUTY_PARAGRAPH = drAPPLYDETAIL["DUTY_PARAGRAPH"].TryParseToDouble(0);
            }  
            if(drAPPLYDETAIL["MATERIALFLOW"].ToString() != "")
            {
                applydetailModel.MATERIALFLOW = drAPPLYDETAIL["MATERIALFLOW"].TryParseToInt(0);
            }  
            if(drAPPLYDETAIL["SUPPLIER_ID"].ToString() != "")
            {
                applydetailModel.SUPPLIER_ID = drAPPLYDETAIL["SUPPLIER_ID"].TryParseToInt(0);
            }  
            applydetailModel.SUPPLIER_NAME = drAPPLYDETAIL["SUPPLIER_NAME"].ToString();
            if(drAPPLYDETAIL["RAWMATERIAL_TYPEID"].ToString() != "")
            {
                applydetailModel.RAWMATERIAL_TYPEID = drAPPLYDETAIL["RAWMATERIAL_TYPEID"].TryParseToInt(0);
            }  
            applydetailModel.APPLYDETAIL_DESC = drAPPLYDETAIL["APPLYDETAIL_DESC"].ToString();
            #endregion

        }

        /// <summary>
        /// 获取申请单明细详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="APPLYDETAILId"></param>
        /// <returns>申请单明细详情</returns>
        public static APPLYDETAILModel GetAPPLYDETAILDetail(Transaction transaction, int APPLYDETAILId)
        {
            APPLYDETAILModel modelAPPLYDETAIL = new APPLYDETAILModel();
            // The integer id is written straight into the condition, e.g. 42 gives "WHERE
            // APPLYDETAIL_ID = 42".
            string strWhere = "WHERE APPLYDETAIL_ID = " + APPLYDETAILId;
            DataTable dtAPPLYDETAILList = new SENDRECPROINST(transaction).ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_APPLYDETAIL " + strWhere);
            // When no row matches, the freshly created model is returned with default values, not
            // null.
            if (dtAPPLYDETAILList.Rows.Count > 0)
            {
                BindDataRowToModel(dtAPPLYDETAILList.Rows[0], modelAPPLYDETAIL);
            }
            return modelAPPLYDETAIL;
        }

        /// <summary>
        /// 新增/编辑共用该方法处理数据库增改，返回true操作成功，false操作失败
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="applydetailModel">数据模型</param>
        /// <returns>成功失败标识</returns>    
        public static bool SynchroAPPLYDETAIL(Transaction transaction, APPLYDETAILModel applydetailModel)
        {
            // Only the paths that reach the final return give true; a missing row returns false
            // earlier.
            bool isSynchroSuccess = true;
            string strSql;
            List<string> lsPrimaryKeyId = new List<string>();
            Dictionary<string, string> dicSpecialColumnStr = new Dictionary<string, string>();

            string strTableName = "SENDREC_STORAGE.T_APPLYDETAIL";
            string strPrimaryKeyName = "APPLYDETAIL_ID";
            string strSequenceName = "SEQ_APPLYDETAIL";

            SENDRECPROINST bll = new SENDRECPROINST(transaction);

            // A non-null id selects the update path and a null id the insert path.
            if (applydetailModel.APPLYDETAIL_ID != null)
            {
                //存在明细ID,并且库里面也存在该数据执行更新操作，否则返回失败
                string whereString = " WHERE APPLYDETAIL_ID = " + applydetailModel.APPLYDETAIL_ID;
                // Confirms the row exists before building an update statement for it.
                DataTable dataTable = bll.ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_APPLYDETAIL" + whereString);
                if (dataTable.Rows.Count > 0)
                {
                    // Passes 1 and the WHERE clause so the generated statement targets only this
                    // row.
                    strSql = OperationDataHelper<APPLYDETAILModel>.GetTableExcuteSQL(applydetailModel, 1, strTableName, strPrimaryKeyName, strSequenceName, dicSpecialColumnStr, lsPrimaryKeyId, whereString);
                }
                else
                {
                    // An id absent from the table writes nothing and reports failure.
                    return false;
                }
            }
            else
            {
                // Reads the next value of the sequence with a SELECT from DUAL, Oracle syntax.
                DataTable dataTable = bll.ExecuteDataTable(@"SELECT " + strSequenceName + ".NEXTVAL FROM DUAL");
                // The new id is stored on the caller's model before the SQL is built, so the
                // caller can read the inserted row's id after the call.
                applydetailModel.APPLYDETAIL_ID = dataTable.Rows[0][0].TryParseToInt(0);

                // Passes 0 and an empty condition, the insert counterpart of the update call
                // above.
                strSql = OperationDataHelper<APPLYDETAILModel>.GetTableExcuteSQL(applydetailModel, 0, strTableName, strPrimaryKeyName, strSequenceName, dicSpecialColumnStr, lsPrimaryKeyId, "");
            }
            // Runs the statement on the caller's transaction; this method neither commits nor
            // rolls it back.
            bll.ExecuteNonQuery(strSql);

            return isSynchroSuccess;
        }

        /// <summary>
        /// 删除申请单明细
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="APPLYDETAILId">申请单明细ID</param>
        /// <returns>删除结果</returns>  
        public static bool DeleteAPPLYDETAIL(Transaction transaction, int? APPLYDETAILId)
        {
            bool deleteResult = false;
            return deleteResult;
        }
    }
}
