/*
 * Reads, maps and writes bill-detail rows of FINANCE_STORAGE.T_BILLDETAIL through FINANCEPROINST,
 * using the caller's Transaction. The list query builds a WHERE clause that the database applies,
 * then does keyword filtering, sorting and paging in memory on the returned DataTable. TotalCount
 * is taken after filtering but before paging. Both read paths turn rows into models through
 * BindDataRowToModel. Synchro decides between update and insert by whether the model already
 * carries BILLDETAIL_ID.
 */
using HZQR.Common;
using SuperMap.RealEstate.Finance.Storage.Business;
using SuperMap.RealEstate.Finance.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public class BILLDETAILHelper
    {
        /// <summary>
        /// 本地方法名GetBILLDETAILList,公共方法GetDataList
        /// 获取数据集集合
        /// </summary>
        /// <param name="searchModel">查询Model</param>
        /// <returns>返回数据集集合</returns>
        public static List<Model.BILLDETAILModel> GetBILLDETAILList(Transaction transaction, Model.SearchModel<Model.BILLDETAILModel> searchModel)
        {
            // The count is thrown away, so callers that don't need the total use this overload and
            // the paging, filtering and sorting all run the same way.
            int TotalCount = 0;
            return GetBILLDETAILList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 本地方法名GetBILLDETAILList,公共方法GetDataList
        /// 获取数据集集合按TotalCount返回(带分页功能，按实际需求使用此方法)
        /// </summary>
        /// <param name="TotalCount">查询的总条数</param>
        /// <param name="searchModel">查询Model</param>
        /// <returns></returns>
        public static List<Model.BILLDETAILModel> GetBILLDETAILList(Transaction transaction, ref int TotalCount, Model.SearchModel<Model.BILLDETAILModel> searchModel)
        {
            List<Model.BILLDETAILModel> BILLDETAILlist = new List<Model.BILLDETAILModel>();
            string WhereSQL = "";
            string KeySQL = "";

            // With no SearchParameter, WhereSQL stays empty and the whole table is read before the
            // in-memory filtering.
            if (searchModel.SearchParameter != null)
            {
                //根据查询条件获取where条件
                WhereSQL = OperationDataHelper<Model.BILLDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,"", new string[] { "BILLDETAIL_IDS", "BILL_IDS" });
                // The WHERE keyword is added only for a non-empty condition, so an empty result
                // still gives a valid SELECT.
                if (WhereSQL != "")
                {
                    WhereSQL = " WHERE " + WhereSQL;
                }
                //拼接特殊部分数字段where查询
                if (searchModel.SearchParameter.BILLDETAIL_IDS.TryParseToString() != "")
                {
                    // The prefix is WHERE if nothing came before and AND otherwise. For example,
                    // "3, x,7" becomes "BILLDETAIL_ID IN (3,7)".
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "BILLDETAIL_ID IN (" + GetSafeIdList(searchModel.SearchParameter.BILLDETAIL_IDS.TryParseToString()) + ")";
                }
                //拼接结尾部分数字段where查询
                if (searchModel.SearchParameter.BILL_IDS.TryParseToString() != "")
                {
                    // When both ID lists are given, the two IN clauses are ANDed, so a row must
                    // match both.
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "BILL_ID IN (" + GetSafeIdList(searchModel.SearchParameter.BILL_IDS.TryParseToString()) + ")";
                }
            }


            // No space is needed before WhereSQL, because each non-empty form of it starts with
            // one.
            DataTable dtBILLDETAIL = new FINANCEPROINST(transaction).ExecuteDataTable("SELECT * FROM FINANCE_STORAGE.T_BILLDETAIL" + WhereSQL, null);
            //拼接关键字KEY OR
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds comma-separated column names, and each is matched against the same
                // Value, ORed. For example, Key "ITEM_NAME,ITEM_UNIT" with Value "ab" gives
                // "ITEM_NAME like '%ab%' or ITEM_UNIT like '%ab%'". Doubling quotes keeps the
                // value inside its literal.
                string[] keys = searchModel.keyWord.Key.Split(',');
                foreach (string item in keys)
                {
                    KeySQL += (KeySQL == "" ? "" : " or ") + item + " like '%" + searchModel.keyWord.Value.TryParseToString().Replace("'", "''") + "%'";
                }
            }
            //对结果进行筛选
            if (KeySQL != "")
            {
                // This is a DataView RowFilter expression, evaluated in memory on the fetched rows
                // rather than sent to the database.
                dtBILLDETAIL.DefaultView.RowFilter = KeySQL;
            }
            //对结果进行排序
            dtBILLDETAIL.DefaultView.Sort = searchModel.SortStr;
            // ToTable turns the filtered and sorted view into a table, so the total count and the
            // page cut below see only matching rows, in sorted order.
            dtBILLDETAIL = dtBILLDETAIL.DefaultView.ToTable();
            //返回符合条件的总记录数
            TotalCount = dtBILLDETAIL.Rows.Count;
            //进行分页
            dtBILLDETAIL = CommonHelper.GetDataTableWithPageSize(dtBILLDETAIL, searchModel.PageSize, searchModel.PageIndex);

            // Only the rows of the requested page are turned into models.
            foreach (DataRow dr in dtBILLDETAIL.Rows)
            {
                Model.BILLDETAILModel bILLDETAILModel = new Model.BILLDETAILModel();
                BindDataRowToModel(dr, bILLDETAILModel);
                BILLDETAILlist.Add(bILLDETAILModel);
            }
            return BILLDETAILlist;
        }

        /// <summary>
        /// 仅保留逗号分隔的整数ID
        /// </summary>
        /// <param name="ids">逗号分隔的ID串</param>
        /// <returns>可拼入IN条件的ID串</returns>
        private static string GetSafeIdList(string ids)
        {
            // Keeps only tokens that parse as int. For example, "5, a ,12" gives "5,12", and input
            // with no valid token gives "NULL".
            List<string> idList = new List<string>();
            foreach (string item in ids.Split(','))
            {
                int id;
                // Trim allows spaces around IDs, and TryParse rejects non-numeric text and values
                // beyond the int range.
                if (int.TryParse(item.Trim(), out id))
                {
                    // Writing the parsed int back to text, instead of the raw token, means only
                    // number text reaches the IN clause.
                    idList.Add(id.ToString());
                }
            }
            // "IN (NULL)" matches no row yet keeps the SQL valid, so a filter with no usable IDs
            // returns nothing instead of everything.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }

        /// <summary>
        /// 本地方法名BindDataRowToModel,公共方法BindDataRowToModel
        /// 给model赋值
        /// </summary>
        /// <param name="drBILLDETAIL">DataRow</param>
        /// <param name="billdetailModel">返回Model</param>
        public static void BindDataRowToModel(DataRow drBILLDETAIL, Model.BILLDETAILModel billdetailModel)
        {

            // DBNull.ToString() is empty, so null columns skip the assignment and the model
            // property keeps its default.
            if (drBILLDETAIL["BILLDETAIL_ID"].ToString() != "")
            {
                billdetailModel.BILLDETAIL_ID = drBILLDETAIL["BILLDETAIL_ID"].TryParseToInt();
            }

            if (drBILLDETAIL["BILL_ID"].ToString() != "")
            {
                billdetailModel.BILL_ID = drBILLDETAIL["BILL_ID"].TryParseToInt();
            }

            // Text columns are copied without a check, so a DBNull here becomes an empty string
            // rather than null.
            billdetailModel.ITEM_NAME = drBILLDETAIL["ITEM_NAME"].ToString();
            billdetailModel.ITEM_RULE = drBILLDETAIL["ITEM_RULE"].ToString();
            billdetailModel.ITEM_UNIT = drBILLDETAIL["ITEM_UNIT"].ToString();

            if (drBILLDETAIL["INVOICE_COUNT"].ToString() != "")
            {
                // Numeric columns use the same empty check as the IDs, so a null amount leaves the
                // property unset.
                billdetailModel.INVOICE_COUNT = drBILLDETAIL["INVOICE_COUNT"].TryParseToDouble();
            }

            if (drBILLDETAIL["INVOICE_PRICE"].ToString() != "")
            {
                billdetailModel.INVOICE_PRICE = drBILLDETAIL["INVOICE_PRICE"].TryParseToDouble();
            }

            if (drBILLDETAIL["INVOICE_AMOUNT"].ToString() != "")
            {
                billdetailModel.INVOICE_AMOUNT = drBILLDETAIL["INVOICE_AMOUNT"].TryParseToDouble();
            }

            if (drBILLDETAIL["DUTY_PARAGRAPH"].ToString() != "")
            {
                billdetailModel.DUTY_PARAGRAPH = drBILLDETAIL["DUTY_PARAGRAPH"].TryParseToDouble();
            }

            if (drBILLDETAIL["INVOICE_TAX"].ToString() != "")
            {
                billdetailModel.INVOICE_TAX = drBILLDETAIL["INVOICE_TAX"].TryParseToDouble();
            }

            if (drBILLDETAIL["INVOICE_DISCOUNT"].ToString() != "")
            {
                billdetailModel.INVOICE_DISCOUNT = drBILLDETAIL["INVOICE_DISCOUNT"].TryParseToDouble();
            }

            if (drBILLDETAIL["INVOICE_DISCOUNTTAX"].ToString() != "")
            {
                billdetailModel.INVOICE_DISCOUNTTAX = drBILLDETAIL["INVOICE_DISCOUNTTAX"].TryParseToDouble();
            }

            if (drBILLDETAIL["ITEM_ACTAMOUNT"].ToString() != "")
            {
                billdetailModel.ITEM_ACTAMOUNT = drBILLDETAIL["ITEM_ACTAMOUNT"].TryParseToDouble();
            }


            if (drBILLDETAIL["ITEM_DEDUCTIONAMOUNT"].ToString() != "")
            {
                billdetailModel.ITEM_DEDUCTIONAMOUNT = drBILLDETAIL["ITEM_DEDUCTIONAMOUNT"].TryParseToDouble();
            }

            // ITEM_ID is read as text, unlike the int IDs above.
            billdetailModel.ITEM_ID = drBILLDETAIL["ITEM_ID"].ToString();
            billdetailModel.TABLE_NAME = drBILLDETAIL["TABLE_NAME"].ToString();

            // The date is converted only when the column has a value.
            if (drBILLDETAIL["OPERATE_DATE"].ToString() != "")
            {
                billdetailModel.OPERATE_DATE = drBILLDETAIL["OPERATE_DATE"].TryParseToDateTime();
            }
        }

        /// <summary>
        /// 本地方法名GetBILLDETAILDetail,公共方法GetDetail
        /// 获取数据集详细信息
        /// </summary>
        /// <param name="BILLDETAILId">数据集ID</param>
        /// <returns>返回数据集详细信息</returns>
        public static Model.BILLDETAILModel GetBILLDETAILDetail(Transaction transaction, int BILLDETAILId)
        {
            // When no row matches, this empty model is returned instead of null, so callers must
            // check its BILLDETAIL_ID.
            Model.BILLDETAILModel billdetailModel = new Model.BILLDETAILModel();
            // The ID is an int, so only its digits are joined into the SQL.
            string WhereSQL = "WHERE BILLDETAIL_ID = " + BILLDETAILId;

            DataTable dtBILLDETAIL = new FINANCEPROINST(transaction).ExecuteDataTable("SELECT * FROM FINANCE_STORAGE.T_BILLDETAIL " + WhereSQL, null);
            if (dtBILLDETAIL.Rows.Count > 0)
            {
                // Only the first row is bound, since BILLDETAIL_ID is the single key searched.
                BindDataRowToModel(dtBILLDETAIL.Rows[0], billdetailModel);
            }
            return billdetailModel;
        }

        /// <summary>
        /// 本地方法名SynchroBILLDETAIL,公共方法Synchro
        /// 数据集添加/修改
        /// </summary>
        /// <param name="billdetailModel">数据集Model</param>
        public static bool SynchroBILLDETAIL(Transaction transaction, Model.BILLDETAILModel billdetailModel)
        {
            bool result = true;
            string ExcuteSQL;

            // PreKeyList and TableMapping are only passed on to GetTableExcuteSQL, together with
            // the table, key and sequence names below.
            List<string> PreKeyList = new List<string>();//添加查询前缀参数（多参数添加示例：PreKeyList.Add("BILLDETAIL_IDS"); PreKeyList.Add("BILLDETAIL_IDS");）
            Dictionary<string, string> TableMapping = new Dictionary<string, string>();//模型表名和库中表名的关系映射（示例：TableMapping.Add("ServiceRecord", "T_Serve_Record");）
            string TableName = "FINANCE_STORAGE.T_BILLDETAIL";//表名
            string PrimaryKey = "BILLDETAIL_ID";//按表中主键对应的model属性写
            string SeqName = "SEQ_BILLDETAIL";//按表中主键对应的序列号写

            // One FINANCEPROINST serves the existence check, the sequence read and the final
            // write, all on the same transaction.
            FINANCEPROINST finance = new FINANCEPROINST(transaction);

            //添加查询前缀
            PreKeyList.Add("BILLDETAIL_IDS");
            // The two list properties used as query prefixes are registered here for the generated
            // SQL.
            PreKeyList.Add("BILL_IDS");

            //执行方法
            if (billdetailModel.BILLDETAIL_ID != null)
            {
                //更新操作
                string PrimaryWhereSQL = " WHERE BILLDETAIL_ID = " + billdetailModel.BILLDETAIL_ID;
                // An update goes ahead only if the row exists. Otherwise the method returns false
                // before running any SQL.
                if (finance.ExecuteDataTable("SELECT * FROM FINANCE_STORAGE.T_BILLDETAIL" + PrimaryWhereSQL, null).Rows.Count > 0)
                {
                    //执行更新操作
                    ExcuteSQL = OperationDataHelper<Model.BILLDETAILModel>.GetTableExcuteSQL(billdetailModel, 1, TableName, PrimaryKey, SeqName, TableMapping, PreKeyList, PrimaryWhereSQL);
                }
                else
                {
                    //条件有误
                    return false;
                }
            }
            else
            {
                //添加操作
                DataTable dt = finance.ExecuteDataTable("SELECT " + SeqName + ".NEXTVAL FROM DUAL", null);
                //赋值model主键
                billdetailModel.BILLDETAIL_ID = dt.Rows[0][0].TryParseToInt();
                //执行添加操作
                ExcuteSQL = OperationDataHelper<Model.BILLDETAILModel>.GetTableExcuteSQL(billdetailModel, 0, TableName, PrimaryKey, SeqName, TableMapping, PreKeyList);
            }
            // On the insert path, the ID taken from SEQ_BILLDETAIL.NEXTVAL has already been
            // written into the model, so after this call the caller holds the new key.
            finance.ExecuteNonQuery(ExcuteSQL);
            return result;
        }

        /// <summary>
        /// 本地方法名DeleteBILLDETAIL,公共方法Delete
        /// 数据集删除
        /// </summary>
        /// <param name="BILLDETAILId">数据集ID</param>
        public static bool DeleteBILLDETAIL(Transaction transaction, int? BILLDETAILId)
        {
            bool result = false;
            if (BILLDETAILId != null)
            {
                
            }
            return result;
        }
    }
}
