/*
 * Reads, saves and soft-deletes cooperating-merchant contact records through the
 * COOPMERCHANTS_LINKER business object, which every method builds on the caller's Transaction. The
 * list method loads rows using a SQL condition built from the search parameters, then narrows,
 * sorts and pages them in memory before mapping each row to a COOPMERCHANTS_LINKERModel. The
 * detail, save and delete methods first set COOPMERCHANTS_LINKER_ID and call Select to load an
 * existing row. SynchroModelToObject is the shared copy step used before both Update and Insert.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// All members are static and the class holds no fields, so calls share state only through the
    /// Transaction passed in.
    /// </summary>
    public class COOPMERCHANTS_LINKERHelper
    {
        /// <summary>
        /// 获取合作商联系人列表
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="TotalCount">总计录数(OUT)</param>
        /// <param name="searchModel">查询条件实体</param>
        /// <returns>列表</returns>
        public static List<COOPMERCHANTS_LINKERModel> GetCOOPMERCHANTS_LINKERList(Transaction transaction, ref int TotalCount, SearchModel<COOPMERCHANTS_LINKERModel> searchModel)
        {
            List<COOPMERCHANTS_LINKERModel> results = new List<COOPMERCHANTS_LINKERModel>();
            string strWhere = "";
            string strWhereNew = "";
            if (searchModel.SearchParameter != null)
            {
                // The parameter model becomes a SQL condition only when SearchParameter is set.
                // The WHERE prefix is added only to a non-empty result, so FillDataTable receives
                // either an empty string or a full clause.
                strWhere = OperationDataHelper<COOPMERCHANTS_LINKERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "");
                if (strWhere != "")
                {
                    strWhere = "WHERE " + strWhere;
                }
            }

            // All rows matching the WHERE clause are loaded here. Keyword matching, sorting and
            // paging below happen in memory on this table, not in the database.
            DataTable dt = new COOPMERCHANTS_LINKER(transaction).FillDataTable(strWhere);
            // Key holds a comma-separated list of column names and Value holds the text to find.
            // Doubling single quotes keeps the value inside the quoted literal of the RowFilter
            // expression, and a null Value becomes an empty string.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach(string key in searchModel.keyWord.Key.Split(','))
                {
                    // The conditions are joined with OR. For example, Key
                    // "LINKER_NAME,LINKER_MOBILEPHONE" with Value "138" gives LINKER_NAME like
                    // '%138%' or LINKER_MOBILEPHONE like '%138%'. Column names are used exactly as
                    // given, so a space after a comma stays part of the name.
                    strWhereNew = strWhereNew + (strWhereNew == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                }
            }

            if (strWhereNew != "")
            {
                dt.DefaultView.RowFilter = strWhereNew;
            }
            // Sort and the row filter only change the view. ToTable on the next line copies the
            // view into a new table, so paging works on the filtered, sorted rows.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();//为了获取排序后的datatable
            // TotalCount is taken before paging, so it counts every row that passed the filters,
            // not just the rows of the returned page.
            TotalCount = dt.Rows.Count;

            // Only the rows of the requested page remain after this call, and only they are mapped
            // to models.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach(DataRow row in dt.Rows)
            {
                COOPMERCHANTS_LINKERModel model = new COOPMERCHANTS_LINKERModel();
                model.COOPMERCHANTS_LINKER_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(row["COOPMERCHANTS_LINKER_ID"]);
                model.COOPMERCHANTS_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(row["COOPMERCHANTS_ID"]);
                model.BANK_NAME = row["BANK_NAME"].ToString();
                model.BANK_ACCOUNT = row["BANK_ACCOUNT"].ToString();
                model.COOPMERCHANTS_DRAWER = row["COOPMERCHANTS_DRAWER"].ToString();
                model.LINKER_NAME = row["LINKER_NAME"].ToString();
                model.LINKER_TELEPHONE = row["LINKER_TELEPHONE"].ToString();
                model.LINKER_MOBILEPHONE = row["LINKER_MOBILEPHONE"].ToString();
                model.LINKER_ADDRESS = row["LINKER_ADDRESS"].ToString();
                // LINKER_STATE is narrowed to short to fit the model. DeleteCOOPMERCHANTS_LINKER
                // writes 0 to this column to mark a contact as removed.
                model.LINKER_STATE = (short)HZQR.Common.TypeParseExtenions.TryParseToInt(row["LINKER_STATE"]);
                model.STAFF_ID = HZQR.Common.TypeParseExtenions.TryParseToInt(row["STAFF_ID"]);
                model.STAFF_NAME = row["STAFF_NAME"].ToString();
                model.OPERATE_DATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(row["OPERATE_DATE"]);
                model.COOPMERCHANTS_LINKER_DESC = row["COOPMERCHANTS_LINKER_DESC"].ToString();
                results.Add(model);
            }
            return results;
        }

        /// <summary>
        /// 获取合作商联系人详细信息
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="COOPMERCHANTS_LINKERId">合作商联系人id</param>
        /// <returns>合作商联系人Model</returns>
        public static COOPMERCHANTS_LINKERModel GetCOOPMERCHANTS_LINKERDetail(Transaction transaction, int COOPMERCHANTS_LINKERId)
        {
            // When Select finds no row, this empty model is returned rather than null. Callers
            // must check COOPMERCHANTS_LINKER_ID to tell a miss from a hit.
            COOPMERCHANTS_LINKERModel model = new COOPMERCHANTS_LINKERModel();
            COOPMERCHANTS_LINKER _COOPMERCHANTS_LINKER = new COOPMERCHANTS_LINKER(transaction);
            // Select loads the row for the key set here and reports whether it was found.
            _COOPMERCHANTS_LINKER.COOPMERCHANTS_LINKER_ID = COOPMERCHANTS_LINKERId;
            if (_COOPMERCHANTS_LINKER.Select())
            {
                model.COOPMERCHANTS_LINKER_ID = _COOPMERCHANTS_LINKER.COOPMERCHANTS_LINKER_ID;
                model.COOPMERCHANTS_ID = _COOPMERCHANTS_LINKER.COOPMERCHANTS_ID;
                model.BANK_NAME = _COOPMERCHANTS_LINKER.BANK_NAME;
                model.BANK_ACCOUNT = _COOPMERCHANTS_LINKER.BANK_ACCOUNT;
                model.COOPMERCHANTS_DRAWER = _COOPMERCHANTS_LINKER.COOPMERCHANTS_DRAWER;
                model.LINKER_NAME = _COOPMERCHANTS_LINKER.LINKER_NAME;
                model.LINKER_TELEPHONE = _COOPMERCHANTS_LINKER.LINKER_TELEPHONE;
                model.LINKER_MOBILEPHONE = _COOPMERCHANTS_LINKER.LINKER_MOBILEPHONE;
                model.LINKER_ADDRESS = _COOPMERCHANTS_LINKER.LINKER_ADDRESS;
                model.LINKER_STATE = _COOPMERCHANTS_LINKER.LINKER_STATE;
                model.STAFF_ID = _COOPMERCHANTS_LINKER.STAFF_ID;
                model.STAFF_NAME = _COOPMERCHANTS_LINKER.STAFF_NAME;
                model.OPERATE_DATE = _COOPMERCHANTS_LINKER.OPERATE_DATE;
                model.COOPMERCHANTS_LINKER_DESC = _COOPMERCHANTS_LINKER.COOPMERCHANTS_LINKER_DESC;
            }
            return model;
        }

        /// <summary>
        /// 更新或插入合作商联系人
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="coopmerchants_linkerModel">合作商联系人Model</param>
        /// <returns>TRUE成功/FALSE失败</returns>
        public static bool SynchroCOOPMERCHANTS_LINKER(Transaction transaction, COOPMERCHANTS_LINKERModel coopmerchants_linkerModel)
        {
            // flag starts true and becomes false only when an ID was given but no row has it. It
            // does not reflect what Update or Insert report.
            bool flag = true;
            COOPMERCHANTS_LINKER _COOPMERCHANTS_LINKER = new COOPMERCHANTS_LINKER(transaction);
            // A model with an ID updates an existing row, and a model without one is inserted as a
            // new row.
            if (coopmerchants_linkerModel.COOPMERCHANTS_LINKER_ID.HasValue)
            {
                _COOPMERCHANTS_LINKER.COOPMERCHANTS_LINKER_ID = coopmerchants_linkerModel.COOPMERCHANTS_LINKER_ID;
                // Select first fills the object with the stored values. SynchroModelToObject then
                // overwrites every column except the ID, so the key set above is kept for Update.
                if (_COOPMERCHANTS_LINKER.Select())
                {
                    SynchroModelToObject(_COOPMERCHANTS_LINKER, coopmerchants_linkerModel);
                    _COOPMERCHANTS_LINKER.Update();
                }
                else
                {
                    // An ID that matches no row is not inserted; the method just returns false.
                    flag = false;
                }
            }
            else
            {
                SynchroModelToObject(_COOPMERCHANTS_LINKER, coopmerchants_linkerModel);
                _COOPMERCHANTS_LINKER.Insert();
            }
            return flag;
        }

        /// <summary>
        /// Copies every field from the model except COOPMERCHANTS_LINKER_ID, nulls included, so a
        /// null in the model replaces the stored value. The key stays whatever the caller set: on
        /// update it is the loaded one, and on insert it is left unset.
        /// </summary>
        public static void SynchroModelToObject(COOPMERCHANTS_LINKER _COOPMERCHANTS_LINKER, COOPMERCHANTS_LINKERModel coopmerchants_linkerModel)
        {
            _COOPMERCHANTS_LINKER.COOPMERCHANTS_ID = coopmerchants_linkerModel.COOPMERCHANTS_ID;
            _COOPMERCHANTS_LINKER.BANK_NAME = coopmerchants_linkerModel.BANK_NAME;
            _COOPMERCHANTS_LINKER.BANK_ACCOUNT = coopmerchants_linkerModel.BANK_ACCOUNT;
            _COOPMERCHANTS_LINKER.COOPMERCHANTS_DRAWER = coopmerchants_linkerModel.COOPMERCHANTS_DRAWER;
            _COOPMERCHANTS_LINKER.LINKER_NAME = coopmerchants_linkerModel.LINKER_NAME;
            _COOPMERCHANTS_LINKER.LINKER_TELEPHONE = coopmerchants_linkerModel.LINKER_TELEPHONE;
            _COOPMERCHANTS_LINKER.LINKER_MOBILEPHONE = coopmerchants_linkerModel.LINKER_MOBILEPHONE;
            _COOPMERCHANTS_LINKER.LINKER_ADDRESS = coopmerchants_linkerModel.LINKER_ADDRESS;
            _COOPMERCHANTS_LINKER.LINKER_STATE = coopmerchants_linkerModel.LINKER_STATE;
            _COOPMERCHANTS_LINKER.STAFF_ID = coopmerchants_linkerModel.STAFF_ID;
            _COOPMERCHANTS_LINKER.STAFF_NAME = coopmerchants_linkerModel.STAFF_NAME;
            _COOPMERCHANTS_LINKER.OPERATE_DATE = coopmerchants_linkerModel.OPERATE_DATE;
            _COOPMERCHANTS_LINKER.COOPMERCHANTS_LINKER_DESC = coopmerchants_linkerModel.COOPMERCHANTS_LINKER_DESC;
        }
        /// <summary>
        /// 删除合作商联系人
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="COOPMERCHANTS_LINKERId">合作商联系人id</param>
        /// <returns>TRUE成功/FALSE失败</returns>
        public static bool DeleteCOOPMERCHANTS_LINKER(Transaction transaction, int? COOPMERCHANTS_LINKERId)
        {
            // Returns false for a null ID or for an ID that matches no row. Otherwise it returns
            // what Update reports.
            bool flag = false;
            if (COOPMERCHANTS_LINKERId != null)
            {
                COOPMERCHANTS_LINKER _COOPMERCHANTS_LINKER = new COOPMERCHANTS_LINKER(transaction);
                _COOPMERCHANTS_LINKER.COOPMERCHANTS_LINKER_ID = COOPMERCHANTS_LINKERId;
                if (_COOPMERCHANTS_LINKER.Select())
                {
                    // The row is not removed. LINKER_STATE is set to 0 and the record is saved, so
                    // the row stays in the table and the detail method can still read it by ID.
                    _COOPMERCHANTS_LINKER.LINKER_STATE = 0;
                    flag = _COOPMERCHANTS_LINKER.Update();
                }
            }
            return flag;
        }
    }
}
