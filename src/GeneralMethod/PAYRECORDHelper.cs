/*
 * Reads and writes payment records in MOBILESERVICE_PLATFORM.T_PAYRECORD, building each APPMANAGE
 * from the transaction passed in; nothing here commits, so that is left to the caller. The list
 * query narrows rows in SQL by the search parameters, then filters, sorts and pages them in
 * memory. It maps the remaining rows to PAYRECORDModel through BindDataRowToModel, which the
 * detail lookup reuses for a single row. SynchroPAYRECORD chooses update or insert by whether the
 * model already carries a PAYRECORD_ID, and draws a new key from SEQ_PAYRECORD for inserts.
 */
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.MobileServicePlatform.Business;




namespace AlsaRen.Common.GeneralMethod
{
    public class PAYRECORDHelper
    {
       
        /// <summary>
        /// Overload for callers that do not need the total; the count is computed and then dropped.
        /// </summary>
        public static List<PAYRECORDModel> GetPAYRECORDList(Transaction transaction, SearchModel<PAYRECORDModel> searchModel)
        {
            int totalCount = 0;
            return GetPAYRECORDList(transaction, ref totalCount, searchModel);
        }
        /// <summary>
        /// Returns one page of matching records and reports through TotalCount how many rows
        /// matched before paging, so a caller can size a pager.
        /// </summary>
        public static List<PAYRECORDModel> GetPAYRECORDList(Transaction transaction,ref int TotalCount, SearchModel<PAYRECORDModel> searchModel)
        {
            List<PAYRECORDModel> reList = new List<PAYRECORDModel>();                  
            APPMANAGE app = new APPMANAGE(transaction);

            // Stays empty when there are no search parameters or they yield no condition, and the
            // query then reads the whole table.
            string whereSql = "";
            if (searchModel.SearchParameter != null)
            {
                whereSql = OperationDataHelper<PAYRECORDModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSql != "")
                {
                    whereSql = " WHERE " + whereSql;
                }
            }            

            DataTable dt = app.ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_PAYRECORD" + whereSql);

            string filter = "";
            // Keyword matching runs in memory, not in SQL: Key lists one or more comma-separated
            // column names and Value is the text searched for, and a blank Key skips this filter.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                // Quotes are doubled because the value sits inside a quoted DataView filter
                // literal; Key "SHOPCODE,PAY_STATE" with Value "a'b" gives "SHOPCODE like '%a''b%'
                // or PAY_STATE like '%a''b%'", so a row passes if any listed column contains the
                // text.
                string keyValue = searchModel.keyWord.Value == null ? null : searchModel.keyWord.Value.Replace("'", "''");
                foreach (var item in keys)
                {
                    filter += (filter == "" ? "" : " or ") + item + " like '%" + keyValue + "%'";
                }
            }
            if (filter != "")
            {
                dt.DefaultView.RowFilter = filter;
            }

            // Filter and sort only shape the view; ToTable copies the visible rows in that order
            // into a new table, so the count and paging below see the final result.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // Taken before paging, so it counts every filtered row rather than only the page
            // returned.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);


