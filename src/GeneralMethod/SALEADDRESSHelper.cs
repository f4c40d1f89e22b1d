/*
 * Reads and writes sale address rows in MOBILESERVICE_PLATFORM.T_SALEADDRESS using an APPMANAGE
 * made from the caller's transaction, with no commit done here. The list query narrows rows in SQL
 * through the search parameters, then applies an in-memory keyword filter, sort and page. It turns
 * each kept row into a SALEADDRESSModel via BindDataRowToModel, also used by the single-record
 * lookup. SynchroSALEADDRESS updates when the model holds a SALEADDRESS_ID and inserts with a key
 * from SEQ_SALEADDRESS when it does not.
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
    public class SALEADDRESSHelper
    {
       
        /// <summary>
        /// Overload that discards the total count for callers that only want the page.
        /// </summary>
        public static List<SALEADDRESSModel> GetSALEADDRESSList(Transaction transaction, SearchModel<SALEADDRESSModel> searchModel)
        {
            int totalCount = 0;
            return GetSALEADDRESSList(transaction, ref totalCount, searchModel);
        }
        /// <summary>
        /// Returns the requested page and sets TotalCount to the number of rows left after SQL
        /// conditions and keyword filtering, before paging.
        /// </summary>
        public static List<SALEADDRESSModel> GetSALEADDRESSList(Transaction transaction,ref int TotalCount, SearchModel<SALEADDRESSModel> searchModel)
        {
            List<SALEADDRESSModel> reList = new List<SALEADDRESSModel>();                  
            APPMANAGE app = new APPMANAGE(transaction);

            // With no search parameters, or none producing a condition, no WHERE clause is added
            // and every row is read.
            string whereSql = "";
            if (searchModel.SearchParameter != null)
            {
                whereSql = OperationDataHelper<SALEADDRESSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSql != "")
                {
                    whereSql = " WHERE " + whereSql;
                }
            }            

            DataTable dt = app.ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SALEADDRESS" + whereSql);

            string filter = "";
            // Key may name several columns separated by commas; a null keyword or a blank Key
            // leaves the rows unfiltered.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keys = searchModel.keyWord.Key.Split(',');
                // Doubling quotes keeps the value inside the DataView literal; Key
                // "USER_NAME,ADDRESS" with Value "O'Neil" gives "USER_NAME like '%O''Neil%' or
                // ADDRESS like '%O''Neil%'".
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

            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered, sorted view as a new table so the count and
            // paging operate on that order.
            dt = dt.DefaultView.ToTable();
            // Counted before paging so it reflects all filtered rows.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);


            foreach (DataRow row in dt.Rows)
            {
                SALEADDRESSModel model = new SALEADDRESSModel();
                BindDataRowToModel(row, model);
                reList.Add(model);
            }
            return reList;
        }

        /// <summary>
        /// Maps a row into the model by column name; a missing column makes the indexer throw.
        /// </summary>
        public static void BindDataRowToModel(DataRow drSALEADDRESS, SALEADDRESSModel saleaddressModel)
        {                                 
            // NULL columns stringify to "" through DBNull.ToString(), so numeric and date
            // properties are assigned only when a value is present and otherwise keep what the
            // model already holds.
            if (drSALEADDRESS["SALEADDRESS_ID"].ToString() != "")
            {
                saleaddressModel.SALEADDRESS_ID = TypeParseExtenions.TryParseToInt(drSALEADDRESS["SALEADDRESS_ID"]);
            }
            if (drSALEADDRESS["SALEBILL_ID"].ToString() != "")
            {
                saleaddressModel.SALEBILL_ID = TypeParseExtenions.TryParseToInt(drSALEADDRESS["SALEBILL_ID"]);
            }
            // String columns are assigned directly, turning NULL into "".
            saleaddressModel.USER_NAME = drSALEADDRESS["USER_NAME"].ToString();
            if (drSALEADDRESS["USER_SEX"].ToString() != "")
            {
                // USER_SEX is parsed as a short, unlike the other numeric columns here, which are
                // parsed as int.
                saleaddressModel.USER_SEX = TypeParseExtenions.TryParseToShort(drSALEADDRESS["USER_SEX"]);
            }
            saleaddressModel.MOBILEPHONE = drSALEADDRESS["MOBILEPHONE"].ToString();
            saleaddressModel.ADDRESS = drSALEADDRESS["ADDRESS"].ToString();
            saleaddressModel.DOORPLATE = drSALEADDRESS["DOORPLATE"].ToString();
            if (drSALEADDRESS["ISVALID"].ToString() != "")
            {
                saleaddressModel.ISVALID = TypeParseExtenions.TryParseToInt(drSALEADDRESS["ISVALID"]);
            }
            if (drSALEADDRESS["CREATE_STAFF_ID"].ToString() != "")
            {
                saleaddressModel.CREATE_STAFF_ID = TypeParseExtenions.TryParseToInt(drSALEADDRESS["CREATE_STAFF_ID"]);
            }
            saleaddressModel.CREATE_STAFF_NAME = drSALEADDRESS["CREATE_STAFF_NAME"].ToString();
            if (drSALEADDRESS["CREATE_DATE"].ToString() != "")
            {
                saleaddressModel.CREATE_DATE =TypeParseExtenions.TryParseToDateTime(drSALEADDRESS["CREATE_DATE"]);
            }
            if (drSALEADDRESS["UPDATE_STAFF_ID"].ToString() != "")
            {
                saleaddressModel.UPDATE_STAFF_ID = TypeParseExtenions.TryParseToInt(drSALEADDRESS["UPDATE_STAFF_ID"]);
            }
            saleaddressModel.UPDATE_STAFF_NAME = drSALEADDRESS["UPDATE_STAFF_NAME"].ToString();
            if (drSALEADDRESS["UPDATE_DATE"].ToString() != "")
            {
                saleaddressModel.UPDATE_DATE =TypeParseExtenions.TryParseToDateTime(drSALEADDRESS["UPDATE_DATE"]);
            }                      
        }

        /// <summary>
        /// Returns a new empty model, not null, when no row has this key.
        /// </summary>
        public static SALEADDRESSModel GetSALEADDRESSDetail(Transaction transaction, int SALEADDRESSId)
        {
            SALEADDRESSModel saleaddressModel = new SALEADDRESSModel();
            string whereSql = "WHERE SALEADDRESS_ID = " + SALEADDRESSId.ToString();

            DataTable dt = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SALEADDRESS " + whereSql);
            if (dt.Rows.Count > 0)
            {
                // Only the first returned row is bound.
                BindDataRowToModel(dt.Rows[0], saleaddressModel);
            }
            return saleaddressModel;
        }

        /// <summary>
        /// Updates when SALEADDRESS_ID is set and a row with it exists, inserts when the ID is
        /// null, and returns false without writing when the ID is set but not found.
        /// </summary>
        public static bool SynchroSALEADDRESS(Transaction transaction, SALEADDRESSModel saleaddressModel)
        {
            bool success = true;
            string execString;
            List<string> specialField = new List<string>();//存放要置空的字段            
            Dictionary<string, string> specialSQLField = new Dictionary<string, string>();//存放特殊格式的表达式，如GIS_GEOMETRY=sdo_geometry(:GIS_GEOMETRY,2326)
            string tableName = "MOBILESERVICE_PLATFORM.T_SALEADDRESS";
            string pkName = "SALEADDRESS_ID";
            string seqName = "SEQ_SALEADDRESS";
            APPMANAGE app = new APPMANAGE(transaction);
            if (saleaddressModel.SALEADDRESS_ID != null)
            {
                string whereSql = " WHERE SALEADDRESS_ID = " + saleaddressModel.SALEADDRESS_ID.ToString() ;
                DataTable dt = app.ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_SALEADDRESS" + whereSql);
                // The update statement is built with the same WHERE clause used for this existence
                // check.
                if (dt.Rows.Count > 0)
                {
                    execString = OperationDataHelper<SALEADDRESSModel>.GetTableExcuteSQL(saleaddressModel, DataOperationType.Modify, tableName, pkName, seqName, specialSQLField, specialField, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The sequence value is fetched first and stored on the model, so the insert SQL
                // is built from a model that already has its key and the caller sees the new ID.
                DataTable dtSeq = app.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                saleaddressModel.SALEADDRESS_ID = dtSeq.Rows[0][0].TryParseToInt();
                execString =OperationDataHelper<SALEADDRESSModel>.GetTableExcuteSQL(saleaddressModel, DataOperationType.Insert, tableName, pkName, seqName, specialSQLField, specialField);
            }            
            // Nothing here sets success to false, so a completed call returns true; exceptions
            // from execution pass to the caller.
            app.ExecuteNonQuery(execString);
            return success;
        }


        public static bool DeleteSALEADDRESS(Transaction transaction, int? SALEADDRESSId)
        {
            bool success = false;
            return success;
        }
    }
}
