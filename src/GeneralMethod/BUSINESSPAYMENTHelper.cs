/*
 * Reads, saves and soft-deletes payment detail records through the BUSINESSPAYMENT storage object,
 * converting between it and BUSINESSPAYMENTModel. The list query builds a SQL condition from the
 * search parameters and loads the matching rows. It then filters by keyword, sorts and pages in
 * memory on the DataTable, and maps each remaining row to a model. Detail, save and delete each
 * create a storage object on the caller's transaction, set its BUSINESSPAYMENT_ID and call Select
 * before reading or changing it. Save chooses between update and insert by whether the model
 * carries an ID, and both paths copy fields through SynchroModelToObject.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 金额明细表业务逻辑类
    /// </summary>
public class BUSINESSPAYMENTHelper
{
    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="transaction"></param>
    /// <param name="TotalCount"></param>
    /// <param name="searchModel"></param>
    /// <returns></returns>
    public static List<BUSINESSPAYMENTModel> GetBUSINESSPAYMENTList(Transaction transaction, ref int TotalCount, SearchModel<BUSINESSPAYMENTModel> searchModel)
      {
          List<BUSINESSPAYMENTModel> List = new List<BUSINESSPAYMENTModel>();
          string whereSql = "";
          string orKeyWordSql = "";
          // With no SearchParameter, whereSql stays empty and FillDataTable gets no condition, so
          // every row of the table is loaded.
          if (searchModel.SearchParameter!= null)
          {
               whereSql = OperationDataHelper<BUSINESSPAYMENTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType); 
               // The WHERE keyword is added only when GetWhereSQL returned a condition, so an
               // empty parameter set never yields a bare WHERE.
               if (whereSql != "")
               {
                   whereSql = "WHERE " + whereSql;
               }
          }
          // The storage object runs the query inside the caller's transaction and returns the
          // matching rows as a DataTable, which all later steps work on.
          DataTable dt = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPAYMENT(transaction).FillDataTable(whereSql);

          // Keyword search runs after the database query, as a DataView RowFilter, so it can only
          // narrow the rows already fetched by whereSql; each comma-separated key is used as a
          // column name in the filter expression.
          if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
          {
            string[] keys = searchModel.keyWord.Key.Split(',');
            // Single quotes are doubled so the value stays inside the quoted like literal; for Key
            // "A,B" and Value "x'y" the filter becomes A like '%x''y%' or B like '%x''y%',
            // matching rows where either column contains the text.
            string keyWordValue = ("" + searchModel.keyWord.Value).Replace("'", "''");
            foreach (string key in keys)
            {
               orKeyWordSql += (orKeyWordSql == "" ? "" : " or ") + key + " like '%" + keyWordValue + "%'";
            }
          }

          if (orKeyWordSql != "")
          {
            dt.DefaultView.RowFilter = orKeyWordSql;
          }

          // Sorting is set on the same view as the keyword filter, and ToTable copies only the
          // filtered rows in sorted order; an empty SortStr leaves the fetched order.
          dt.DefaultView.Sort = searchModel.SortStr;
          dt = dt.DefaultView.ToTable();
          // The count is taken before paging, so TotalCount is the full number of matches while
          // the returned list holds only the requested page.
          TotalCount= dt.Rows.Count;
          dt=CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
          foreach (DataRow dr in dt.Rows)
          {
     // Each column is read by name and must exist in the loaded table, otherwise the DataRow
     // indexer throws; SERVERPARTSHOP_ID is read as text, unlike the other IDs, and the status is
     // narrowed to short.
     BUSINESSPAYMENTModel m = new BUSINESSPAYMENTModel();
     m.TOTAL_COUNT = dr["TOTAL_COUNT"].TryParseToDouble(0);
     m.STARTDATE = dr["STARTDATE"].TryParseToInt(0);
     m.ENDDATE = dr["ENDDATE"].TryParseToInt(0);
     m.ENDACCOUNT_STARTDATE = dr["ENDACCOUNT_STARTDATE"].TryParseToInt(0);
     m.ENDACCOUNT_ENDDATE = dr["ENDACCOUNT_ENDDATE"].TryParseToInt(0);
     m.GUARANTEERATIO = dr["GUARANTEERATIO"].TryParseToDouble(0);
     m.NATUREDAY = dr["NATUREDAY"].TryParseToInt(0);
     m.BUSINESSDAYS = dr["BUSINESSDAYS"].TryParseToInt(0);
     m.OPERATE_DATE = dr["OPERATE_DATE"].TryParseToLong(0);
     m.BUSINESSPAYMENT_STATUS = (short)dr["BUSINESSPAYMENT_STATUS"].TryParseToInt(0);
     m.BUSINESSPAYMENT_DESC = dr["BUSINESSPAYMENT_DESC"].ToString();
     m.BUSINESSPAYMENT_ID = dr["BUSINESSPAYMENT_ID"].TryParseToInt(0);
     m.SHOPROYALTY_ID = dr["SHOPROYALTY_ID"].TryParseToInt(0);
     m.REGISTERCOMPACT_ID = dr["REGISTERCOMPACT_ID"].TryParseToInt(0);
     m.REGISTERCOMPACT_NAME = dr["REGISTERCOMPACT_NAME"].ToString();
     m.BUSINESSPROJECT_ID = dr["BUSINESSPROJECT_ID"].TryParseToInt(0);
     m.BUSINESSPROJECT_NAME = dr["BUSINESSPROJECT_NAME"].ToString();
     m.MERCHANTS_ID = dr["MERCHANTS_ID"].TryParseToInt(0);
     m.MERCHANTS_NAME = dr["MERCHANTS_NAME"].ToString();
     m.SERVERPART_ID = dr["SERVERPART_ID"].TryParseToInt(0);
     m.SERVERPART_NAME = dr["SERVERPART_NAME"].ToString();
     m.SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString();
     m.SERVERPARTSHOP_NAME = dr["SERVERPARTSHOP_NAME"].ToString();
     m.BUSINESS_TYPE = dr["BUSINESS_TYPE"].TryParseToInt(0);
     m.BUSINESS_BRAND = dr["BUSINESS_BRAND"].TryParseToInt(0);
     m.BUSINESS_BRANDNAME = dr["BUSINESS_BRANDNAME"].ToString();
     m.REVENUE_ACCOUNT = dr["REVENUE_ACCOUNT"].TryParseToDouble(0);
     m.ACTUAL_REVENUE = dr["ACTUAL_REVENUE"].TryParseToDouble(0);
     m.TICKET_COUNT = dr["TICKET_COUNT"].TryParseToInt(0);
              List.Add(m);
          }
          return List;

      }
    /// <summary>
    /// 查询详情
    /// </summary>
    /// <param name="transaction"></param>
    /// <param name="BUSINESSPAYMENTId"></param>
    /// <returns></returns>
        public static BUSINESSPAYMENTModel GetBUSINESSPAYMENTDetail(Transaction transaction, int BUSINESSPAYMENTId)
        {
            // If Select finds no record, this model is returned with no field set, so callers get
            // an object rather than null and must tell the case apart by its contents.
            BUSINESSPAYMENTModel myModel = new BUSINESSPAYMENTModel();
            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPAYMENT m = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPAYMENT(transaction);
            // Select uses the key set here to load the record into m; the field copy below runs
            // only when it returns true.
            m.BUSINESSPAYMENT_ID = BUSINESSPAYMENTId;
            if (m.Select())
            {
                   myModel.TOTAL_COUNT = m.TOTAL_COUNT;
                   myModel.STARTDATE = m.STARTDATE;
                   myModel.ENDDATE = m.ENDDATE;
                   myModel.ENDACCOUNT_STARTDATE = m.ENDACCOUNT_STARTDATE;
                   myModel.ENDACCOUNT_ENDDATE = m.ENDACCOUNT_ENDDATE;
                   myModel.GUARANTEERATIO = m.GUARANTEERATIO;
                   myModel.NATUREDAY = m.NATUREDAY;
                   myModel.BUSINESSDAYS = m.BUSINESSDAYS;
                   myModel.OPERATE_DATE = m.OPERATE_DATE;
                   myModel.BUSINESSPAYMENT_STATUS = m.BUSINESSPAYMENT_STATUS;
                   myModel.BUSINESSPAYMENT_DESC = m.BUSINESSPAYMENT_DESC;
                   myModel.BUSINESSPAYMENT_ID = m.BUSINESSPAYMENT_ID;
                   myModel.SHOPROYALTY_ID = m.SHOPROYALTY_ID;
                   myModel.REGISTERCOMPACT_ID = m.REGISTERCOMPACT_ID;
                   myModel.REGISTERCOMPACT_NAME = m.REGISTERCOMPACT_NAME;
                   myModel.BUSINESSPROJECT_ID = m.BUSINESSPROJECT_ID;
                   myModel.BUSINESSPROJECT_NAME = m.BUSINESSPROJECT_NAME;
                   myModel.MERCHANTS_ID = m.MERCHANTS_ID;
                   myModel.MERCHANTS_NAME = m.MERCHANTS_NAME;
                   myModel.SERVERPART_ID = m.SERVERPART_ID;
                   myModel.SERVERPART_NAME = m.SERVERPART_NAME;
                   myModel.SERVERPARTSHOP_ID = m.SERVERPARTSHOP_ID;
                   myModel.SERVERPARTSHOP_NAME = m.SERVERPARTSHOP_NAME;
                   myModel.BUSINESS_TYPE = m.BUSINESS_TYPE;
                   myModel.BUSINESS_BRAND = m.BUSINESS_BRAND;
                   myModel.BUSINESS_BRANDNAME = m.BUSINESS_BRANDNAME;
                   myModel.REVENUE_ACCOUNT = m.REVENUE_ACCOUNT;
                   myModel.ACTUAL_REVENUE = m.ACTUAL_REVENUE;
                   myModel.TICKET_COUNT = m.TICKET_COUNT;
            }

            return myModel;
        }
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="transaction"></param>
    /// <param name="businesspaymentModel"></param>
    /// <returns></returns>
        public static bool SynchroBUSINESSPAYMENT(Transaction transaction, BUSINESSPAYMENTModel businesspaymentModel)
        {
            bool IsSuccess = true;
            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPAYMENT m = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPAYMENT(transaction);
            // A model with an ID means updating an existing record; a model without one means
            // inserting a new record.
            if (businesspaymentModel.BUSINESSPAYMENT_ID != null)
            {
                m.BUSINESSPAYMENT_ID = businesspaymentModel.BUSINESSPAYMENT_ID;
                // An ID with no matching record is reported as failure and nothing is written.
                if (m.Select())
                {
                     SynchroModelToObject(m, businesspaymentModel);
                     m.Update();
                }
                else
                 {
                     IsSuccess = false;
                 }
            }
            else
            {
                // On insert the model's fields are copied onto a fresh storage object whose key
                // has not been set.
                SynchroModelToObject(m, businesspaymentModel);
                m.Insert();
            }
            
            // The results of Update and Insert do not affect this value, so true only means the
            // record was found or an insert was attempted.
            return IsSuccess;
        }
    /// <summary>
    /// 对象转换方法
    /// </summary>
    /// <param name="_BUSINESSPAYMENT"></param>
    /// <param name="businesspaymentModel"></param>
        public static void SynchroModelToObject(SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPAYMENT _BUSINESSPAYMENT, BUSINESSPAYMENTModel businesspaymentModel)
        {
                    // Copies every model field except BUSINESSPAYMENT_ID onto the storage object,
                    // so on update the key set before Select is kept; it writes nothing to the
                    // database, and callers must call Update or Insert afterwards.
                    _BUSINESSPAYMENT.TOTAL_COUNT = businesspaymentModel.TOTAL_COUNT;
                    _BUSINESSPAYMENT.STARTDATE = businesspaymentModel.STARTDATE;
                    _BUSINESSPAYMENT.ENDDATE = businesspaymentModel.ENDDATE;
                    _BUSINESSPAYMENT.ENDACCOUNT_STARTDATE = businesspaymentModel.ENDACCOUNT_STARTDATE;
                    _BUSINESSPAYMENT.ENDACCOUNT_ENDDATE = businesspaymentModel.ENDACCOUNT_ENDDATE;
                    _BUSINESSPAYMENT.GUARANTEERATIO = businesspaymentModel.GUARANTEERATIO;
                    _BUSINESSPAYMENT.NATUREDAY = businesspaymentModel.NATUREDAY;
                    _BUSINESSPAYMENT.BUSINESSDAYS = businesspaymentModel.BUSINESSDAYS;
                    _BUSINESSPAYMENT.OPERATE_DATE = businesspaymentModel.OPERATE_DATE;
                    _BUSINESSPAYMENT.BUSINESSPAYMENT_STATUS = businesspaymentModel.BUSINESSPAYMENT_STATUS;
                    _BUSINESSPAYMENT.BUSINESSPAYMENT_DESC = businesspaymentModel.BUSINESSPAYMENT_DESC;
                    _BUSINESSPAYMENT.SHOPROYALTY_ID = businesspaymentModel.SHOPROYALTY_ID;
                    _BUSINESSPAYMENT.REGISTERCOMPACT_ID = businesspaymentModel.REGISTERCOMPACT_ID;
                    _BUSINESSPAYMENT.REGISTERCOMPACT_NAME = businesspaymentModel.REGISTERCOMPACT_NAME;
                    _BUSINESSPAYMENT.BUSINESSPROJECT_ID = businesspaymentModel.BUSINESSPROJECT_ID;
                    _BUSINESSPAYMENT.BUSINESSPROJECT_NAME = businesspaymentModel.BUSINESSPROJECT_NAME;
                    _BUSINESSPAYMENT.MERCHANTS_ID = businesspaymentModel.MERCHANTS_ID;
                    _BUSINESSPAYMENT.MERCHANTS_NAME = businesspaymentModel.MERCHANTS_NAME;
                    _BUSINESSPAYMENT.SERVERPART_ID = businesspaymentModel.SERVERPART_ID;
                    _BUSINESSPAYMENT.SERVERPART_NAME = businesspaymentModel.SERVERPART_NAME;
                    _BUSINESSPAYMENT.SERVERPARTSHOP_ID = businesspaymentModel.SERVERPARTSHOP_ID;
                    _BUSINESSPAYMENT.SERVERPARTSHOP_NAME = businesspaymentModel.SERVERPARTSHOP_NAME;
                    _BUSINESSPAYMENT.BUSINESS_TYPE = businesspaymentModel.BUSINESS_TYPE;
                    _BUSINESSPAYMENT.BUSINESS_BRAND = businesspaymentModel.BUSINESS_BRAND;
                    _BUSINESSPAYMENT.BUSINESS_BRANDNAME = businesspaymentModel.BUSINESS_BRANDNAME;
                    _BUSINESSPAYMENT.REVENUE_ACCOUNT = businesspaymentModel.REVENUE_ACCOUNT;
                    _BUSINESSPAYMENT.ACTUAL_REVENUE = businesspaymentModel.ACTUAL_REVENUE;
                    _BUSINESSPAYMENT.TICKET_COUNT = businesspaymentModel.TICKET_COUNT;
        }
    /// <summary>
    /// 删掉
    /// </summary>
    /// <param name="transaction"></param>
    /// <param name="BUSINESSPAYMENTId"></param>
    /// <returns></returns>
        public static bool DeleteBUSINESSPAYMENT(Transaction transaction, int? BUSINESSPAYMENTId)
        {
            // Stays false for a null ID or when Select finds no record.
            bool isSuccess = false;
          
            if (BUSINESSPAYMENTId!=null)
            {
                SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPAYMENT m = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPAYMENT(transaction);
                    m.BUSINESSPAYMENT_ID = BUSINESSPAYMENTId;
                    if (m.Select())
                    {  
                        // The record is not removed; it is kept and saved with status 0, and the
                        // result of Update becomes the return value.
                        m.BUSINESSPAYMENT_STATUS = 0;//已删除
                        isSuccess = m.Update();
                    }
            }
            return isSuccess;
        }

}
}