            foreach (DataRow row in dt.Rows)
            {
                PAYRECORDModel model = new PAYRECORDModel();
                BindDataRowToModel(row, model);
                reList.Add(model);
            }
            return reList;
        }

        /// <summary>
        /// Copies one row into the model by column name; every column read here must exist in the
        /// row's table, or the indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drPAYRECORD, PAYRECORDModel payrecordModel)
        {                                 
            // A NULL column reads as an empty string through DBNull.ToString(), so numeric and
            // date properties are set only when text is present and otherwise keep the model's
            // existing value.
            if (drPAYRECORD["PAYRECORD_ID"].ToString() != "")
            {
                payrecordModel.PAYRECORD_ID = TypeParseExtenions.TryParseToInt(drPAYRECORD["PAYRECORD_ID"]);
            }
            // Text columns are copied without a check, so a NULL arrives as "" rather than null.
            payrecordModel.CHANNEL_TYPE = drPAYRECORD["CHANNEL_TYPE"].ToString();
            payrecordModel.SALEBILL_CODE = drPAYRECORD["SALEBILL_CODE"].ToString();
            payrecordModel.MOBILEORDER_CODE = drPAYRECORD["MOBILEORDER_CODE"].ToString();
            if (drPAYRECORD["PROVINCE_CODE"].ToString() != "")
            {
                payrecordModel.PROVINCE_CODE = TypeParseExtenions.TryParseToInt(drPAYRECORD["PROVINCE_CODE"]);
            }
            payrecordModel.SERVERPART_CODE = drPAYRECORD["SERVERPART_CODE"].ToString();
            payrecordModel.SHOPCODE = drPAYRECORD["SHOPCODE"].ToString();
            if (drPAYRECORD["ORDER_DATE"].ToString() != "")
            {
                payrecordModel.ORDER_DATE =TypeParseExtenions.TryParseToDateTime(drPAYRECORD["ORDER_DATE"]);
            }
            if (drPAYRECORD["ORDER_AMOUNT"].ToString() != "")
            {
                payrecordModel.ORDER_AMOUNT = TypeParseExtenions.TryParseToDouble(drPAYRECORD["ORDER_AMOUNT"]);
            }
            payrecordModel.SALE_TYPE = drPAYRECORD["SALE_TYPE"].ToString();
            if (drPAYRECORD["OFFPRICE"].ToString() != "")
            {
                payrecordModel.OFFPRICE = TypeParseExtenions.TryParseToDouble(drPAYRECORD["OFFPRICE"]);
            }
            if (drPAYRECORD["FACTAMOUNT"].ToString() != "")
            {
                payrecordModel.FACTAMOUNT = TypeParseExtenions.TryParseToDouble(drPAYRECORD["FACTAMOUNT"]);
            }
            if (drPAYRECORD["REFUND_FEE"].ToString() != "")
            {
                payrecordModel.REFUND_FEE = TypeParseExtenions.TryParseToDouble(drPAYRECORD["REFUND_FEE"]);
            }
            payrecordModel.REFUND_CODE = drPAYRECORD["REFUND_CODE"].ToString();
            payrecordModel.REFUNDMOBILE_CODE = drPAYRECORD["REFUNDMOBILE_CODE"].ToString();
            if (drPAYRECORD["REFUND_DATE"].ToString() != "")
            {
                payrecordModel.REFUND_DATE =TypeParseExtenions.TryParseToDateTime(drPAYRECORD["REFUND_DATE"]);
            }
            if (drPAYRECORD["PAY_DATE"].ToString() != "")
            {
                payrecordModel.PAY_DATE =TypeParseExtenions.TryParseToDateTime(drPAYRECORD["PAY_DATE"]);
            }
            if (drPAYRECORD["END_DATE"].ToString() != "")
            {
                payrecordModel.END_DATE =TypeParseExtenions.TryParseToDateTime(drPAYRECORD["END_DATE"]);
            }
            payrecordModel.PAY_STATE = drPAYRECORD["PAY_STATE"].ToString();
            payrecordModel.PAYRECORD_DESC = drPAYRECORD["PAYRECORD_DESC"].ToString();                      
        }

        /// <summary>
        /// When no row matches, a fresh empty model is returned instead of null, so a null result
        /// cannot be used to detect a miss.
        /// </summary>
        public static PAYRECORDModel GetPAYRECORDDetail(Transaction transaction, int PAYRECORDId)
        {
            PAYRECORDModel payrecordModel = new PAYRECORDModel();
            string whereSql = "WHERE PAYRECORD_ID = " + PAYRECORDId.ToString();

            DataTable dt = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_PAYRECORD " + whereSql);
            // If several rows come back, only the first is bound.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], payrecordModel);
            }
            return payrecordModel;
        }

        /// <summary>
        /// Saves as an update when PAYRECORD_ID is set and as an insert otherwise, and returns
        /// false without writing when the ID is set but no row has it.
        /// </summary>
        public static bool SynchroPAYRECORD(Transaction transaction, PAYRECORDModel payrecordModel)
        {
            bool success = true;
            string execString;
            List<string> specialField = new List<string>();//存放要置空的字段            
            Dictionary<string, string> specialSQLField = new Dictionary<string, string>();//存放特殊格式的表达式，如GIS_GEOMETRY=sdo_geometry(:GIS_GEOMETRY,2326)
            string tableName = "MOBILESERVICE_PLATFORM.T_PAYRECORD";
            string pkName = "PAYRECORD_ID";
            string seqName = "SEQ_PAYRECORD";
            APPMANAGE app = new APPMANAGE(transaction);
            if (payrecordModel.PAYRECORD_ID != null)
            {
                string whereSql = " WHERE PAYRECORD_ID = " + payrecordModel.PAYRECORD_ID.ToString() ;
                DataTable dt = app.ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_PAYRECORD" + whereSql);
                // The update SQL reuses this same WHERE clause, so it targets exactly the row just
                // found.
                if (dt.Rows.Count > 0)
                {
                    execString = OperationDataHelper<PAYRECORDModel>.GetTableExcuteSQL(payrecordModel, DataOperationType.Modify, tableName, pkName, seqName, specialSQLField, specialField, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A new key comes from the sequence through DUAL and is written back to the model
                // before the insert SQL is built from it, so the caller can read the new ID after
                // the call.
                DataTable dtSeq = app.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                payrecordModel.PAYRECORD_ID = dtSeq.Rows[0][0].TryParseToInt();
                execString =OperationDataHelper<PAYRECORDModel>.GetTableExcuteSQL(payrecordModel, DataOperationType.Insert, tableName, pkName, seqName, specialSQLField, specialField);
            }            
            // success is never set to false, so reaching here returns true; errors from executing
            // the statement are not caught in this method.
            app.ExecuteNonQuery(execString);
            return success;
        }


        public static bool DeletePAYRECORD(Transaction transaction, int? PAYRECORDId)
        {
            bool success = false;
            return success;
        }
    }
}
