/*
 * Maps machine-usage records between the ExchangeData MACHINEUSEAG business object and
 * MACHINEUSEAGModel, and lists, reads, saves and retires them inside a Transaction passed in by
 * the caller. The list path builds a SQL WHERE clause from the search parameters and loads
 * matching rows into a DataTable. That table is then filtered by keyword, sorted and paged in
 * memory, and BindDataRowToModel turns each remaining row into a model. Single reads and writes
 * find a record by setting MACHINEUSEAG_ID and calling Select, then copy properties one by one
 * between model and business object. Deleting keeps the row: it sets MACHINEUSEAG_STATUS to 0 and
 * updates it.
 */
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 类说明:机械使用模型的类型转换
    /// 版 本 号:V1.0
    /// </summary>
    public class MACHINEUSEAGHelper
    {
        /// <summary>
        /// 获取机械使用列表
        /// </summary>
        public static List<MACHINEUSEAGModel> GetMACHINEUSEAGList(Transaction transaction,ref int TotalCount, SearchModel<MACHINEUSEAGModel> searchModel)
        {
            List<MACHINEUSEAGModel> lstmachineuseagModel = new List<MACHINEUSEAGModel>();
            string WhereSQL = "";
            string keySQL = "";
            // With no SearchParameter, or when GetWhereSQL returns an empty string, no WHERE
            // prefix is added and the whole table is loaded before the in-memory steps below.
            if (searchModel.SearchParameter != null)
            {
                WhereSQL = OperationDataHelper<MACHINEUSEAGModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (WhereSQL != "")
                {
                    WhereSQL = "WHERE " + WhereSQL;
                }
            }

            // Everything after this line works on the loaded DataTable, so keyword filtering,
            // sorting and paging happen in memory rather than in the database.
            DataTable dtMACHINEUSEAG = new SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAG(transaction).FillDataTable(WhereSQL);
            // keyWord.Key is a comma-separated list of column names and keyWord.Value is the text
            // to search for; a null keyWord or a blank Key skips the keyword filter entirely.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string keyItem in searchModel.keyWord.Key.Split(','))
                {
                    string columnName = keyItem.Trim();
                    // Names that are not columns of the table are skipped without error.
                    // DataColumnCollection.Contains matches case-insensitively, so the next line
                    // swaps in the column's exact name.
                    if (!dtMACHINEUSEAG.Columns.Contains(columnName))
                    {
                        continue;
                    }
                    columnName = dtMACHINEUSEAG.Columns[columnName].ColumnName;
                    // Builds a DataColumn expression that ORs a substring match over each listed
                    // column. Backslashes and closing brackets in the name are backslash-escaped
                    // inside the brackets, and single quotes in the value are doubled. For Key
                    // "MACHINENAME, SHOPCODE" and Value "ab" the result is "[MACHINENAME] like
                    // '%ab%' or [SHOPCODE] like '%ab%'". A null Value becomes an empty string
                    // through + "", giving like '%%'.
                    keySQL += ((keySQL == "") ? "" : " or ") + "[" + columnName.Replace("\\", "\\\\").Replace("]", "\\]") + "]" + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }
            if (keySQL != "")
            {
                dtMACHINEUSEAG.DefaultView.RowFilter = keySQL;
            }
            // The row filter and this sort are both applied when ToTable copies the view into a
            // new table, so the rows come out filtered and ordered.
            dtMACHINEUSEAG.DefaultView.Sort = searchModel.SortStr;
            dtMACHINEUSEAG = dtMACHINEUSEAG.DefaultView.ToTable();
            // TotalCount is taken before paging, so it counts the rows matching all filters across
            // every page, not the size of the page returned.
            TotalCount = dtMACHINEUSEAG.Rows.Count;
            // Only the page chosen by PageSize and PageIndex is converted to models; the sort
            // above must come first so that pages follow SortStr order.
            dtMACHINEUSEAG = CommonHelper.GetDataTableWithPageSize(dtMACHINEUSEAG, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drMACHINEUSEAG in dtMACHINEUSEAG.Rows)
            {
                MACHINEUSEAGModel machineuseagModel = new MACHINEUSEAGModel();
                BindDataRowToModel(drMACHINEUSEAG, machineuseagModel);
                lstmachineuseagModel.Add(machineuseagModel);
            }
            return lstmachineuseagModel;
        }
        /// <summary>
        /// DataRow中的数据转换为MACHINEUSEAGModel
        /// </summary>
        public static void BindDataRowToModel(DataRow drMACHINEUSEAG, MACHINEUSEAGModel machineuseagModel)
        {
            // DBNull.ToString() gives an empty string, so a null in any guarded column leaves its
            // nullable model property unset instead of being parsed; the int, short and date
            // columns below follow the same pattern.
            if (drMACHINEUSEAG["MACHINEUSEAG_ID"].ToString() != "")
            {
                machineuseagModel.MACHINEUSEAG_ID = drMACHINEUSEAG["MACHINEUSEAG_ID"].TryParseToInt();
            }
            if (drMACHINEUSEAG["MACHINEBASEINFO_ID"].ToString() != "")
            {
                machineuseagModel.MACHINEBASEINFO_ID = drMACHINEUSEAG["MACHINEBASEINFO_ID"].TryParseToInt();
            }
            if (drMACHINEUSEAG["OWNERUNIT_ID"].ToString() != "")
            {
                machineuseagModel.OWNERUNIT_ID = drMACHINEUSEAG["OWNERUNIT_ID"].TryParseToInt();
            }
            // Text columns are copied directly with ToString(), so a database null arrives here as
            // an empty string rather than null.
            machineuseagModel.SERVERPARTCODE = drMACHINEUSEAG["SERVERPARTCODE"].ToString();
            machineuseagModel.SHOPCODE = drMACHINEUSEAG["SHOPCODE"].ToString();
            machineuseagModel.MACHINECODE = drMACHINEUSEAG["MACHINECODE"].ToString();
            machineuseagModel.MACHINENAME = drMACHINEUSEAG["MACHINENAME"].ToString();
            if (drMACHINEUSEAG["SETUP_DATE"].ToString() != "")
            {
                machineuseagModel.SETUP_DATE = drMACHINEUSEAG["SETUP_DATE"].TryParseToDateTime();
            }
            if (drMACHINEUSEAG["USING_TYPE"].ToString() != "")
            {
                machineuseagModel.USING_TYPE = drMACHINEUSEAG["USING_TYPE"].TryParseToShort();
            }
            if (drMACHINEUSEAG["EXPIRY_DATE"].ToString() != "")
            {
                machineuseagModel.EXPIRY_DATE = drMACHINEUSEAG["EXPIRY_DATE"].TryParseToDateTime();
            }
            if (drMACHINEUSEAG["EXPIRY_DAY"].ToString() != "")
            {
                machineuseagModel.EXPIRY_DAY = drMACHINEUSEAG["EXPIRY_DAY"].TryParseToShort();
            }
            if (drMACHINEUSEAG["RENT_DATE"].ToString() != "")
            {
                machineuseagModel.RENT_DATE = drMACHINEUSEAG["RENT_DATE"].TryParseToDateTime();
            }
            if (drMACHINEUSEAG["RENT_REMIND_DAY"].ToString() != "")
            {
                machineuseagModel.RENT_REMIND_DAY = drMACHINEUSEAG["RENT_REMIND_DAY"].TryParseToShort();
            }
            if (drMACHINEUSEAG["RENTPAY_STATE"].ToString() != "")
            {
                machineuseagModel.RENTPAY_STATE = drMACHINEUSEAG["RENTPAY_STATE"].TryParseToShort();
            }
            if (drMACHINEUSEAG["STAFF_ID"].ToString() != "")
            {
                machineuseagModel.STAFF_ID = drMACHINEUSEAG["STAFF_ID"].TryParseToInt();
            }
            machineuseagModel.STAFF_NAME = drMACHINEUSEAG["STAFF_NAME"].ToString();
            if (drMACHINEUSEAG["OPERATE_DATE"].ToString() != "")
            {
                machineuseagModel.OPERATE_DATE = drMACHINEUSEAG["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drMACHINEUSEAG["MACHINEUSEAG_STATUS"].ToString() != "")
            {
                machineuseagModel.MACHINEUSEAG_STATUS = drMACHINEUSEAG["MACHINEUSEAG_STATUS"].TryParseToShort();
            }
            machineuseagModel.MACHINEUSEAG_DESC = drMACHINEUSEAG["MACHINEUSEAG_DESC"].ToString();
        }
        /// <summary>
        /// 获取MACHINEUSEAG数据
        /// </summary>
        public static MACHINEUSEAGModel GetMACHINEUSEAGDetail(Transaction transaction,int MACHINEUSEAGId)
        {
            // An empty model is returned when no record has this ID, so callers see unset fields
            // rather than null.
            MACHINEUSEAGModel machineuseagModel = new MACHINEUSEAGModel();
            SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAG _MACHINEUSEAG = new SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAG(transaction);
            // The key must be set before Select, which loads the matching record into the business
            // object's properties.
            _MACHINEUSEAG.MACHINEUSEAG_ID = MACHINEUSEAGId;
            if (_MACHINEUSEAG.Select())
            {
                machineuseagModel.MACHINEUSEAG_ID = _MACHINEUSEAG.MACHINEUSEAG_ID;
                machineuseagModel.MACHINEBASEINFO_ID = _MACHINEUSEAG.MACHINEBASEINFO_ID;
                machineuseagModel.OWNERUNIT_ID = _MACHINEUSEAG.OWNERUNIT_ID;
                machineuseagModel.SERVERPARTCODE = _MACHINEUSEAG.SERVERPARTCODE;
                machineuseagModel.SHOPCODE = _MACHINEUSEAG.SHOPCODE;
                machineuseagModel.MACHINECODE = _MACHINEUSEAG.MACHINECODE;
                machineuseagModel.MACHINENAME = _MACHINEUSEAG.MACHINENAME;
                machineuseagModel.SETUP_DATE = _MACHINEUSEAG.SETUP_DATE;
                machineuseagModel.USING_TYPE = _MACHINEUSEAG.USING_TYPE;
                machineuseagModel.EXPIRY_DATE = _MACHINEUSEAG.EXPIRY_DATE;
                machineuseagModel.EXPIRY_DAY = _MACHINEUSEAG.EXPIRY_DAY;
                machineuseagModel.RENT_DATE = _MACHINEUSEAG.RENT_DATE;
                machineuseagModel.RENT_REMIND_DAY = _MACHINEUSEAG.RENT_REMIND_DAY;
                machineuseagModel.RENTPAY_STATE = _MACHINEUSEAG.RENTPAY_STATE;
                machineuseagModel.STAFF_ID = _MACHINEUSEAG.STAFF_ID;
                machineuseagModel.STAFF_NAME = _MACHINEUSEAG.STAFF_NAME;
                machineuseagModel.OPERATE_DATE = _MACHINEUSEAG.OPERATE_DATE;
                machineuseagModel.MACHINEUSEAG_STATUS = _MACHINEUSEAG.MACHINEUSEAG_STATUS;
                machineuseagModel.MACHINEUSEAG_DESC = _MACHINEUSEAG.MACHINEUSEAG_DESC;
            }
            return machineuseagModel;
        }
        /// <summary>
        /// 新增或者修改MACHINEUSEAG
        /// </summary>
        /// <param name="machineuseagModel">MACHINEUSEAGModel实例对象</param>       
        /// <returns>true:修改一条数据；false:无修改记录</returns>
        public static bool SynchroMACHINEUSEAG(Transaction transaction,MACHINEUSEAGModel machineuseagModel)
        {
            // True for an insert or for a found-and-updated record; false only when the model
            // carries an ID that matches no record, in which case nothing is written.
            bool bResult = true;
            SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAG _MACHINEUSEAG = new SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAG(transaction);

            if (machineuseagModel.MACHINEUSEAG_ID != null)
            {
                _MACHINEUSEAG.MACHINEUSEAG_ID = machineuseagModel.MACHINEUSEAG_ID;

                // Loading the record first makes Update act on that existing row, with the model's
                // values copied over it.
                if (_MACHINEUSEAG.Select())
                {
                    SynchroModelToObject(_MACHINEUSEAG, machineuseagModel);
                    _MACHINEUSEAG.Update();
                }
                else
                {
                    bResult = false;
                }
            }
            else
            {
                // A null MACHINEUSEAG_ID marks a new record; the key is not copied from the model,
                // so its value on insert depends on the business object.
                SynchroModelToObject(_MACHINEUSEAG, machineuseagModel);
                _MACHINEUSEAG.Insert();
            }
            return bResult;

        }
        /// <summary>
        /// MACHINEUSEAGModel转换为MACHINEUSEAG
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAG _MACHINEUSEAG, MACHINEUSEAGModel machineuseagModel)
        {
            // Every field except MACHINEUSEAG_ID is overwritten from the model, so null model
            // properties replace stored values; the key stays as the caller set it before Select.
            _MACHINEUSEAG.MACHINEBASEINFO_ID = machineuseagModel.MACHINEBASEINFO_ID;
            _MACHINEUSEAG.OWNERUNIT_ID = machineuseagModel.OWNERUNIT_ID;
            _MACHINEUSEAG.SERVERPARTCODE = machineuseagModel.SERVERPARTCODE;
            _MACHINEUSEAG.SHOPCODE = machineuseagModel.SHOPCODE;
            _MACHINEUSEAG.MACHINECODE = machineuseagModel.MACHINECODE;
            _MACHINEUSEAG.MACHINENAME = machineuseagModel.MACHINENAME;
            _MACHINEUSEAG.SETUP_DATE = machineuseagModel.SETUP_DATE;
            _MACHINEUSEAG.USING_TYPE = machineuseagModel.USING_TYPE;
            _MACHINEUSEAG.EXPIRY_DATE = machineuseagModel.EXPIRY_DATE;
            _MACHINEUSEAG.EXPIRY_DAY = machineuseagModel.EXPIRY_DAY;
            _MACHINEUSEAG.RENT_DATE = machineuseagModel.RENT_DATE;
            _MACHINEUSEAG.RENT_REMIND_DAY = machineuseagModel.RENT_REMIND_DAY;
            _MACHINEUSEAG.RENTPAY_STATE = machineuseagModel.RENTPAY_STATE;
            _MACHINEUSEAG.STAFF_ID = machineuseagModel.STAFF_ID;
            _MACHINEUSEAG.STAFF_NAME = machineuseagModel.STAFF_NAME;
            _MACHINEUSEAG.OPERATE_DATE = machineuseagModel.OPERATE_DATE;
            _MACHINEUSEAG.MACHINEUSEAG_STATUS = machineuseagModel.MACHINEUSEAG_STATUS;
            _MACHINEUSEAG.MACHINEUSEAG_DESC = machineuseagModel.MACHINEUSEAG_DESC;
        }

        /// <summary>
        /// 删除MACHINEUSEAG
        /// </summary>
        /// <param name="MACHINEUSEAGId">MACHINEUSEAG内码</param>
        /// <returns>true:删除成功；false:删除失败</returns>
        public static bool DeleteMACHINEUSEAG(Transaction transaction, int? MACHINEUSEAGId)
        {
            // Stays false when the ID is null or no record matches; otherwise the result of Update
            // decides.
            bool bResult = false;
            if (MACHINEUSEAGId != null)
            {
                SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAG _MACHINEUSEAG = new SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAG(transaction);

                _MACHINEUSEAG.MACHINEUSEAG_ID = MACHINEUSEAGId;
                if (_MACHINEUSEAG.Select())
                {
                    // The record is kept and only its status is set to 0. GetMACHINEUSEAGList does
                    // no status filtering of its own, so such rows still appear there unless the
                    // caller's search conditions exclude them.
                    _MACHINEUSEAG.MACHINEUSEAG_STATUS = (short)0;
                    bResult =_MACHINEUSEAG.Update();
                }
            }
            return bResult;
        }



    }
}
