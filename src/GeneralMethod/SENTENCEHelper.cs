/*
 * Reads, pages, inserts, updates and soft-deletes rows of PLATFORM_DASHBOARD.T_SENTENCE, mapping
 * each row to a SENTENCEModel. The list query first narrows rows with a SQL WHERE clause built
 * from the search parameters. Keyword filtering, sorting and paging then happen in memory on the
 * DataTable, so TotalCount counts rows after keyword filtering but before paging. Both read paths
 * share BindDataRowToModel for mapping, and every database call goes through a CATERINGGROSSMARGIN
 * built on the caller's Transaction.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 实用句子的SENTENCEHelper类
    /// </summary>
    public class SENTENCEHelper
    {
        #region 方法

        #region  查询实用句子（新）

        /// <summary>
        /// 获取获取实用句子。
        /// <param name="transaction">当前数据请求的Transaction</param>
        /// <param name="TotalCount">返回数据总数</param>
        /// <param name="searchModel">查询参数实体</param>
        /// <returns>返回实用句子List</returns>
        public static List<SENTENCEModel> GetSENTENCEList(Transaction transaction, ref int TotalCount, SearchModel<SENTENCEModel> searchModel)
        {
            List<SENTENCEModel> sentenceList = new List<SENTENCEModel>();

            string whereSql = "";
            string sentenceKeySql = "";

            #region 条件参数
            if (searchModel.SearchParameter != null)
            {
                // The two date-range properties are excluded from the generic clause because they
                // are added separately below as a range on OPERATE_DATE.
                whereSql = OperationDataHelper<SENTENCEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "OPERATE_DATE_Start", "OPERATE_DATE_End" });
                // GetWhereSQL returns only the conditions, so the WHERE keyword is added here only
                // when at least one condition exists.
                if (whereSql != "")
                    whereSql = " WHERE " + whereSql;
                // Only the text before the first space is kept, so any time part is dropped and
                // the lower bound is midnight of that day in YYYY/MM/DD form.
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_Start.Split(new char[] { ' ' })[0].Replace("'", "''") + "','YYYY/MM/DD')";
                // Adding 1 to the end date and comparing with < makes the end day inclusive,
                // because every time on that day is earlier than midnight of the next day.
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_End.Split(new char[] { ' ' })[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
            }

            #endregion 条件参数

            // The SQL filter only narrows rows; keyword matching, sorting and paging are all done
            // afterwards on this in-memory table.
            DataTable dtSENTENCE = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_SENTENCE" + whereSql);

            #region 关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma-separated list of column names. Each name becomes "column
                // like '%value%'" and the terms are joined with OR, so a row matches when any
                // listed column contains the value. A null Value becomes an empty string through +
                // "".
                foreach (string sentenceKey in searchModel.keyWord.Key.Split(','))
                {
                    sentenceKeySql += (sentenceKeySql == "" ? "" : " or ") + sentenceKey +
                        " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }
            if (sentenceKeySql != "")
            {
                dtSENTENCE.DefaultView.RowFilter = sentenceKeySql;
            }
            #endregion
            // The sort is set on the view, and ToTable materialises the filtered and sorted rows,
            // so the count and the paging both see the final order.
            dtSENTENCE.DefaultView.Sort = searchModel.SortStr;
            dtSENTENCE = dtSENTENCE.DefaultView.ToTable();
            // TotalCount is taken before paging, so it holds the full match count rather than the
            // size of one page.
            TotalCount = dtSENTENCE.Rows.Count;

            // Only the requested page is turned into models in the loop below.
            dtSENTENCE = CommonHelper.GetDataTableWithPageSize(dtSENTENCE, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dtSENTENCE.Rows)
            {
                SENTENCEModel sentenceModel = new SENTENCEModel();
                BindDataRowToModel(dr, sentenceModel);
                sentenceList.Add(sentenceModel);
            }
            return sentenceList;
        }

        /// <summary>
        /// 将DataRow绑定到Model
        /// </summary>
        /// <param name="drSENTENCE">获取实用句子内容的DataRow</param>
        /// <param name="sentenceModel">实用句子Model</param>
        public static void BindDataRowToModel(DataRow drSENTENCE, SENTENCEModel sentenceModel)
        {
            // Numeric fields are assigned only when the column text is non-empty, and otherwise
            // keep the model's default. Text columns are copied with ToString, so a DBNull value
            // becomes an empty string.
            if (drSENTENCE["SENTENCE_ID"].ToString() != "")
                sentenceModel.SENTENCE_ID = drSENTENCE["SENTENCE_ID"].TryParseToInt();
            if (drSENTENCE["SENTENCE_TYPE"].ToString() != "")
                sentenceModel.SENTENCE_TYPE = drSENTENCE["SENTENCE_TYPE"].TryParseToShort();
            sentenceModel.SENTENCE_CONTENT = drSENTENCE["SENTENCE_CONTENT"].ToString();
            sentenceModel.SENTENCE_RESULT = drSENTENCE["SENTENCE_RESULT"].ToString();
            if (drSENTENCE["SENTENCE_STATE"].ToString() != "")
                sentenceModel.SENTENCE_STATE = drSENTENCE["SENTENCE_STATE"].TryParseToShort();
            if (drSENTENCE["STAFF_ID"].ToString() != "")
                sentenceModel.STAFF_ID = drSENTENCE["STAFF_ID"].TryParseToInt();
            sentenceModel.STAFF_NAME = drSENTENCE["STAFF_NAME"].ToString();
            // OPERATE_DATE keeps the column's string form and is set only when that text is not
            // blank.
            if (!string.IsNullOrWhiteSpace(drSENTENCE["OPERATE_DATE"].ToString()))
            {
                sentenceModel.OPERATE_DATE = drSENTENCE["OPERATE_DATE"].ToString();
            }
            sentenceModel.DIALOG_CODE = drSENTENCE["DIALOG_CODE"].ToString();
            sentenceModel.SERVERPART_ID = drSENTENCE["SERVERPART_ID"].ToString();
            sentenceModel.ANALYSISRULE_ID = drSENTENCE["ANALYSISRULE_ID"].ToString();
        }

        #endregion

        #region  获取实用句子详情（新）

        /// <summary>
        /// 根据实用句子Id获取实用句子详情
        /// </summary>
        /// <param name="transaction">当前数据请求的Transaction</param>
        /// <param name="SENTENCEId">实用句子Id</param>
        /// <returns>返回实用句子详情</returns>
        public static SENTENCEModel GetSENTENCEDetail(Transaction transaction, int SENTENCEId)
        {
            SENTENCEModel sentenceModel = new SENTENCEModel();
            // When no row matches, an empty model with default values is returned rather than
            // null.
            string whereSql = "WHERE SENTENCE_ID = " + SENTENCEId;
            DataTable dtSENTENCE = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_SENTENCE " + whereSql);
            if (dtSENTENCE.Rows.Count > 0)
            {
                //设置实用句子基本信息
                BindDataRowToModel(dtSENTENCE.Rows[0], sentenceModel);
            }
            return sentenceModel;
        }

        #endregion

        #region  新增实用句子

        /// <summary>
        /// 操作实用句子。
        /// <param name="transaction">当前数据请求的Transaction</param>
        /// <param name="sentenceModel">实用句子对象</param>
        /// <returns>返回操作实用句子是否成功</returns>
        public static bool SynchroSENTENCE(Transaction transaction, SENTENCEModel sentenceModel)
        {
            bool result = true;

            #region 数据处理
            string excuteSQL;
            // removeFileds lists model properties that are not table columns and must be left out
            // of the generated SQL.
            List<string> removeFileds = new List<string>();
            Dictionary<string, string> fieldAsSqls = new Dictionary<string, string>();
            string tableName = "PLATFORM_DASHBOARD.T_SENTENCE";
            string Keyfields = "SENTENCE_ID";
            string seq = "SEQ_SENTENCE";
            CATERINGGROSSMARGIN sentenceBll = new CATERINGGROSSMARGIN(transaction);

            removeFileds.Add("OPERATE_DATE_Start");
            removeFileds.Add("OPERATE_DATE_End");

            // fieldAsSqls supplies raw SQL expressions for columns. OPERATE_DATE is wrapped in
            // TO_DATE with a time part, or set to NULL when blank.
            if (!string.IsNullOrWhiteSpace(sentenceModel.OPERATE_DATE))
            {
                fieldAsSqls.Add("OPERATE_DATE", "TO_DATE('" + sentenceModel.OPERATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                fieldAsSqls.Add("OPERATE_DATE", "NULL");
            }
            // A blank DIALOG_CODE is given a new GUID string before the SQL is built, so both an
            // insert and an update store a non-empty code.
            if (string.IsNullOrWhiteSpace(sentenceModel.DIALOG_CODE))
            {
                sentenceModel.DIALOG_CODE = Guid.NewGuid().ToString();
            }
            //实用句子Id真实存在，则进入修改执行，否则添加
            if (sentenceModel.SENTENCE_ID != null)
            {
                // Update path: a row with this id must already exist. Mode 1 builds an UPDATE
                // using this WHERE clause, and a missing row returns false without writing
                // anything.
                string whereSql = " WHERE SENTENCE_ID = " + sentenceModel.SENTENCE_ID;
                if (sentenceBll.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_SENTENCE" + whereSql).Rows.Count > 0)
                {
                    excuteSQL = OperationDataHelper<SENTENCEModel>.GetTableExcuteSQL(sentenceModel, 1, tableName, Keyfields, seq, fieldAsSqls, removeFileds, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //增加情况
                DataTable sentenceDt = sentenceBll.ExecuteDataTable("SELECT " + seq + ".NEXTVAL FROM DUAL");
                // Insert path: the next SEQ_SENTENCE value is stored on the model first, so the
                // caller's model carries the new id after the call. Mode 0 then builds the INSERT.
                sentenceModel.SENTENCE_ID = sentenceDt.Rows[0][0].TryParseToInt();
                excuteSQL = OperationDataHelper<SENTENCEModel>.GetTableExcuteSQL(sentenceModel, 0, tableName, Keyfields, seq, fieldAsSqls, removeFileds);
            }

            #endregion 数据处理

            #region 数据执行

            // Result is still true whenever execution reaches this point; the return value does
            // not reflect how many rows were affected.
            sentenceBll.ExecuteNonQuery(excuteSQL);

            #endregion 数据执行

            return result;
        }

        #endregion 新增

        #region  删除实用句子

        /// <summary>
        /// Soft delete that sets SENTENCE_STATE to 0 instead of removing the row. It returns true
        /// only when an id is given and at least one row was updated.
        /// </summary>
        public static bool DeleteSENTENCE(Transaction transaction, int? SENTENCEId)
        {

            bool result = false;
            //修改实用句子的状态
            if (SENTENCEId.HasValue == true)
            {
                string excuteSQL = "UPDATE PLATFORM_DASHBOARD.T_SENTENCE SET SENTENCE_STATE = 0 WHERE SENTENCE_ID = " + SENTENCEId;
                if (new CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(excuteSQL) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion
        #endregion
    }
}
