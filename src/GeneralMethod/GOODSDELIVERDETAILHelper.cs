/*
 * Reads, writes and soft-deletes rows of SELLER_STORAGE.T_GOODSDELIVERDETAIL, and builds a
 * delivery bill with its detail lines and images into a MallOrderModel. Every statement runs
 * through a new SELLERPROINST built on the caller's Transaction, so all calls in one request share
 * the caller's unit of work. The list query applies only structured conditions in SQL; keyword
 * filtering, sorting and paging then happen in memory on the DataTable. Each row is mapped by
 * BindDataRowToModel, which the single-record lookup reuses. Saving either updates a row that
 * already exists or takes a new key from a sequence and inserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using System.Data;
using HZQR.Common;
using SuperMap.RealEstate.Seller.Storage.Interface;
using SuperMap.RealEstate.Seller.Storage.Business;
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.Seller;
using AlsaRen.Common.GeneralMethod.Seller;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// GOODSDELIVERDETAIL帮助类
    /// </summary>
    public class GOODSDELIVERDETAILHelper
    {
        #region 数据获取

        /// <summary>
        /// 获取GOODSDELIVERDETAIL列表
        /// </summary>
        /// <param name="searchModel">检索Model</param>
        /// <returns>返回GOODSDELIVERDETAIL列表</returns>
        public static List<GOODSDELIVERDETAILModel> GetGOODSDELIVERDETAILList(Transaction transaction, ref int TotalCount, SearchModel<GOODSDELIVERDETAILModel> searchModel)
        {
            // The list starts empty, so a query that matches nothing or a page past the end
            // returns an empty list rather than null.
            List<GOODSDELIVERDETAILModel> goodsdeliverdetailList = new List<GOODSDELIVERDETAILModel>();
            string whereSql = "";
            string keyvalue = "";
            // With no SearchParameter no WHERE clause is added, so every row of the table is
            // loaded before the in-memory steps below.
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL turns the filled properties of the search model into a condition
                // according to QueryType; an empty result means no conditions, and then no WHERE
                // keyword is added.
                whereSql = OperationDataHelper<GOODSDELIVERDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSql != "")
                {
                    whereSql = " WHERE " + whereSql;
                }
            }
            // Only the structured conditions reach the database; the keyword filter, sort and page
            // cut below all work on this full result in memory.
            DataTable GOODSDELIVERDETAIL_Dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_GOODSDELIVERDETAIL" + whereSql);
            if (searchModel.keyWord != null)
            {
                if (!string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
                {
                    // Key holds one or more column names separated by commas, and each becomes a
                    // LIKE clause joined by OR. For example, Key "COMMODITY_NAME,COMMODITY_CODE"
                    // with Value "ab" gives "COMMODITY_NAME like '%ab%' or COMMODITY_CODE like
                    // '%ab%'".
                    foreach (var key in searchModel.keyWord.Key.Split(','))//以,为分割区分多个列名称
                    {
                        // Single quotes in the value are doubled so it stays inside the RowFilter
                        // string literal; a null Value becomes empty, giving '%%'.
                        keyvalue = keyvalue + (keyvalue == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                    }
                }
            }
            // RowFilter is only set when at least one column name was given, so a blank Key leaves
            // all loaded rows in the view.
            if (keyvalue != "")
            {
                GOODSDELIVERDETAIL_Dt.DefaultView.RowFilter = keyvalue;
            }
            // SortStr is applied as DataView sort text, so it must name columns of this table with
            // optional asc or desc.
            GOODSDELIVERDETAIL_Dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered and sorted view into a new table so that the count and
            // the page cut below see rows in the final order.
            GOODSDELIVERDETAIL_Dt = GOODSDELIVERDETAIL_Dt.DefaultView.ToTable();
            // TotalCount is the row count after keyword filtering but before paging, so the caller
            // can work out the number of pages.
            TotalCount = GOODSDELIVERDETAIL_Dt.Rows.Count;
            // The page cut comes last; PageSize and PageIndex are passed straight to
            // CommonHelper.GetDataTableWithPageSize.
            GOODSDELIVERDETAIL_Dt = CommonHelper.GetDataTableWithPageSize(GOODSDELIVERDETAIL_Dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drGOODSDELIVERDETAIL in GOODSDELIVERDETAIL_Dt.Rows)
            {
                GOODSDELIVERDETAILModel goodsdeliverdetailModel = new GOODSDELIVERDETAILModel();
                // Each row on the page is mapped into a fresh model, so no state is shared between
                // list entries.
                BindDataRowToModel(drGOODSDELIVERDETAIL, goodsdeliverdetailModel);
                goodsdeliverdetailList.Add(goodsdeliverdetailModel);
            }
            return goodsdeliverdetailList;
        }

        /// <summary>
        /// DataRow至Model
        /// </summary>
        public static void BindDataRowToModel(DataRow drGOODSDELIVERDETAIL, GOODSDELIVERDETAILModel goodsdeliverdetailModel)
        {

            // Numeric and date columns are assigned only when their text is not empty, so a DBNull
            // value, whose ToString is empty, leaves the model property at its default. Text
            // columns are copied directly, so DBNull becomes "". The row must contain every column
            // named here, or the DataRow indexer throws.
            if (drGOODSDELIVERDETAIL["GOODSDELIVERDETAIL_ID"].ToString() != "")
            {
                // The 0 argument is passed as the default for TryParseToInt, the same pattern used
                // for every integer key below.
                goodsdeliverdetailModel.GOODSDELIVERDETAIL_ID = drGOODSDELIVERDETAIL["GOODSDELIVERDETAIL_ID"].TryParseToInt(0);
            }
            if (drGOODSDELIVERDETAIL["GOODSDELIVER_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.GOODSDELIVER_ID = drGOODSDELIVERDETAIL["GOODSDELIVER_ID"].TryParseToInt(0);
            }
            if (drGOODSDELIVERDETAIL["GOODSSTOCK_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.GOODSSTOCK_ID = drGOODSDELIVERDETAIL["GOODSSTOCK_ID"].TryParseToInt(0);
            }
            if (drGOODSDELIVERDETAIL["PURCHASE_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.PURCHASE_ID = drGOODSDELIVERDETAIL["PURCHASE_ID"].TryParseToInt(0);
            }
            // Text columns such as this one are copied without an empty check, so a missing value
            // becomes "" rather than staying null.
            goodsdeliverdetailModel.PURCHASE_CODE = drGOODSDELIVERDETAIL["PURCHASE_CODE"].ToString();
            if (drGOODSDELIVERDETAIL["SERVERPART_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.SERVERPART_ID = drGOODSDELIVERDETAIL["SERVERPART_ID"].TryParseToInt(0);
            }
            if (drGOODSDELIVERDETAIL["SERVERPARTSHOP_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.SERVERPARTSHOP_ID = drGOODSDELIVERDETAIL["SERVERPARTSHOP_ID"].TryParseToInt(0);
            }
            goodsdeliverdetailModel.STATISTIC_UNIT = drGOODSDELIVERDETAIL["STATISTIC_UNIT"].ToString();
            if (drGOODSDELIVERDETAIL["CONVERT_COUNT"].ToString() != "")
            {
                // Quantities such as this conversion count are parsed as double, with 0 passed as
                // the default.
                goodsdeliverdetailModel.CONVERT_COUNT = drGOODSDELIVERDETAIL["CONVERT_COUNT"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["WARNING_COUNT"].ToString() != "")
            {
                goodsdeliverdetailModel.WARNING_COUNT = drGOODSDELIVERDETAIL["WARNING_COUNT"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["TOTAL_COUNT"].ToString() != "")
            {
                goodsdeliverdetailModel.TOTAL_COUNT = drGOODSDELIVERDETAIL["TOTAL_COUNT"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["SELLERCOMMODITY_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.SELLERCOMMODITY_ID = drGOODSDELIVERDETAIL["SELLERCOMMODITY_ID"].TryParseToInt(0);
            }
            goodsdeliverdetailModel.COMMODITY_CODE = drGOODSDELIVERDETAIL["COMMODITY_CODE"].ToString();
            goodsdeliverdetailModel.COMMODITY_BARCODE = drGOODSDELIVERDETAIL["COMMODITY_BARCODE"].ToString();
            goodsdeliverdetailModel.BOX_BARCODE = drGOODSDELIVERDETAIL["BOX_BARCODE"].ToString();
            goodsdeliverdetailModel.COMMODITY_NAME = drGOODSDELIVERDETAIL["COMMODITY_NAME"].ToString();
            goodsdeliverdetailModel.COMMODITY_RULE = drGOODSDELIVERDETAIL["COMMODITY_RULE"].ToString();
            goodsdeliverdetailModel.COMMODITY_WEIGHT = drGOODSDELIVERDETAIL["COMMODITY_WEIGHT"].ToString();
            goodsdeliverdetailModel.DELIVER_UNIT = drGOODSDELIVERDETAIL["DELIVER_UNIT"].ToString();
            if (drGOODSDELIVERDETAIL["UNIT_COUNT"].ToString() != "")
            {
                goodsdeliverdetailModel.UNIT_COUNT = drGOODSDELIVERDETAIL["UNIT_COUNT"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["DELIVER_COUNT"].ToString() != "")
            {
                goodsdeliverdetailModel.DELIVER_COUNT = drGOODSDELIVERDETAIL["DELIVER_COUNT"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["DELIVER_TOTALCOUNT"].ToString() != "")
            {
                goodsdeliverdetailModel.DELIVER_TOTALCOUNT = drGOODSDELIVERDETAIL["DELIVER_TOTALCOUNT"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["COMMODITY_BOXSELLPRICE"].ToString() != "")
            {
                // Price, cost and amount columns from here on are also parsed as double.
                goodsdeliverdetailModel.COMMODITY_BOXSELLPRICE = drGOODSDELIVERDETAIL["COMMODITY_BOXSELLPRICE"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["AVERAGE_PRICE"].ToString() != "")
            {
                goodsdeliverdetailModel.AVERAGE_PRICE = drGOODSDELIVERDETAIL["AVERAGE_PRICE"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["AVERAGE_SELLPRICE"].ToString() != "")
            {
                goodsdeliverdetailModel.AVERAGE_SELLPRICE = drGOODSDELIVERDETAIL["AVERAGE_SELLPRICE"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["DELIVER_PRICE"].ToString() != "")
            {
                goodsdeliverdetailModel.DELIVER_PRICE = drGOODSDELIVERDETAIL["DELIVER_PRICE"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["DELIVER_SELLPRICE"].ToString() != "")
            {
                goodsdeliverdetailModel.DELIVER_SELLPRICE = drGOODSDELIVERDETAIL["DELIVER_SELLPRICE"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["MOVING_AVERAGEPRICE"].ToString() != "")
            {
                goodsdeliverdetailModel.MOVING_AVERAGEPRICE = drGOODSDELIVERDETAIL["MOVING_AVERAGEPRICE"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["MOVING_PURCHASEPRICE"].ToString() != "")
            {
                goodsdeliverdetailModel.MOVING_PURCHASEPRICE = drGOODSDELIVERDETAIL["MOVING_PURCHASEPRICE"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["DELIVER_TAXCOST"].ToString() != "")
            {
                goodsdeliverdetailModel.DELIVER_TAXCOST = drGOODSDELIVERDETAIL["DELIVER_TAXCOST"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["DELIVER_COST"].ToString() != "")
            {
                goodsdeliverdetailModel.DELIVER_COST = drGOODSDELIVERDETAIL["DELIVER_COST"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["PRODUCTION_DATE"].ToString() != "")
            {
                // Date columns are parsed with TryParseToDateTime and no default argument, and
                // only when the column text is not empty.
                goodsdeliverdetailModel.PRODUCTION_DATE = drGOODSDELIVERDETAIL["PRODUCTION_DATE"].TryParseToDateTime();
            }
            if (drGOODSDELIVERDETAIL["GUARANTEE_DATE"].ToString() != "")
            {
                goodsdeliverdetailModel.GUARANTEE_DATE = drGOODSDELIVERDETAIL["GUARANTEE_DATE"].TryParseToDateTime();
            }
            if (drGOODSDELIVERDETAIL["REMINDER_DATE"].ToString() != "")
            {
                goodsdeliverdetailModel.REMINDER_DATE = drGOODSDELIVERDETAIL["REMINDER_DATE"].TryParseToDateTime();
            }
            if (drGOODSDELIVERDETAIL["GUARANTEE_MONTHS"].ToString() != "")
            {
                // The guarantee period is the only column parsed as a short.
                goodsdeliverdetailModel.GUARANTEE_MONTHS = drGOODSDELIVERDETAIL["GUARANTEE_MONTHS"].TryParseToShort(0);
            }
            if (drGOODSDELIVERDETAIL["SUPPLIER_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.SUPPLIER_ID = drGOODSDELIVERDETAIL["SUPPLIER_ID"].TryParseToInt(0);
            }
            goodsdeliverdetailModel.SUPPLIER_NAME = drGOODSDELIVERDETAIL["SUPPLIER_NAME"].ToString();
            goodsdeliverdetailModel.GOODSDELIVERDETAIL_DESC = drGOODSDELIVERDETAIL["GOODSDELIVERDETAIL_DESC"].ToString();
            if (drGOODSDELIVERDETAIL["REASON_TYPE"].ToString() != "")
            {
                goodsdeliverdetailModel.REASON_TYPE = drGOODSDELIVERDETAIL["REASON_TYPE"].TryParseToInt(0);
            }
            if (drGOODSDELIVERDETAIL["LAST_COUNT"].ToString() != "")
            {
                goodsdeliverdetailModel.LAST_COUNT = drGOODSDELIVERDETAIL["LAST_COUNT"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["STORAGE_STATE"].ToString() != "")
            {
                goodsdeliverdetailModel.STORAGE_STATE = drGOODSDELIVERDETAIL["STORAGE_STATE"].TryParseToInt(0);
            }
            if (drGOODSDELIVERDETAIL["SELLERCOMMODITYTYPE_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.SELLERCOMMODITYTYPE_ID = drGOODSDELIVERDETAIL["SELLERCOMMODITYTYPE_ID"].TryParseToInt(0);
            }
            if (drGOODSDELIVERDETAIL["PURCHASE_TYPE"].ToString() != "")
            {
                goodsdeliverdetailModel.PURCHASE_TYPE = drGOODSDELIVERDETAIL["PURCHASE_TYPE"].TryParseToInt(0);
            }
            goodsdeliverdetailModel.SERVERPART_NAME = drGOODSDELIVERDETAIL["SERVERPART_NAME"].ToString();
            goodsdeliverdetailModel.SERVERPARTSHOP_NAME = drGOODSDELIVERDETAIL["SERVERPARTSHOP_NAME"].ToString();
            goodsdeliverdetailModel.COMMODITY_UNIT = drGOODSDELIVERDETAIL["COMMODITY_UNIT"].ToString();
            if (drGOODSDELIVERDETAIL["DUTY_PARAGRAPH"].ToString() != "")
            {
                // The two tax-rate columns are parsed as double like the price columns.
                goodsdeliverdetailModel.DUTY_PARAGRAPH = drGOODSDELIVERDETAIL["DUTY_PARAGRAPH"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["SELLDUTY_PARAGRAPH"].ToString() != "")
            {
                goodsdeliverdetailModel.SELLDUTY_PARAGRAPH = drGOODSDELIVERDETAIL["SELLDUTY_PARAGRAPH"].TryParseToDouble(0);
            }
            if (drGOODSDELIVERDETAIL["COMMODITY_STATE"].ToString() != "")
            {
                goodsdeliverdetailModel.COMMODITY_STATE = drGOODSDELIVERDETAIL["COMMODITY_STATE"].TryParseToInt(0);
            }
            if (drGOODSDELIVERDETAIL["GOODSDELIVER_TYPE"].ToString() != "")
            {
                goodsdeliverdetailModel.GOODSDELIVER_TYPE = drGOODSDELIVERDETAIL["GOODSDELIVER_TYPE"].TryParseToInt(0);
            }
            goodsdeliverdetailModel.GOODSTYPE_NAME = drGOODSDELIVERDETAIL["GOODSTYPE_NAME"].ToString();
            if (drGOODSDELIVERDETAIL["PURCHASE_PATTERN"].ToString() != "")
            {
                goodsdeliverdetailModel.PURCHASE_PATTERN = drGOODSDELIVERDETAIL["PURCHASE_PATTERN"].TryParseToInt(0);
            }
            if (drGOODSDELIVERDETAIL["BACKCOMMODITY_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.BACKCOMMODITY_ID = drGOODSDELIVERDETAIL["BACKCOMMODITY_ID"].TryParseToInt(0);
            }
            // This is the last column mapped; any column of the table not named above is ignored
            // by the mapping.
            if (drGOODSDELIVERDETAIL["SALESTOREPROINST_ID"].ToString() != "")
            {
                goodsdeliverdetailModel.SALESTOREPROINST_ID = drGOODSDELIVERDETAIL["SALESTOREPROINST_ID"].TryParseToInt(0);
            }


        }
        /// <summary>
        /// 获取GOODSDELIVERDETAIL详细信息
        /// </summary>
        public static AlsaRen.Common.Model.GOODSDELIVERDETAILModel GetGOODSDELIVERDETAILDetail(Transaction transaction, int GOODSDELIVERDETAILId)
        {
            // The model is returned even when no row matches, so GOODSDELIVERDETAIL_ID staying
            // null is how callers can tell that the record was not found.
            AlsaRen.Common.Model.GOODSDELIVERDETAILModel goodsdeliverdetailModel = new AlsaRen.Common.Model.GOODSDELIVERDETAILModel();
            string whereSql = "WHERE GOODSDELIVERDETAIL_ID = " + GOODSDELIVERDETAILId;
            DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_GOODSDELIVERDETAIL " + whereSql);
            // Only the first row is mapped; the ID is used as a unique key.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], goodsdeliverdetailModel);
            }
            return goodsdeliverdetailModel;
        }
        #endregion

        #region 数据同步

        /// <summary>
        /// 同步保存GOODSDELIVERDETAIL
        /// </summary>
        public static bool SynchroGOODSDELIVERDETAIL(Transaction transaction, AlsaRen.Common.Model.GOODSDELIVERDETAILModel goodsdeliverdetailModel)
        {
            // The result is true once the statement has run; false comes only from the early
            // return for an update target that does not exist.
            bool isSuccess = true;
            string excuteSql;//需要执行的Sql
            List<string> fieldsName = new List<string>();//字段名称
            Dictionary<string, string> uploadParameter = new Dictionary<string, string>();//上传参数
            string tableName = "SELLER_STORAGE.T_GOODSDELIVERDETAIL";//表名称
            string ID_Name = "GOODSDELIVERDETAIL_ID";//ID名称
            string squenceName = "SEQ_GOODSDELIVERDETAIL";//序列名称

            // A null ID means insert, and a non-null ID means update of an existing row.
            if (goodsdeliverdetailModel.GOODSDELIVERDETAIL_ID != null)//如果ID不为空.
            {
                string whereSql = " WHERE GOODSDELIVERDETAIL_ID = " + goodsdeliverdetailModel.GOODSDELIVERDETAIL_ID;//筛选条件
                // The row is read first only to confirm that it exists before the update statement
                // is built.
                DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_GOODSDELIVERDETAIL" + whereSql);
                if (dt.Rows.Count > 0)//如果表中已经存在这样的数据,则修改数据
                {
                    // The mode argument, 1 here and 0 in the insert branch, selects between the
                    // update and insert statements, as the trailing comments note; the same
                    // whereSql limits the update to this ID.
                    excuteSql = OperationDataHelper<GOODSDELIVERDETAILModel>.GetTableExcuteSQL(goodsdeliverdetailModel, 1, tableName, ID_Name, squenceName, uploadParameter, fieldsName, whereSql);//修改数据SQL
                }
                else//如果表中不存在,则返回false
                {
                    // A non-null ID that matches no row is not inserted; nothing is written and
                    // the caller gets false.
                    return false;
                }
            }
            else//如果ID为空,则生成ID并加入表
            {
                // NEXTVAL FROM DUAL draws the next key from the sequence; the sequence advances
                // even if the insert below later fails.
                DataTable dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT " + squenceName + ".NEXTVAL FROM DUAL");//查询生成的主键ID
                // The new key is written back into the caller's model, so after the call the
                // caller holds the ID of the inserted row.
                goodsdeliverdetailModel.GOODSDELIVERDETAIL_ID = dt.Rows[0][0].TryParseToInt(0);
                excuteSql = OperationDataHelper<GOODSDELIVERDETAILModel>.GetTableExcuteSQL(goodsdeliverdetailModel, 0, tableName, ID_Name, squenceName, uploadParameter, fieldsName);//增加数据SQL
            }
            // The insert or update runs under the same Transaction as the lookups above.
            new SELLERPROINST(transaction).ExecuteNonQuery(excuteSql);

            return isSuccess;
        }

        #endregion

        #region 数据处理

        #region 删除数据

        /// <summary>
        /// 删除GOODSDELIVERDETAIL
        /// </summary>
        public static bool DeleteGOODSDELIVERDETAIL(Transaction transaction, int? GOODSDELIVERDETAILId)
        {
            // Stays false for a null ID and when no row has the given ID.
            bool isSuccess = false;
            if (GOODSDELIVERDETAILId != null)
            {
                // Rows are not removed; the state column is set to 0 and the row stays in the
                // table for any query that does not filter on that state.
                string excuteSql = "UPDATE SELLER_STORAGE.T_GOODSDELIVERDETAIL SET GOODSDELIVERDETAIL_STATE = 0 WHERE GOODSDELIVERDETAIL_ID = " + GOODSDELIVERDETAILId;
                // ExecuteNonQuery returns the number of rows changed, so a count above 0 confirms
                // that the ID existed.
                if (new SELLERPROINST(transaction).ExecuteNonQuery(excuteSql) > 0)
                {
                    isSuccess = true;
                }
            }
            return isSuccess;
        }
        #endregion

        #endregion

        /// <summary>
        /// Builds one order view from a delivery bill: header fields, the purchase end date, a
        /// contact phone, each detail line with a commodity image, the bill's own images, and
        /// totals summed over the lines. Returns null when no delivery bill has OrderId.
        /// </summary>
        public static MallOrderModel GetMallOrderDetail(Transaction transaction, int OrderId, string WeChat_AppId)//生成订单详情
        {
            #region 主表构造                        
            // GetGOODSDELIVERDetail returns a model with a null GOODSDELIVER_ID when the bill is
            // not found, which the next check turns into a null result.
            AlsaRen.Common.Model.GOODSDELIVERModel goodsdeliverModel = GOODSDELIVERHelper.GetGOODSDELIVERDetail(transaction, OrderId);
            if (goodsdeliverModel.GOODSDELIVER_ID == null)
            {
                return null;
            }
            string RESERVATION_DATE = "";
            // The purchase is loaded by the bill's PURCHASE_ID; RESERVATION_DATE stays "" when
            // Select does not find it.
            PURCHASE purchase = new PURCHASE(transaction);
            purchase.PURCHASE_ID = goodsdeliverModel.PURCHASE_ID.TryParseToInt(0);
            if (purchase.Select())
            {
                RESERVATION_DATE = purchase.PROINST_ENDDATE.TryParseToString();
            }
            string SELLER_TELEPHONE = "";
            // For the one app id compared here, the phone comes from the delivery staff on the
            // bill; for any other app id it comes from the supplier's mobile, or stays "" if the
            // supplier is not found.
            if (WeChat_AppId == "YOUR_WECHAT_APPID")//学生端从账户中取
            {
                SELLER_TELEPHONE = goodsdeliverModel.GOODSDELIVER_STAFFTEL;
            }
            else
            {
                SUPPLIER supplier = new SUPPLIER(transaction);
                supplier.SUPPLIER_ID = goodsdeliverModel.SUPPLIER_ID;
                if (supplier.Select())
                {
                    SELLER_TELEPHONE = supplier.SUPPLIER_MOBILE;
                }
            }

            #endregion

            #region 明细表构造
            // All detail lines of this bill are loaded directly, with no keyword filter and no
            // paging, so the totals below cover every line.
            DataTable GOODSDELIVERDETAIL_Dt = new SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_GOODSDELIVERDETAIL WHERE GOODSDELIVER_ID = " + goodsdeliverModel.GOODSDELIVER_ID);
            // Lines are ordered by description descending, then by ID ascending; ToTable applies
            // that order to the rows used for the list and the image lookup.
            GOODSDELIVERDETAIL_Dt.DefaultView.Sort = "GOODSDELIVERDETAIL_DESC desc,GOODSDELIVERDETAIL_ID";
            GOODSDELIVERDETAIL_Dt = GOODSDELIVERDETAIL_Dt.DefaultView.ToTable();
            // Commodity images are fetched once for the whole table; the lookup below matches an
            // image's TABLE_ID against the line's SELLERCOMMODITY_ID.
            List<IMAGEModel> IMAGE_List = IMAGEHelper.GetBillImageList(transaction, GOODSDELIVERDETAIL_Dt);
            List<MallOrderDetailModel> mallorderdetalilModelList = new List<MallOrderDetailModel>();
            foreach (DataRow drDetail in GOODSDELIVERDETAIL_Dt.Rows)
            {
                // ORDER_COUNT takes DELIVER_TOTALCOUNT and ORDER_AMOUNT takes DELIVER_PRICE, both
                // as decimal with 0 passed as the default. IMAGE_PATH is the URL of the first
                // matching image, or "" when none matches.
                MallOrderDetailModel mallorderdetailModel = new MallOrderDetailModel()
                {
                    SALEDETAIL_ID = drDetail["GOODSDELIVERDETAIL_ID"].TryParseToInt(0),
                    SALEBILL_ID = drDetail["GOODSDELIVER_ID"].TryParseToInt(0),
                    COMMODITY_ID = drDetail["SELLERCOMMODITY_ID"].TryParseToInt(0),
                    COMMODITY_CODE = drDetail["COMMODITY_CODE"].ToString(),
                    COMMODITY_BARCODE = drDetail["COMMODITY_BARCODE"].ToString(),
                    COMMODITY_UNIT = drDetail["COMMODITY_UNIT"].ToString(),
                    COMMODITY_RULE = drDetail["COMMODITY_RULE"].ToString(),
                    COMMODITY_NAME = drDetail["COMMODITY_NAME"].ToString(),
                    ORDER_COUNT = drDetail["DELIVER_TOTALCOUNT"].TryParseToDecimal(0),
                    AVERAGE_PRICE = drDetail["AVERAGE_PRICE"].TryParseToDecimal(0),
                    ORDER_AMOUNT = drDetail["DELIVER_PRICE"].TryParseToDecimal(0),
                    GOODSDELIVERDETAIL_DESC = drDetail["GOODSDELIVERDETAIL_DESC"].ToString(),
                    IMAGE_PATH = IMAGE_List.Exists(o => o.TABLE_ID == drDetail["SELLERCOMMODITY_ID"].TryParseToInt(0)) ? IMAGE_List.Find(o => o.TABLE_ID == drDetail["SELLERCOMMODITY_ID"].TryParseToInt(0)).IMAGE_URL : ""
                };
                // Lines are added in the sorted order set above, so the client receives them in
                // that order.
                mallorderdetalilModelList.Add(mallorderdetailModel);
            }
            #endregion

            #region 图片

            // TotalCount is only needed to satisfy the ref parameter of GetIMAGEList and is not
            // used afterwards.
            int TotalCount = 0;
            // These are images attached to the delivery bill itself, keyed by table name
            // T_GOODSDELIVER and the bill ID; page 1 with size 9999 fetches them in a single page.
            SearchModel<IMAGEModel> searchModelimage = new SearchModel<IMAGEModel>()
            {
                SearchParameter = new IMAGEModel()
                {
                    TABLE_ID = goodsdeliverModel.GOODSDELIVER_ID,
                    TABLE_NAME = "T_GOODSDELIVER"
                },
                PageIndex = 1,
                PageSize = 9999
            };
            // This list goes into IMAGELIST on the order, separate from the per-line commodity
            // images.
            List<IMAGEModel> IMAGEList = IMAGEHelper.GetIMAGEList(transaction, ref TotalCount, searchModelimage);

            #endregion

            // GOODSDELIVER_ID.Value cannot be null here because that case returned earlier.
            // RECORD_COUNT is the number of detail lines, and the two totals are Compute sums over
            // the same table. For example, lines with DELIVER_PRICE 12.5 and 7.5 give ORDER_AMOUNT
            // 20 and RECORD_COUNT 2; with no lines the sum is DBNull, which is parsed with 0
            // passed as the default.
            MallOrderModel mallorderModel = new MallOrderModel()
            {
                SALEBILL_ID = goodsdeliverModel.GOODSDELIVER_ID.Value,
                SHOPNAME = goodsdeliverModel.SHOPNAME,
                SUPPLIER_NAME = goodsdeliverModel.SUPPLIER_NAME,
                SELLER_TELEPHONE = SELLER_TELEPHONE,
                ORDER_DATE = goodsdeliverModel.OPERATE_DATE.ToString(),
                ORDER_PERSON = goodsdeliverModel.GOODSDELIVER_STAFF,
                ORDER_PERSONTEL = goodsdeliverModel.GOODSDELIVER_STAFFTEL,
                SALEBILL_DESC = goodsdeliverModel.GOODSDELIVER_DESC,
                SALEBILL_STATE = goodsdeliverModel.DELIVER_STATE,
                ADDRESS = goodsdeliverModel.DELIVERY_ADDRESS,
                SALEBILL_CODE = goodsdeliverModel.GOODSDELIVER_CODE,
                RESERVATION_DATE = RESERVATION_DATE,
                WAREHOUSE_NAME = goodsdeliverModel.WAREHOUSE_NAME,
                RECORD_COUNT = GOODSDELIVERDETAIL_Dt.Rows.Count,
                TOTAL_COUNT = GOODSDELIVERDETAIL_Dt.Compute("sum(DELIVER_TOTALCOUNT)", "").TryParseToDecimal(0),
                ORDER_AMOUNT = GOODSDELIVERDETAIL_Dt.Compute("sum(DELIVER_PRICE)", "").TryParseToDecimal(0),
                IMAGELIST = IMAGEList,
                CommodityList = mallorderdetalilModelList
            };

            // The finished order holds the header, the sorted detail lines and both kinds of
            // images.
            return mallorderModel;
        }
    }
#pragma warning restore 1591
}
