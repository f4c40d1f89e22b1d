/*
 * Reads and writes qualification history records through a QUALIFICATION_HIS business object bound
 * to the caller's transaction. The list path passes a SQL condition to FillDataTable, then matches
 * keywords, sorts, counts and pages in memory before copying each row into a model with
 * BindDataRowToModel. The detail path loads one record by its ID with Select and copies its fields
 * into a new model. The save path picks update or insert by whether the model carries an ID, and
 * SynchroModelToObject copies every field except the ID onto the business object.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Coop.Merchant.References;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;
using System.Data.OracleClient;
using OracleType = SuperMap.RealEstate.ServiceModel.TableSchemaExtenions.OracleType;
using HZQR.Common;
using System.Linq.Expressions;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public class QUALIFICATION_HISHelper
    {
        #region 列表
        /// <summary>
        ///  获取资质历史信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<QUALIFICATION_HISModel> GetQUALIFICATION_HISList(Transaction transaction, ref int TotalCount, SearchModel<QUALIFICATION_HISModel> searchModel)
        {
            List<QUALIFICATION_HISModel> listQUALIFICATION_HIS = new List<QUALIFICATION_HISModel>();
            string strWhere = "";
            string strWhere2 = "";
            // An absent SearchParameter or an empty condition leaves strWhere empty, so
            // FillDataTable is called with no filter and returns every record.
            if (searchModel.SearchParameter != null)
            {
                strWhere = searchModel.SearchParameter.GetWhereSQL(searchModel.QueryType);
                if (strWhere != "")
                    strWhere = "WHERE " + strWhere;
            }

            QUALIFICATION_HIS _QUALIFICATION_HIS = new QUALIFICATION_HIS(transaction);
            // strWhere is passed with its "WHERE " prefix already attached. All matching rows are
            // loaded before the keyword filter, sort and page are applied below.
            DataTable dt = _QUALIFICATION_HIS.FillDataTable(strWhere, null);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated name in Key becomes one LIKE clause on Value, joined with "
                // or ". For example, "QUALIFICATION_NAME,QUALIFICATION_CODE" with "AB" gives
                // "QUALIFICATION_NAME like '%AB%' or QUALIFICATION_CODE like '%AB%'". Single
                // quotes in Value are doubled for the filter expression syntax.
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    strWhere2 = strWhere2 + ((strWhere2 == "") ? "" : " or ") + item + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }

            if (strWhere2 != "")
                dt.DefaultView.RowFilter = strWhere2;
            dt.DefaultView.Sort = searchModel.SortStr;
            // Turning the filtered, sorted view into a table fixes both the row set and the order
            // before counting and paging.
            dt = dt.DefaultView.ToTable();
            // The total is counted after keyword filtering and before paging, so callers get the
            // match count across all pages.
            TotalCount = dt.Rows.Count;
            dt = dt.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                QUALIFICATION_HISModel qualification_hisModel = new QUALIFICATION_HISModel();
                // Each row goes through the same binding method as any other caller, so list
                // results follow its rules for empty cells.
                BindDataRowToModel(dr, qualification_hisModel);
                listQUALIFICATION_HIS.Add(qualification_hisModel);
            }
            return listQUALIFICATION_HIS;
        }
        #endregion

        #region 数据绑定

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="drQUALIFICATION_HIS"></param>
        /// <param name="qualification_hisModel"></param>
        public static void BindDataRowToModel(DataRow drQUALIFICATION_HIS, QUALIFICATION_HISModel qualification_hisModel)
        {

            // Each numeric or date field is parsed only when the cell's text is not empty. A
            // database null gives an empty string from ToString, so such a cell leaves the model
            // property at its default instead of being parsed. Every column named here must exist
            // in the row, or the DataRow indexer throws.
            if (drQUALIFICATION_HIS["QUALIFICATION_HIS_ID"].ToString() != "")
            {
                qualification_hisModel.QUALIFICATION_HIS_ID = drQUALIFICATION_HIS["QUALIFICATION_HIS_ID"].TryParseToInt();
            }

            if (drQUALIFICATION_HIS["QUALIFICATION_ID"].ToString() != "")
            {
                qualification_hisModel.QUALIFICATION_ID = drQUALIFICATION_HIS["QUALIFICATION_ID"].TryParseToInt();
            }

            if (drQUALIFICATION_HIS["QUALIFICATION_TYPE"].ToString() != "")
            {
                qualification_hisModel.QUALIFICATION_TYPE = drQUALIFICATION_HIS["QUALIFICATION_TYPE"].TryParseToShort();
            }

            // Text columns are copied without a check, so a null cell becomes an empty string, not
            // null.
            qualification_hisModel.QUALIFICATION_NAME = drQUALIFICATION_HIS["QUALIFICATION_NAME"].ToString();
            qualification_hisModel.QUALIFICATION_CODE = drQUALIFICATION_HIS["QUALIFICATION_CODE"].ToString();
            qualification_hisModel.ISSUING_AUTHORITY = drQUALIFICATION_HIS["ISSUING_AUTHORITY"].ToString();
            if (drQUALIFICATION_HIS["ISSUING_DATE"].ToString() != "")
            {
                // ISSUING_DATE is parsed to an int, while the three QUALIFICATION_*DATE columns
                // below are parsed to longs and OPERATE_DATE to a DateTime. The model's property
                // types have to match these parse calls.
                qualification_hisModel.ISSUING_DATE = drQUALIFICATION_HIS["ISSUING_DATE"].TryParseToInt();
            }

            if (drQUALIFICATION_HIS["QUALIFICATION_STARTDATE"].ToString() != "")
            {
                qualification_hisModel.QUALIFICATION_STARTDATE = drQUALIFICATION_HIS["QUALIFICATION_STARTDATE"].TryParseToLong();
            }

            if (drQUALIFICATION_HIS["QUALIFICATION_ENDDATE"].ToString() != "")
            {
                qualification_hisModel.QUALIFICATION_ENDDATE = drQUALIFICATION_HIS["QUALIFICATION_ENDDATE"].TryParseToLong();
            }

            if (drQUALIFICATION_HIS["QUALIFICATION_DELAYDATE"].ToString() != "")
            {
                qualification_hisModel.QUALIFICATION_DELAYDATE = drQUALIFICATION_HIS["QUALIFICATION_DELAYDATE"].TryParseToLong();
            }

            if (drQUALIFICATION_HIS["BUSINESSMAN_ID"].ToString() != "")
            {
                qualification_hisModel.BUSINESSMAN_ID = drQUALIFICATION_HIS["BUSINESSMAN_ID"].TryParseToInt();
            }

            if (drQUALIFICATION_HIS["SUPPLIER_ID"].ToString() != "")
            {
                qualification_hisModel.SUPPLIER_ID = drQUALIFICATION_HIS["SUPPLIER_ID"].TryParseToInt();
            }

            if (drQUALIFICATION_HIS["STAFF_ID"].ToString() != "")
            {
                qualification_hisModel.STAFF_ID = drQUALIFICATION_HIS["STAFF_ID"].TryParseToInt();
            }

            qualification_hisModel.STAFF_NAME = drQUALIFICATION_HIS["STAFF_NAME"].ToString();
            if (drQUALIFICATION_HIS["OPERATE_DATE"].ToString() != "")
            {
                qualification_hisModel.OPERATE_DATE = drQUALIFICATION_HIS["OPERATE_DATE"].TryParseToDateTime();
            }

            if (drQUALIFICATION_HIS["QUALIFICATION_STATE"].ToString() != "")
            {
                qualification_hisModel.QUALIFICATION_STATE = drQUALIFICATION_HIS["QUALIFICATION_STATE"].TryParseToShort();
            }

            qualification_hisModel.QUALIFICATION_DESC = drQUALIFICATION_HIS["QUALIFICATION_DESC"].ToString();
        }
        #endregion

        #region 详情

        /// <summary>
        /// 根据编号获取资质历史信息详情
        /// </summary>
        /// <returns>The QUALIFICATION_HIS detail.</returns>
        /// <param name="transaction"></param>
        /// <param name="QUALIFICATION_HISId"></param>
        public static QUALIFICATION_HISModel GetQUALIFICATION_HISDetail(Transaction transaction, int QUALIFICATION_HISId)
        {
            // When Select returns false, the method still returns this new model with every
            // property at its default, not null. Callers must check the returned ID or other
            // fields to tell that nothing was found.
            QUALIFICATION_HISModel qualification_hisModel = new QUALIFICATION_HISModel();
            QUALIFICATION_HIS _QUALIFICATION_HIS = new QUALIFICATION_HIS(transaction);
            _QUALIFICATION_HIS.QUALIFICATION_HIS_ID = QUALIFICATION_HISId;
            // Fields are copied straight from the loaded business object, not through
            // BindDataRowToModel, so the empty-cell checks used in the list path do not apply
            // here.
            if (_QUALIFICATION_HIS.Select())
            {
                qualification_hisModel.QUALIFICATION_HIS_ID = _QUALIFICATION_HIS.QUALIFICATION_HIS_ID;
                qualification_hisModel.QUALIFICATION_ID = _QUALIFICATION_HIS.QUALIFICATION_ID;
                qualification_hisModel.QUALIFICATION_TYPE = _QUALIFICATION_HIS.QUALIFICATION_TYPE;
                qualification_hisModel.QUALIFICATION_NAME = _QUALIFICATION_HIS.QUALIFICATION_NAME;
                qualification_hisModel.QUALIFICATION_CODE = _QUALIFICATION_HIS.QUALIFICATION_CODE;
                qualification_hisModel.ISSUING_AUTHORITY = _QUALIFICATION_HIS.ISSUING_AUTHORITY;
                qualification_hisModel.ISSUING_DATE = _QUALIFICATION_HIS.ISSUING_DATE;
                qualification_hisModel.QUALIFICATION_STARTDATE = _QUALIFICATION_HIS.QUALIFICATION_STARTDATE;
                qualification_hisModel.QUALIFICATION_ENDDATE = _QUALIFICATION_HIS.QUALIFICATION_ENDDATE;
                qualification_hisModel.QUALIFICATION_DELAYDATE = _QUALIFICATION_HIS.QUALIFICATION_DELAYDATE;
                qualification_hisModel.BUSINESSMAN_ID = _QUALIFICATION_HIS.BUSINESSMAN_ID;
                qualification_hisModel.SUPPLIER_ID = _QUALIFICATION_HIS.SUPPLIER_ID;
                qualification_hisModel.STAFF_ID = _QUALIFICATION_HIS.STAFF_ID;
                qualification_hisModel.STAFF_NAME = _QUALIFICATION_HIS.STAFF_NAME;
                qualification_hisModel.OPERATE_DATE = _QUALIFICATION_HIS.OPERATE_DATE;
                qualification_hisModel.QUALIFICATION_STATE = _QUALIFICATION_HIS.QUALIFICATION_STATE;
                qualification_hisModel.QUALIFICATION_DESC = _QUALIFICATION_HIS.QUALIFICATION_DESC;
            }
            return qualification_hisModel;
        }
        #endregion

        #region 添加/修改
        /// <summary>
        /// 添加/修改资质历史信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="qualification_hisModel"></param>
        public static bool SynchroQUALIFICATION_HIS(Transaction transaction, QUALIFICATION_HISModel qualification_hisModel)
        {
            // isSucceed becomes false only when an ID was supplied but Select found no matching
            // record. The insert path and a successful update return true.
            bool isSucceed = true;
            QUALIFICATION_HIS _QUALIFICATION_HIS = new QUALIFICATION_HIS(transaction);
            // A non-null QUALIFICATION_HIS_ID means update an existing record, and a null one
            // means insert a new record.
            if (qualification_hisModel.QUALIFICATION_HIS_ID != null)
            {
                _QUALIFICATION_HIS.QUALIFICATION_HIS_ID = qualification_hisModel.QUALIFICATION_HIS_ID;
                if (_QUALIFICATION_HIS.Select())
                {
                    // The model values are copied after Select, so they overwrite the values just
                    // loaded, including any nulls in the model, before Update is called.
                    SynchroModelToObject(_QUALIFICATION_HIS, qualification_hisModel);
                    _QUALIFICATION_HIS.Update();
                }
                else
                {
                    isSucceed = false;
                }
            }
            else
            {
                SynchroModelToObject(_QUALIFICATION_HIS, qualification_hisModel);
                // SynchroModelToObject never sets QUALIFICATION_HIS_ID, so the inserted object's
                // ID is whatever the business object holds after construction or sets during
                // Insert.
                _QUALIFICATION_HIS.Insert();
            }
            return isSucceed;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="_QUALIFICATION_HIS"></param>
        /// <param name="qualification_hisModel"></param>
        public static void SynchroModelToObject(QUALIFICATION_HIS _QUALIFICATION_HIS, QUALIFICATION_HISModel qualification_hisModel)
        {
            // Every field except QUALIFICATION_HIS_ID is assigned without a null check, so a
            // partly filled model clears the fields it leaves empty. The ID is left out so the
            // update path keeps the key it set before Select.
            _QUALIFICATION_HIS.QUALIFICATION_ID = qualification_hisModel.QUALIFICATION_ID;
            _QUALIFICATION_HIS.QUALIFICATION_TYPE = qualification_hisModel.QUALIFICATION_TYPE;
            _QUALIFICATION_HIS.QUALIFICATION_NAME = qualification_hisModel.QUALIFICATION_NAME;
            _QUALIFICATION_HIS.QUALIFICATION_CODE = qualification_hisModel.QUALIFICATION_CODE;
            _QUALIFICATION_HIS.ISSUING_AUTHORITY = qualification_hisModel.ISSUING_AUTHORITY;
            _QUALIFICATION_HIS.ISSUING_DATE = qualification_hisModel.ISSUING_DATE;
            _QUALIFICATION_HIS.QUALIFICATION_STARTDATE = qualification_hisModel.QUALIFICATION_STARTDATE;
            _QUALIFICATION_HIS.QUALIFICATION_ENDDATE = qualification_hisModel.QUALIFICATION_ENDDATE;
            _QUALIFICATION_HIS.QUALIFICATION_DELAYDATE = qualification_hisModel.QUALIFICATION_DELAYDATE;
            _QUALIFICATION_HIS.BUSINESSMAN_ID = qualification_hisModel.BUSINESSMAN_ID;
            _QUALIFICATION_HIS.SUPPLIER_ID = qualification_hisModel.SUPPLIER_ID;
            _QUALIFICATION_HIS.STAFF_ID = qualification_hisModel.STAFF_ID;
            _QUALIFICATION_HIS.STAFF_NAME = qualification_hisModel.STAFF_NAME;
            _QUALIFICATION_HIS.OPERATE_DATE = qualification_hisModel.OPERATE_DATE;
            _QUALIFICATION_HIS.QUALIFICATION_STATE = qualification_hisModel.QUALIFICATION_STATE;
            _QUALIFICATION_HIS.QUALIFICATION_DESC = qualification_hisModel.QUALIFICATION_DESC;
        }
        #endregion
    }
}
