/*
 * Reads, writes and logically deletes rows of SELLER_STORAGE.T_RTBID_SUPPLIER through a
 * SELLERPROINST built on the caller's transaction. The list query builds its WHERE clause in SQL,
 * then filters by keyword, sorts and pages in memory, and maps rows with BindDataRowToModel. Both
 * single-row lookups use the same mapping: one by primary key, one by the BID_ID and SUPPLIER_ID
 * pair. The sync method turns the text operate date into an Oracle TO_DATE expression. It then
 * updates an existing row or inserts one under a new SEQ_RTBID_SUPPLIER value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HZQR.Common;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System.Data;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers only; each method builds its own SELLERPROINST from the Transaction it is
    /// given.
    /// </summary>
    public class RTBIDSUPPLIERHelper
    {
        /// <summary>
        /// 获取RTBID_SUPPLIER【拍卖到供应商管理】
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<RTBIDSUPPLIERModel> GetRTBID_SUPPLIERList(Transaction transaction, ref int TotalCount, SearchModel<RTBIDSUPPLIERModel> searchModel)
        {
            List<RTBIDSUPPLIERModel> list = new List<RTBIDSUPPLIERModel>();
            string WhereSQL = "";
            string KeyWordWhere = "";
            if (searchModel.SearchParameter != null)
            {
                string _where = "";
                // RTBID_SUPPLIER_IDS is named in the array handed to GetWhereSQL and becomes an IN
                // clause below instead. The helper's result gets the WHERE keyword prefixed here.
                WhereSQL = OperationDataHelper<RTBIDSUPPLIERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, _where, new string[] { "RTBID_SUPPLIER_IDS" });
                if (WhereSQL != "")
                {
                    WhereSQL = " WHERE " + WhereSQL;
                }
                if (searchModel.SearchParameter.RTBID_SUPPLIER_IDS.TryParseToString() != "")
                {
                    // Uses WHERE or AND depending on whether a condition already exists. Example:
                    // "3,4, z" adds RTBID_SUPPLIER_ID IN (3,4).
                    WhereSQL = WhereSQL + (WhereSQL == "" ? " WHERE " : " AND ") + "RTBID_SUPPLIER_ID IN (" + GetSafeIdList(searchModel.SearchParameter.RTBID_SUPPLIER_IDS.TryParseToString()) + ")";
                }
            }

            SELLERPROINST cInst = new SELLERPROINST(transaction);
            
            // No space is added before WhereSQL because every non-empty value built above starts
            // with " WHERE ".
            DataTable dtRTBID_SUPPLIER = cInst.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_RTBID_SUPPLIER" + WhereSQL);

            //判断关键词Key是否为空
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyArray = searchModel.keyWord.Key.Split(',');
                foreach (string key in keyArray)
                {
                    // Each comma-separated column in Key gets one LIKE test on the same value, and
                    // the tests are joined with "or". Single quotes in the value are doubled.
                    // Example: Key "BID_ID,SUPPLIER_ID" with Value "7" gives BID_ID like '%7%' or
                    // SUPPLIER_ID like '%7%'.
                    KeyWordWhere += (KeyWordWhere == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (KeyWordWhere != "")
            {
                dtRTBID_SUPPLIER.DefaultView.RowFilter = KeyWordWhere;
            }
            //将DataTable 排序
            dtRTBID_SUPPLIER.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies out the filtered, sorted view, so counting and paging act on exactly
            // those rows in that order.
            dtRTBID_SUPPLIER = dtRTBID_SUPPLIER.DefaultView.ToTable();

            //分页
            TotalCount = dtRTBID_SUPPLIER.Rows.Count;
            // TotalCount was read just before this from the whole filtered table, so it counts
            // every match rather than one page.
            dtRTBID_SUPPLIER = CommonHelper.GetDataTableWithPageSize(dtRTBID_SUPPLIER, searchModel.PageSize, searchModel.PageIndex);
            //将DataTable数据添加到Model中
            foreach (DataRow drRTBID_SUPPLIER in dtRTBID_SUPPLIER.Rows)
            {
                RTBIDSUPPLIERModel rtbid_supplierModel = new RTBIDSUPPLIERModel();
                BindDataRowToModel(drRTBID_SUPPLIER, rtbid_supplierModel);
                list.Add(rtbid_supplierModel);
            }
            return list;
        }

        /// <summary>
        /// 只保留逗号分隔的数字ID
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            long id;
            // Trims each comma-separated piece and keeps only those that parse as a long. Example:
            // "8, q ,9" yields "8,9", and input with no numeric piece yields an empty string.
            return string.Join(",", ids.Split(',').Select(s => s.Trim()).Where(s => long.TryParse(s, out id)));
        }


        /// <summary>
        /// 将DataRow数据转换为Model数据【拍卖到供应商管理】
        /// </summary>
        /// <param name="drRTBID_SUPPLIER"></param>
        /// <param name="rtbid_supplierModel"></param>
        public static void BindDataRowToModel(DataRow drRTBID_SUPPLIER, RTBIDSUPPLIERModel rtbid_supplierModel)
        {
            // Numeric columns are set only when the cell's text is non-empty, so a DBNull cell,
            // which prints as an empty string, leaves the model property unchanged.
            if (drRTBID_SUPPLIER["RTBID_SUPPLIER_ID"].ToString() != "")
            {
                rtbid_supplierModel.RTBID_SUPPLIER_ID = drRTBID_SUPPLIER["RTBID_SUPPLIER_ID"].TryParseToInt();;
            }
            if (drRTBID_SUPPLIER["BID_ID"].ToString() != "")
            {
                rtbid_supplierModel.BID_ID = drRTBID_SUPPLIER["BID_ID"].TryParseToInt();;
            }
            if (drRTBID_SUPPLIER["SUPPLIER_ID"].ToString() != "")
            {
                rtbid_supplierModel.SUPPLIER_ID = drRTBID_SUPPLIER["SUPPLIER_ID"].TryParseToInt();;
            }
            if (drRTBID_SUPPLIER["RTBID_SUPPLIER_STATE"].ToString() != "")
            {
                rtbid_supplierModel.RTBID_SUPPLIER_STATE = drRTBID_SUPPLIER["RTBID_SUPPLIER_STATE"].TryParseToInt();;
            }
            // The operate date stays as the provider's text form of the cell. Unlike the numeric
            // checks above, a whitespace-only value is also skipped.
            if (!string.IsNullOrWhiteSpace(drRTBID_SUPPLIER["RTBID_SUPPLIER_OPERATEDATE"].ToString()))
            {
                rtbid_supplierModel.RTBID_SUPPLIER_OPERATEDATE = drRTBID_SUPPLIER["RTBID_SUPPLIER_OPERATEDATE"].ToString();
            }
        }


        /// <summary>
        /// 获取单条拍卖到供应商管理信息的信息【拍卖到供应商管理】
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RTBID_SUPPLIERId"></param>
        /// <returns></returns>
        public static RTBIDSUPPLIERModel GetRTBID_SUPPLIERDetail(Transaction transaction, int RTBID_SUPPLIERId)
        {
            RTBIDSUPPLIERModel rtbid_supplierModel = new RTBIDSUPPLIERModel();
            string WhereSQL = "WHERE RTBID_SUPPLIER_ID = " + RTBID_SUPPLIERId.ToString();
            SELLERPROINST cInst = new SELLERPROINST(transaction);
            DataTable dtRTBID_SUPPLIER = cInst.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_RTBID_SUPPLIER " + WhereSQL);
            // A miss returns the new, unpopulated model rather than null.
            if (dtRTBID_SUPPLIER.Rows.Count > 0)
            {
                //将DataRow数据转换为Model数据
                BindDataRowToModel(dtRTBID_SUPPLIER.Rows[0], rtbid_supplierModel);
            }
            return rtbid_supplierModel;
        }

        /// <summary>
        /// 同步RTBID_SUPPLIER【拍卖到供应商管理】
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="rtbid_supplierModel"></param>
        /// <returns></returns>
        public static bool SynchroRTBID_SUPPLIER(Transaction transaction, RTBIDSUPPLIERModel rtbid_supplierModel)
        {
            //定义变量
            bool flag = true;
            string ExeSQL;
            List<string> IgnoreColumnNames = new List<string>();//需要忽略的表的列名
            Dictionary<string, string> dicZS_SpecialValue = new Dictionary<string, string>();//需要特殊处理的值
            string TableName = "SELLER_STORAGE.T_RTBID_SUPPLIER";
            string PrimaryKeyColumnName = "RTBID_SUPPLIER_ID";
            string SeqName = "SEQ_RTBID_SUPPLIER";
            SELLERPROINST cInst = new SELLERPROINST(transaction);
            // RTBID_SUPPLIER_IDS serves only the list search and is passed to the SQL generator as
            // a column to skip.
            IgnoreColumnNames.Add("RTBID_SUPPLIER_IDS");
            if (!string.IsNullOrWhiteSpace(rtbid_supplierModel.RTBID_SUPPLIER_OPERATEDATE))
            {
                // The text date is wrapped in TO_DATE with the 'YYYY/MM/DD HH24:MI:SS' format, so
                // it must arrive in that layout. Single quotes are doubled before it is embedded
                // in the SQL.
                dicZS_SpecialValue.Add("RTBID_SUPPLIER_OPERATEDATE", "TO_DATE('" + rtbid_supplierModel.RTBID_SUPPLIER_OPERATEDATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                // A blank date is handed to the generator as the SQL literal NULL instead of a
                // TO_DATE call on empty text.
                dicZS_SpecialValue.Add("RTBID_SUPPLIER_OPERATEDATE", "NULL");
            }
            if (rtbid_supplierModel.RTBID_SUPPLIER_ID.HasValue)//如果RTBID_SUPPLIER_ID有值，说明需要进行修改更新
            {
                string Where = " WHERE RTBID_SUPPLIER_ID = " + rtbid_supplierModel.RTBID_SUPPLIER_ID.ToString();
                //判断表中是否已经存在要更新的数据
                DataTable dt = cInst.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_RTBID_SUPPLIER" + Where);
                if (dt.Rows.Count <= 0)
                {
                    // An update was asked for an ID that has no row, so nothing runs and false is
                    // returned.
                    return false;
                }
                ExeSQL = OperationDataHelper<RTBIDSUPPLIERModel>.GetTableExcuteSQL(rtbid_supplierModel, 1, TableName, PrimaryKeyColumnName, SeqName, dicZS_SpecialValue, IgnoreColumnNames, Where);
            }
            else
            {
                DataTable dt = cInst.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL");
                // The sequence value becomes the new key and is written back into the caller's
                // model, which then carries the inserted row's ID.
                rtbid_supplierModel.RTBID_SUPPLIER_ID = dt.Rows[0][0].TryParseToInt();//获取序列值，并赋值给RTBID_SUPPLIER_ID
                ExeSQL = OperationDataHelper<RTBIDSUPPLIERModel>.GetTableExcuteSQL(rtbid_supplierModel, 0, TableName, PrimaryKeyColumnName, SeqName, dicZS_SpecialValue, IgnoreColumnNames);
            }
            cInst.ExecuteNonQuery(ExeSQL);
            // flag is never changed, so reaching this line always reports true. Errors from the
            // executes are not caught here.
            return flag;
        }

        /// <summary>
        /// 删除RTBID_SUPPLIER【拍卖到供应商管理】
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RTBID_SUPPLIERId"></param>
        /// <returns></returns>
        public static bool DeleteRTBID_SUPPLIER(Transaction transaction, int? RTBID_SUPPLIERId)
        {
            bool flag = false;
            if (RTBID_SUPPLIERId != null)
            {
                // Deletion is logical: RTBID_SUPPLIER_STATE is set to 0 and the row stays. Both a
                // null ID and an ID matching no row return false.
                string DeleteSQL = "UPDATE SELLER_STORAGE.T_RTBID_SUPPLIER SET RTBID_SUPPLIER_STATE = 0 WHERE RTBID_SUPPLIER_ID = " + RTBID_SUPPLIERId;
                SELLERPROINST cInst = new SELLERPROINST(transaction);
                if (cInst.ExecuteNonQuery(DeleteSQL) > 0)
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// 获取单条拍卖到供应商管理信息的信息【拍卖到供应商管理】
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BID_ID"></param>
        /// <param name="SUPPLIER_ID"></param>
        /// <returns></returns>
        public static RTBIDSUPPLIERModel GetRTBID_SUPPLIERDetail(Transaction transaction, int BID_ID,int SUPPLIER_ID)
        {
            RTBIDSUPPLIERModel rtbid_supplierModel = new RTBIDSUPPLIERModel();
            SELLERPROINST cInst = new SELLERPROINST(transaction);
            // Matches on the BID_ID and SUPPLIER_ID pair instead of the key. If several rows share
            // the pair, only the first returned row is mapped, and a miss yields an unpopulated
            // model.
            DataTable dtRTBID_SUPPLIER = cInst.ExecuteDataTable(string.Format("SELECT * FROM SELLER_STORAGE.T_RTBID_SUPPLIER WHERE BID_ID = {0} AND SUPPLIER_ID = {1} ", BID_ID,SUPPLIER_ID));
            if (dtRTBID_SUPPLIER.Rows.Count > 0)
            {
                //将DataRow数据转换为Model数据
                BindDataRowToModel(dtRTBID_SUPPLIER.Rows[0], rtbid_supplierModel);
            }
            return rtbid_supplierModel;
        }
    }
}
