/*
 * Reads, saves and deletes rows of HIGHWAY_SELLDATA.T_SUPPLEMENT, keyed by SELLDATA_ID, and maps
 * each row onto a SUPPLEMENTDetailModel. The list method puts the search-parameter condition into
 * SQL, then filters by keyword, sorts and pages in memory on the returned DataTable. Both the list
 * and detail reads share BindDataRowToModel for the row-to-model mapping. The save method updates
 * when the model carries a SELLDATA_ID and inserts with a sequence-generated key when it does not.
 * Every method works inside the Transaction the caller passes in.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helper with no fields, so calls share no state apart from the caller's transaction.
    /// </summary>
    public class SUPPLEMENTHelper
    {
        #region 列表
        /// <summary>
        /// 获取列表集合
        /// </summary>
        /// <param name="transaction">数据库连接</param>
        /// <param name="TotalCount">返回，总计</param>
        /// <param name="searchModel">查询条件集合对象</param>
        /// <returns></returns>
        public static List<SUPPLEMENTDetailModel> GetSUPPLEMENTList(Transaction transaction, ref int TotalCount, SearchModel<SUPPLEMENTDetailModel> searchModel)
        {
            List<SUPPLEMENTDetailModel> starList = new List<SUPPLEMENTDetailModel>();

            //条件处理语句
            string sqlWhere = "";
            //条件处理语句
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL turns the parameter object into condition text, and an empty result
                // means no condition, so the WHERE keyword is only added when there is something
                // after it.
                sqlWhere = OperationDataHelper<SUPPLEMENTDetailModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (sqlWhere != "")
                {
                    sqlWhere = " WHERE " + sqlWhere;
                }
            }

            // Only the search-parameter condition is applied in SQL, through an ENDACCOUNT object
            // bound to the transaction, and keyword filtering, sorting and paging all happen
            // afterwards on the returned rows.
            DataTable dt = ((ENDACCOUNT)(new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction)))
                .ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_SUPPLEMENT" + sqlWhere);

            //keyWord检索字符串
            string keySearchStr = "";
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma-separated list of column names, each becoming a LIKE
                // clause joined with OR; for example Key "SHOPNAME,COMMODITY_NAME" with Value
                // "tea" gives "SHOPNAME like '%tea%' or COMMODITY_NAME like '%tea%'".
                string[] keyArrStr = searchModel.keyWord.Key.Split(',');
                // A null Value is treated as empty text, and single quotes are doubled so the
                // value stays inside the quoted literal of the filter expression.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string item in keyArrStr)
                {
                    keySearchStr += (keySearchStr == "" ? "" : " or ") + item + " like '%" + keyValue + "%'";
                }
            }
            if (keySearchStr != "")
            {
                // RowFilter uses DataColumn expression syntax rather than SQL, so each name in Key
                // has to be a column of the returned table.
                dt.DefaultView.RowFilter = keySearchStr;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered, sorted view so that the count and the paging
            // below both see the filtered rows in sorted order.
            dt = dt.DefaultView.ToTable();

            // TotalCount is taken after filtering but before paging, so it is the full number of
            // matches, not the page size.
            TotalCount = dt.Rows.Count;

            // Only the rows of the table returned for PageSize and PageIndex are mapped into
            // models.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                SUPPLEMENTDetailModel supplementModel = new SUPPLEMENTDetailModel();
                BindDataRowToModel(dr, supplementModel);
                starList.Add(supplementModel);
            }

            return starList;
        }

        /// <summary>
        /// dr对象绑定到DetailModel
        /// </summary>
        /// <param name="drSUPPLEMENT"></param>
        /// <param name="supplementModel"></param>
        public static void BindDataRowToModel(DataRow drSUPPLEMENT, SUPPLEMENTDetailModel supplementModel)
        {
            // Numeric columns are parsed only when their text is non-empty, so a DBNull cell
            // (whose ToString is "") leaves the model property at its default, while string
            // columns are copied directly and DBNull becomes "".
            if (drSUPPLEMENT["SERVERPART_ID"].ToString() != "")
            {
                supplementModel.SERVERPART_ID = drSUPPLEMENT["SERVERPART_ID"].TryParseToInt();
            }
            supplementModel.SERVERPARTCODE = drSUPPLEMENT["SERVERPARTCODE"].ToString();
            supplementModel.SERVERPART_NAME = drSUPPLEMENT["SERVERPART_NAME"].ToString();
            supplementModel.SHOPCODE = drSUPPLEMENT["SHOPCODE"].ToString();
            supplementModel.SHOPNAME = drSUPPLEMENT["SHOPNAME"].ToString();
            supplementModel.MACHINECODE = drSUPPLEMENT["MACHINECODE"].ToString();
            supplementModel.TICKETCODE = drSUPPLEMENT["TICKETCODE"].ToString();

            if (drSUPPLEMENT["SELLDATA_DATE"].ToString() != "")
            {
                // Dates are kept as the cell's ToString text rather than a DateTime, and
                // SynchroSUPPLEMENT hands these strings back to TO_DATE with the pattern
                // YYYY/MM/DD HH24:MI:SS.
                supplementModel.SELLDATA_DATE = drSUPPLEMENT["SELLDATA_DATE"].ToString();
            }

            if (drSUPPLEMENT["SELLCOUNT"].ToString() != "")
            {
                supplementModel.SELLCOUNT = drSUPPLEMENT["SELLCOUNT"].TryParseToDouble();
            }
            if (drSUPPLEMENT["SELLPRICE"].ToString() != "")
            {
                supplementModel.SELLPRICE = drSUPPLEMENT["SELLPRICE"].TryParseToDouble();
            }
            if (drSUPPLEMENT["FACTAMOUNT"].ToString() != "")
            {
                supplementModel.FACTAMOUNT = drSUPPLEMENT["FACTAMOUNT"].TryParseToDouble();
            }
            if (drSUPPLEMENT["SELLDATA_ID"].ToString() != "")
            {
                supplementModel.SELLDATA_ID = drSUPPLEMENT["SELLDATA_ID"].TryParseToInt();
            }

            if (drSUPPLEMENT["COMMODITY_ID"].ToString() != "")
            {
                supplementModel.COMMODITY_ID = drSUPPLEMENT["COMMODITY_ID"].TryParseToInt();
            }
            if (drSUPPLEMENT["PROVINCE_CODE"].ToString() != "")
            {
                supplementModel.PROVINCE_CODE = drSUPPLEMENT["PROVINCE_CODE"].TryParseToInt();
            }

            supplementModel.COMMODITY_TYPE = drSUPPLEMENT["COMMODITY_TYPE"].ToString();
            supplementModel.COMMODITY_CODE = drSUPPLEMENT["COMMODITY_CODE"].ToString();
            supplementModel.COMMODITY_NAME = drSUPPLEMENT["COMMODITY_NAME"].ToString();
            supplementModel.COMMODITY_BARCODE = drSUPPLEMENT["COMMODITY_BARCODE"].ToString();

            if (drSUPPLEMENT["COMMODITY_STATE"].ToString() != "")
            {
                supplementModel.COMMODITY_STATE = drSUPPLEMENT["COMMODITY_STATE"].TryParseToInt();
            }
            supplementModel.COMMODITY_DESC = drSUPPLEMENT["COMMODITY_DESC"].ToString();

            if (drSUPPLEMENT["BUSINESSTYPE"].ToString() != "")
            {
                supplementModel.BUSINESSTYPE = drSUPPLEMENT["BUSINESSTYPE"].TryParseToInt();
            }

            supplementModel.WORKER_NAME = drSUPPLEMENT["WORKER_NAME"].ToString();
            supplementModel.WORKERCODE = drSUPPLEMENT["WORKERCODE"].ToString();
            if (drSUPPLEMENT["OFFPRICE"].ToString() != "")
            {
                supplementModel.OFFPRICE = drSUPPLEMENT["OFFPRICE"].TryParseToDouble();
            }
            if (drSUPPLEMENT["LINENUM"].ToString() != "")
            {
                // LINENUM, VALID and OPERATE_TYPE are parsed as short while the other integer
                // columns are parsed as int.
                supplementModel.LINENUM = drSUPPLEMENT["LINENUM"].TryParseToShort();
            }
            if (drSUPPLEMENT["OPERATE_DATE"].ToString() != "")
            {
                supplementModel.OPERATE_DATE = drSUPPLEMENT["OPERATE_DATE"].ToString();
            }
            if (drSUPPLEMENT["VALID"].ToString() != "")
            {
                supplementModel.VALID = drSUPPLEMENT["VALID"].TryParseToShort();
            }
            supplementModel.SELLDESC = drSUPPLEMENT["SELLDESC"].ToString();
            if (drSUPPLEMENT["OPERATE_TYPE"].ToString() != "")
            {
                supplementModel.OPERATE_TYPE = drSUPPLEMENT["OPERATE_TYPE"].TryParseToShort();
            }
        }
        #endregion


        #region 获取详细数据
        /// <summary>
        /// 获取详细数据
        /// </summary>
        /// <param name="transaction">数据库连接</param>
        /// <param name="SUPPLEMENTId">传入的SELLDATA_ID</param>
        /// <returns></returns>
        public static SUPPLEMENTDetailModel GetSUPPLEMENTDetail(Transaction transaction, int SUPPLEMENTId)
        {
            // The id is an int, so the concatenated condition holds only digits and an optional
            // minus sign.
            string strWhere = "WHERE SELLDATA_ID = " + SUPPLEMENTId.ToString();

            // A new model is returned even when no row matches, so callers get an empty model
            // rather than null and should check its properties.
            SUPPLEMENTDetailModel supplementModel = new SUPPLEMENTDetailModel();

            DataTable dt = ((ENDACCOUNT)(new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction)))
                .ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_SUPPLEMENT " + strWhere);
            //判断数据是否存在，存在则填充
            if (dt.Rows.Count > 0)
            {
                // Only the first row is mapped.
                BindDataRowToModel(dt.Rows[0], supplementModel);
            }
            return supplementModel;
        }
        #endregion

        #region 新增\修改
        /// <summary>
        /// 新增、修改方案
        /// </summary>
        /// <param name="transaction">数据库连接</param>
        /// <param name="supplementModel">销售数据对象</param>
        /// <returns></returns>
        public static bool SynchroSUPPLEMENT(Transaction transaction,
            SUPPLEMENTDetailModel supplementModel)
        {
            bool flag = true;

            string sql;

            // The encrypted-column list is passed empty, and dicCmd maps column names to raw SQL
            // expressions that GetTableExcuteSQL receives alongside the model.
            List<string> listIsEncrypt = new List<string>();//加密字段集合
            Dictionary<string, string> dicCmd = new Dictionary<string, string>();//其他类型字段集合

            string tableOrViewName = "HIGHWAY_SELLDATA.T_SUPPLEMENT";//目标表
            string pkColumnName = "SELLDATA_ID";//表主键
            string sequenceName = "SEQ_SUPPLEMENT";//表主键序列

            ENDACCOUNT data = new ENDACCOUNT(transaction);

            if (!string.IsNullOrWhiteSpace(supplementModel.SELLDATA_DATE))
            {
                // Non-blank dates become a TO_DATE call with quotes doubled, and blank ones write
                // NULL explicitly.
                dicCmd.Add("SELLDATA_DATE", "TO_DATE('" + supplementModel.SELLDATA_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                dicCmd.Add("SELLDATA_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(supplementModel.OPERATE_DATE))
            {
                dicCmd.Add("OPERATE_DATE", "TO_DATE('" + supplementModel.OPERATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                dicCmd.Add("OPERATE_DATE", "NULL");
            }

            //数据是否存在
            if (supplementModel.SELLDATA_ID.HasValue)
            {
                string strWhere = " WHERE SELLDATA_ID = " + supplementModel.SELLDATA_ID.ToString();
                DataTable dt = data.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_SUPPLEMENT" + strWhere);
                if (dt.Rows.Count > 0)
                {
                    // Mode 1 with strWhere is passed for an existing row; when the id is given but
                    // no row has it, the method returns false without writing and does not insert
                    // under that id.
                    sql = OperationDataHelper<SUPPLEMENTDetailModel>.GetTableExcuteSQL(supplementModel, 1, tableOrViewName, pkColumnName, sequenceName, dicCmd, listIsEncrypt, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A new key is drawn from the Oracle sequence SEQ_SUPPLEMENT through DUAL and
                // stored on the model before the mode 0 statement is built, so the caller's model
                // holds the new id after the call.
                DataTable dt = data.ExecuteDataTable("SELECT " + sequenceName + ".NEXTVAL FROM DUAL");
                supplementModel.SELLDATA_ID = ((DataRow)dt.Rows[0])[0].TryParseToInt();
                sql = OperationDataHelper<SUPPLEMENTDetailModel>.GetTableExcuteSQL(supplementModel, 0, tableOrViewName, pkColumnName, sequenceName, dicCmd, listIsEncrypt);
            }

            // The method returns true once the statement has been executed; false comes only from
            // the missing-row branch.
            data.ExecuteNonQuery(sql);
            return flag;
        }
        #endregion

        #region 删除

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="transaction">数据库连接</param>
        /// <param name="SUPPLEMENTId">传入的SELLDATA_ID</param>
        /// <returns></returns>
        public static bool DeleteSUPPLEMENT(Transaction transaction, int? SUPPLEMENTId)
        {
            bool flag = false;
            // A null id returns false without touching the database.
            if (SUPPLEMENTId.HasValue)
            {
                SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT dbSUPPLEMENT = new SuperMap.RealEstate.HighWay.SellData.Business.SUPPLEMENT(transaction);

                dbSUPPLEMENT.SELLDATA_ID = SUPPLEMENTId;

                // Select looks the row up by the SELLDATA_ID set above, and Delete runs and true
                // is returned only when Select reports success; otherwise the result stays false.
                if (dbSUPPLEMENT.Select())
                {
                    dbSUPPLEMENT.Delete();
                    flag = true;
                }
            }
            return flag;
        }
        #endregion
    }
}
