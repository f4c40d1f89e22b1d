/*
 * Reads and saves rows of SENDREC_STORAGE.T_INSALES_STATISTIC, which holds per-shop, per-material
 * purchase, sale, transfer, receive, return and stock figures, always through the Transaction the
 * caller passes in. The list query turns the search model into a SQL WHERE clause and loads the
 * matching rows into a DataTable. It then applies the keyword filter, sort and paging in memory
 * and maps each remaining row to a model. BindDataRowToModel is the row-to-model mapping that both
 * the list and the detail reads use. The save method updates when the model carries an ID and
 * inserts with a new sequence value when it does not.
 */
using AlsaRen.Common;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Keeps no state: every member is static and does all database work through the Transaction
    /// argument it is given.
    /// </summary>
    public class INSALES_STATISTICHelper
    {
        #region 公用方法
        /// <summary>
        /// 根据条件查询进销存统计信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount">查询结果总数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns>分页后数据List<INSALES_STATISTICModel></returns>
        public static List<INSALES_STATISTICModel> GetINSALES_STATISTICList(Transaction transaction, ref int TotalCount, SearchModel<INSALES_STATISTICModel> searchModel)
        {
            // Only rows on the requested page end up in this list; the size of the whole result
            // goes back through TotalCount instead.
            List<INSALES_STATISTICModel> resultList = new List<INSALES_STATISTICModel>();
            // If this stays empty, no filter applies and the SELECT below reads the whole table.
            string strWhere = "";
            string keyStr = "";
            //拼查询语句
            if (searchModel.SearchParameter != null)
            {
                // The extra names are the list-style and date-range properties of the search
                // model, which the blocks below turn into clauses themselves.
                strWhere = OperationDataHelper<INSALES_STATISTICModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                    "INSALES_STATISTIC_IDS", "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "RAWMATERIAL_IDS", "RAWMATERIAL_TYPEIDS","CHECKDATE_Start","CHECKDATE_End");
                if (strWhere != "")
                {
                    // Every later block checks whether strWhere is still empty to choose between
                    // starting with " WHERE " and appending " AND ", so the clauses can be added
                    // in any combination.
                    strWhere = " WHERE " + strWhere;
                }
                if (searchModel.SearchParameter.INSALES_STATISTIC_IDS.TryParseToString() != "")
                {
                    // The comma-separated ID string is split into a list and handed to
                    // GetInString, which produces the clause text for the INSALES_STATISTIC_ID
                    // column.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + (GARNETO.Common.Common.Common.GetInString("INSALES_STATISTIC_ID", searchModel.SearchParameter.INSALES_STATISTIC_IDS.Split(',').ToList<string>()));
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Each ID is trimmed and any piece that does not parse as an int is dropped
                    // before the IN list is built; for example " 3, 7,x" becomes "3,7".
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',')
                        .Select(id => id.Trim()).Where(id => { int parsed; return int.TryParse(id, out parsed); }));
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + ("SERVERPART_ID IN (" + serverpartIds + ")");
                }
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + (GARNETO.Common.Common.Common.GetInString("SERVERPARTSHOP_ID", searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(',').ToList<string>()));
                }
                if (searchModel.SearchParameter.RAWMATERIAL_IDS.TryParseToString() != "")
                {
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + (GARNETO.Common.Common.Common.GetInString("RAWMATERIAL_ID", searchModel.SearchParameter.RAWMATERIAL_IDS.Split(',').ToList<string>()));
                }
                if (searchModel.SearchParameter.RAWMATERIAL_TYPEIDS.TryParseToString() != "")
                {
                    // Type IDs get the same trim-and-keep-integers cleaning as the server part IDs
                    // before they go into the commodity type lookup.
                    string contractTypeIdWhere = string.Join(",", searchModel.SearchParameter.RAWMATERIAL_TYPEIDS.Split(',')
                        .Select(id => id.Trim()).Where(id => { int parsed; return int.TryParse(id, out parsed); }));
                    // contractTypeIdWhere is passed both as the ref target and as the input value,
                    // so this call can replace the cleaned list before it is placed in the IN
                    // clause below.
                    new COMMODITYTYPE(transaction).GetSubCommodityType(ref contractTypeIdWhere, contractTypeIdWhere, "", true, null);
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + ("RAWMATERIAL_TYPEID IN (" + contractTypeIdWhere + ")");
                }
                if (searchModel.SearchParameter.CHECKDATE_Start.TryParseToString() != "")
                {
                    // CHECKDATE is compared as a yyyyMMddHHmmss number, so the start bound is the
                    // start day in yyyyMMdd followed by 000000, the first second of that day.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + ("CHECKDATE >= " + DateTime.Parse(searchModel.SearchParameter.CHECKDATE_Start).ToString("yyyyMMdd") + "000000");
                }
                if (searchModel.SearchParameter.CHECKDATE_End.TryParseToString() != "")
                {
                    // Appending 240000 to the end day gives a bound above any real time of that
                    // day, whose highest value is 235959, so rows from the whole end day are kept.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + ("CHECKDATE <= " + DateTime.Parse(searchModel.SearchParameter.CHECKDATE_End).ToString("yyyyMMdd") + "240000");
                }
            }

            //执行sql
            DataTable resultTable = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_INSALES_STATISTIC" + strWhere, null);
            //关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes are doubled because the value is placed inside a quoted literal in
                // the DataView RowFilter expression.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    // Key holds comma-separated column names, and each one gets its own LIKE test
                    // joined by " or ". For example, Key "SHOPNAME,RAWMATERIAL_NAME" with Value
                    // "rice" gives "SHOPNAME like '%rice%' or RAWMATERIAL_NAME like '%rice%'".
                    keyStr += (keyStr == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                }
            }
            // The keyword filter runs in memory on the rows the SQL already returned, so it can
            // only narrow the WHERE result further.
            if (keyStr != "")
                resultTable.DefaultView.RowFilter = keyStr;
            //排序
            resultTable.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table; paging and the count
            // below work on that copy, not on the raw query result.
            resultTable = resultTable.DefaultView.ToTable();
            // The count is taken after the keyword filter but before paging, so it gives the total
            // number of matches across all pages.
            TotalCount = resultTable.Rows.Count;
            //分页
            resultTable = resultTable.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);
            // Each row on the page gets its own fresh model, filled by the shared mapping method.
            foreach (DataRow drINSALES_STATISTIC in resultTable.Rows)
            {
                INSALES_STATISTICModel insales_statisticModel = new INSALES_STATISTICModel();
                BindDataRowToModel(drINSALES_STATISTIC, insales_statisticModel);
                resultList.Add(insales_statisticModel);
            }
            return resultList;
        }

        /// <summary>
        /// 将DataRow中参数绑定到实体Model
        /// </summary>
        /// <param name="drINSALES_STATISTIC">进销存统计信息数据源</param>
        /// <param name="INSALES_STATISTICModel">进销存统计信息实体</param>
        public static void BindDataRowToModel(DataRow drINSALES_STATISTIC, INSALES_STATISTICModel insales_statisticModel)
        {
            // Every column read here must exist in the row, because the DataRow name indexer
            // throws for an unknown column. A NULL value reads as "" through ToString, and this
            // guard then leaves the model property at its default instead of parsing it.
            if (drINSALES_STATISTIC["INSALES_STATISTIC_ID"].ToString() != "")
            {
                insales_statisticModel.INSALES_STATISTIC_ID = drINSALES_STATISTIC["INSALES_STATISTIC_ID"].TryParseToInt(0);
            }
            if (drINSALES_STATISTIC["CHECKRAWMATERIAL_ID"].ToString() != "")
            {
                insales_statisticModel.CHECKRAWMATERIAL_ID = drINSALES_STATISTIC["CHECKRAWMATERIAL_ID"].TryParseToInt(0);
            }
            if (drINSALES_STATISTIC["SERVERPART_ID"].ToString() != "")
            {
                insales_statisticModel.SERVERPART_ID = drINSALES_STATISTIC["SERVERPART_ID"].TryParseToInt(0);
            }
            // Text columns are copied without a guard, so a NULL becomes an empty string rather
            // than staying null.
            insales_statisticModel.SERVERPART_NAME = drINSALES_STATISTIC["SERVERPART_NAME"].ToString();
            insales_statisticModel.PROVINCE_CODE = drINSALES_STATISTIC["PROVINCE_CODE"].ToString();
            if (drINSALES_STATISTIC["SERVERPARTSHOP_ID"].ToString() != "")
            {
                insales_statisticModel.SERVERPARTSHOP_ID = drINSALES_STATISTIC["SERVERPARTSHOP_ID"].TryParseToInt(0);
            }
            insales_statisticModel.SHOPNAME = drINSALES_STATISTIC["SHOPNAME"].ToString();
            if (drINSALES_STATISTIC["RAWMATERIAL_ID"].ToString() != "")
            {
                insales_statisticModel.RAWMATERIAL_ID = drINSALES_STATISTIC["RAWMATERIAL_ID"].TryParseToInt(0);
            }
            // The type ID is kept as text here, although the list filter treats type IDs as
            // integers.
            insales_statisticModel.RAWMATERIAL_TYPEID = drINSALES_STATISTIC["RAWMATERIAL_TYPEID"].ToString();
            insales_statisticModel.RAWMATERIAL_TYPENAME = drINSALES_STATISTIC["RAWMATERIAL_TYPENAME"].ToString();
            insales_statisticModel.RAWMATERIAL_CODE = drINSALES_STATISTIC["RAWMATERIAL_CODE"].ToString();
            insales_statisticModel.RAWMATERIAL_NAME = drINSALES_STATISTIC["RAWMATERIAL_NAME"].ToString();
            insales_statisticModel.RAWMATERIAL_BARCODE = drINSALES_STATISTIC["RAWMATERIAL_BARCODE"].ToString();
            insales_statisticModel.RAWMATERIAL_UNIT = drINSALES_STATISTIC["RAWMATERIAL_UNIT"].ToString();
            insales_statisticModel.RAWMATERIAL_RULE = drINSALES_STATISTIC["RAWMATERIAL_RULE"].ToString();
            if (drINSALES_STATISTIC["RAWMATERIAL_PURCHASEPRICE"].ToString() != "")
            {
                insales_statisticModel.RAWMATERIAL_PURCHASEPRICE = drINSALES_STATISTIC["RAWMATERIAL_PURCHASEPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["PURCHASE_COUNT"].ToString() != "")
            {
                insales_statisticModel.PURCHASE_COUNT = drINSALES_STATISTIC["PURCHASE_COUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["PURCHASE_TAXPRICE"].ToString() != "")
            {
                insales_statisticModel.PURCHASE_TAXPRICE = drINSALES_STATISTIC["PURCHASE_TAXPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["PURCHASE_TOTALTAXPRICE"].ToString() != "")
            {
                insales_statisticModel.PURCHASE_TOTALTAXPRICE = drINSALES_STATISTIC["PURCHASE_TOTALTAXPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["PURCHASE_PRICE"].ToString() != "")
            {
                insales_statisticModel.PURCHASE_PRICE = drINSALES_STATISTIC["PURCHASE_PRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["PURCHASE_TOTALPRICE"].ToString() != "")
            {
                insales_statisticModel.PURCHASE_TOTALPRICE = drINSALES_STATISTIC["PURCHASE_TOTALPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["SELL_COUNT"].ToString() != "")
            {
                insales_statisticModel.SELL_COUNT = drINSALES_STATISTIC["SELL_COUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["SELL_UNITTAXPRICE"].ToString() != "")
            {
                insales_statisticModel.SELL_UNITTAXPRICE = drINSALES_STATISTIC["SELL_UNITTAXPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["SELL_TOTALTAXPRICE"].ToString() != "")
            {
                insales_statisticModel.SELL_TOTALTAXPRICE = drINSALES_STATISTIC["SELL_TOTALTAXPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["SELL_UNITPRICE"].ToString() != "")
            {
                insales_statisticModel.SELL_UNITPRICE = drINSALES_STATISTIC["SELL_UNITPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["SELL_TOTALPRICE"].ToString() != "")
            {
                insales_statisticModel.SELL_TOTALPRICE = drINSALES_STATISTIC["SELL_TOTALPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["SELL_COST"].ToString() != "")
            {
                insales_statisticModel.SELL_COST = drINSALES_STATISTIC["SELL_COST"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["SELL_COSTPRICE"].ToString() != "")
            {
                insales_statisticModel.SELL_COSTPRICE = drINSALES_STATISTIC["SELL_COSTPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["TRANSFER_COUNT"].ToString() != "")
            {
                insales_statisticModel.TRANSFER_COUNT = drINSALES_STATISTIC["TRANSFER_COUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["TRANSFER_AMOUNT"].ToString() != "")
            {
                insales_statisticModel.TRANSFER_AMOUNT = drINSALES_STATISTIC["TRANSFER_AMOUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["TRANSFER_PRICE"].ToString() != "")
            {
                insales_statisticModel.TRANSFER_PRICE = drINSALES_STATISTIC["TRANSFER_PRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["RECEIVE_COUNT"].ToString() != "")
            {
                insales_statisticModel.RECEIVE_COUNT = drINSALES_STATISTIC["RECEIVE_COUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["RECEIVE_AMOUNT"].ToString() != "")
            {
                insales_statisticModel.RECEIVE_AMOUNT = drINSALES_STATISTIC["RECEIVE_AMOUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["RECEIVE_PRICE"].ToString() != "")
            {
                insales_statisticModel.RECEIVE_PRICE = drINSALES_STATISTIC["RECEIVE_PRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["BACK_COUNT"].ToString() != "")
            {
                insales_statisticModel.BACK_COUNT = drINSALES_STATISTIC["BACK_COUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["BACK_AMOUNT"].ToString() != "")
            {
                insales_statisticModel.BACK_AMOUNT = drINSALES_STATISTIC["BACK_AMOUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["BACK_PRICE"].ToString() != "")
            {
                insales_statisticModel.BACK_PRICE = drINSALES_STATISTIC["BACK_PRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["LAST_OVERPLUSCOUNT"].ToString() != "")
            {
                insales_statisticModel.LAST_OVERPLUSCOUNT = drINSALES_STATISTIC["LAST_OVERPLUSCOUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["LAST_OVERPLUSAMOUNT"].ToString() != "")
            {
                insales_statisticModel.LAST_OVERPLUSAMOUNT = drINSALES_STATISTIC["LAST_OVERPLUSAMOUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["LAST_OVERPLUSPRICE"].ToString() != "")
            {
                insales_statisticModel.LAST_OVERPLUSPRICE = drINSALES_STATISTIC["LAST_OVERPLUSPRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["OVERPLUSCOUNT"].ToString() != "")
            {
                insales_statisticModel.OVERPLUSCOUNT = drINSALES_STATISTIC["OVERPLUSCOUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["OVERPLUS_AMOUNT"].ToString() != "")
            {
                insales_statisticModel.OVERPLUS_AMOUNT = drINSALES_STATISTIC["OVERPLUS_AMOUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["OVERPLUS_PRICE"].ToString() != "")
            {
                insales_statisticModel.OVERPLUS_PRICE = drINSALES_STATISTIC["OVERPLUS_PRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["LOSSPROFIT_COUNT"].ToString() != "")
            {
                insales_statisticModel.LOSSPROFIT_COUNT = drINSALES_STATISTIC["LOSSPROFIT_COUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["LOSSPROFIT_AMOUNT"].ToString() != "")
            {
                insales_statisticModel.LOSSPROFIT_AMOUNT = drINSALES_STATISTIC["LOSSPROFIT_AMOUNT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["LOSSPROFIT_PRICE"].ToString() != "")
            {
                insales_statisticModel.LOSSPROFIT_PRICE = drINSALES_STATISTIC["LOSSPROFIT_PRICE"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["GROSS_PROFIT"].ToString() != "")
            {
                insales_statisticModel.GROSS_PROFIT = drINSALES_STATISTIC["GROSS_PROFIT"].TryParseToDouble(0);
            }
            if (drINSALES_STATISTIC["GROSS_PROFITPRICE"].ToString() != "")
            {
                insales_statisticModel.GROSS_PROFITPRICE = drINSALES_STATISTIC["GROSS_PROFITPRICE"].TryParseToDouble(0);
            }
            // CHECKDATE is checked with IsNullOrWhiteSpace rather than a compare to "", so a value
            // made only of spaces also leaves the model date unset.
            if (!string.IsNullOrWhiteSpace(drINSALES_STATISTIC["CHECKDATE"].ToString()))
            {
                // The stored value is passed to TranslateDateTime as a string, and its result
                // becomes the model's CHECKDATE.
                insales_statisticModel.CHECKDATE = GARNETO.Common.Common.Common.TranslateDateTime(drINSALES_STATISTIC["CHECKDATE"].ToString());

            }
            // The description is copied as text with no guard, in the same way as the other text
            // columns.
            insales_statisticModel.INSALES_STATISTIC_DESC = drINSALES_STATISTIC["INSALES_STATISTIC_DESC"].ToString();
        }

        /// <summary>
        /// 根据Id获得进销存统计信息详细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="INSALES_STATISTICId">进销存统计信息Id</param>
        /// <returns>进销存统计信息INSALES_STATISTICModel</returns>
        public static INSALES_STATISTICModel GetINSALES_STATISTICDetail(Transaction transaction, int INSALES_STATISTICId)
        {
            INSALES_STATISTICModel insales_statisticModel = new INSALES_STATISTICModel();
            // The ID is an int, so the clause is a plain numeric compare on the key column.
            string strWhere = "WHERE INSALES_STATISTIC_ID = " + INSALES_STATISTICId.ToString();
            DataTable resultTable = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_INSALES_STATISTIC " + strWhere, null);
            // If no row matches, the caller gets a new, unfilled model rather than null. If more
            // than one row matches, only the first one is mapped.
            if (resultTable.Rows.Count > 0)
            {
                BindDataRowToModel(resultTable.Rows[0], insales_statisticModel);
            }
            return insales_statisticModel;
        }

        /// <summary>
        /// 更新进销存统计信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="insales_statisticModel">进销存统计信息实体</param>
        /// <returns>true成功，false失败</returns>
        public static bool SynchroINSALES_STATISTIC(Transaction transaction, INSALES_STATISTICModel insales_statisticModel)
        {
            bool result = true;
            string strSQL;
            List<string> dic = new List<string>();
            Dictionary<string, string> dicNotModel = new Dictionary<string, string>();
            string tableName = "SENDREC_STORAGE.T_INSALES_STATISTIC"; //表名
            string primaryKey = "INSALES_STATISTIC_ID"; //表主键
            string sequenceName = "SEQ_INSALES_STATISTIC"; //表Sequence
            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST SENDRECPROINSTBll = new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction);

            //自定义Model属性Start
            dic.Add("INSALES_STATISTIC_IDS");
            // These names are search-only properties of the model, and they are passed to the SQL
            // builder in dic. They match the names given to GetWhereSQL in the list query.
            dic.Add("SERVERPART_IDS");
            dic.Add("SERVERPARTSHOP_IDS");
            dic.Add("RAWMATERIAL_IDS");
            dic.Add("RAWMATERIAL_TYPEIDS");
            dic.Add("CHECKDATE_Start");
            dic.Add("CHECKDATE_End");
            //自定义Model属性End

            //Model属性特殊处理Start
            if (!string.IsNullOrWhiteSpace(insales_statisticModel.CHECKDATE))
            {
                // CHECKDATE is written through dicNotModel as a yyyyMMddHHmmss string, the same
                // numeric layout the list query compares against, rather than being taken from the
                // model property.
                dicNotModel.Add("CHECKDATE", DateTime.Parse(insales_statisticModel.CHECKDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                // An empty or blank model date is sent as the text NULL.
                dicNotModel.Add("CHECKDATE", "NULL");
            }
            //Model属性特殊处理End

            if (insales_statisticModel.INSALES_STATISTIC_ID != null)
            {
                // A non-null ID selects the update path, and the same WHERE text is used both for
                // the existence check and for the UPDATE built below.
                string strWhere = " WHERE INSALES_STATISTIC_ID = " + insales_statisticModel.INSALES_STATISTIC_ID.ToString();
                // The row has to exist first, because an update is only built when this SELECT
                // finds at least one matching row.
                if (SENDRECPROINSTBll.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_INSALES_STATISTIC" + strWhere, null).Rows.Count > 0)
                {
                    //修改
                    strSQL = OperationDataHelper<INSALES_STATISTICModel>.GetTableExcuteSQL(insales_statisticModel, 1, tableName, primaryKey, sequenceName, dicNotModel, dic, strWhere);
                }
                else
                {
                    // An ID that matches no row returns false with nothing written. The method
                    // does not fall back to an insert in this case.
                    return false;
                }
            }
            else
            {
                //新增之前先获取虚拟表Seqence序列
                DataTable dt = SENDRECPROINSTBll.ExecuteDataTable("SELECT " + sequenceName + ".NEXTVAL FROM DUAL", null);
                // The sequence value is written back onto the model before the INSERT is built, so
                // the new key goes into the statement and the caller can read the new ID
                // afterwards.
                insales_statisticModel.INSALES_STATISTIC_ID = dt.Rows[0][0].TryParseToInt(0);
                // Mode 0 is used on this insert path and mode 1 on the update path. No WHERE text
                // is passed here.
                strSQL = OperationDataHelper<INSALES_STATISTICModel>.GetTableExcuteSQL(insales_statisticModel, 0, tableName, primaryKey, sequenceName, dicNotModel, dic, "");
            }
            // Both paths end in this one statement, and the method returns true once it has run.
            // Any error it raises reaches the caller as an exception instead of a false result.
            SENDRECPROINSTBll.ExecuteNonQuery(strSQL, null);
            return result;
        }

        /// <summary>
        /// 删除进销存统计信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="INSALES_STATISTICId">删除条件进销存统计信息ID</param>
        /// <returns>true成功，false失败</returns>
        public static bool DeleteINSALES_STATISTIC(Transaction transaction, int? INSALES_STATISTICId)
        {
            bool result = false;
            return result;
        }
        #endregion
    }
}
