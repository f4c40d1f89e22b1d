/*
 * Reads, saves and soft-deletes machine usage records through the MACHINEUSEAGERECORD business
 * object, which runs inside the transaction each caller passes in. The list query turns search
 * parameters into a SQL condition and loads the rows. It then filters them in memory by keyword,
 * sorts them, records the total and cuts out one page. BindDataRowToModel maps each page row,
 * parsing nullable numeric and date columns only when they are non-empty. The detail lookup and
 * the save path both call Select on the record ID first. Saving copies model fields with
 * SynchroModelToObject before Update or Insert, and deleting sets MACHINEUSEAG_STATUS to 0 instead
 * of removing the row.
 */
using SuperMap.RealEstate.ExchangeData.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// MACHINEUSEAGERECORD表操作类
    /// </summary>
    public  class MACHINEUSEAGERECORDHelper
    {
        #region 查询

        /// <summary>
        /// 查询机器使用记录集合
        /// </summary>
        /// <returns>机器使用记录集合</returns>
        public static List<AlsaRen.Common.Model.MACHINEUSEAGERECORDModel> GetMACHINEUSEAGERECORDList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<AlsaRen.Common.Model.MACHINEUSEAGERECORDModel> searchModel)
        {
            // This list is returned empty when no rows remain after the SQL condition, keyword
            // filter and paging.
            List<AlsaRen.Common.Model.MACHINEUSEAGERECORDModel> MACHINEUSEAGERECORDs = new List<AlsaRen.Common.Model.MACHINEUSEAGERECORDModel>();

            string whereStr = "";
            string keyWordStr = "";
            // Without search parameters whereStr stays empty and FillDataTable loads without a
            // condition. The "WHERE " prefix is added only when GetWhereSQL returns text, so that
            // helper must return a bare condition.
            if (searchModel.SearchParameter != null)
            {
                //根据查询条件，获取查询字符串
                whereStr = OperationDataHelper<AlsaRen.Common.Model.MACHINEUSEAGERECORDModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereStr != "")
                    whereStr = "WHERE " + whereStr;
            }
            MACHINEUSEAGERECORD MACHINEUSEAGERECORD = new SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAGERECORD(transaction);
            // The keyword filter, the sort and the paging below all run on this loaded table, not
            // in the database query.
            DataTable dtMACHINEUSEAGERECORD = MACHINEUSEAGERECORD.FillDataTable(whereStr);//获取所有数据

            //关键字的查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] Keys = searchModel.keyWord.Key.Split(',');
                foreach(var Key in Keys)
                {
                    // Each comma-separated column name gets a LIKE test on the same value, joined
                    // with " or ", and single quotes in the value are doubled. Example: Key
                    // "MACHINECODE,MACHINENAME" with Value "x'y" gives MACHINECODE like '%x''y%'
                    // or MACHINENAME like '%x''y%'. Concatenating with "" turns a null Value into
                    // an empty string instead of throwing.
                    keyWordStr = keyWordStr + (keyWordStr == "" ? "" : " or ") + Key + " like '%" + ("" + searchModel.keyWord.Value).Replace("'", "''") + "%'";
                }
            }
            // The RowFilter is set only when at least one key produced a test, so a blank Key
            // leaves every loaded row visible.
            if (keyWordStr != "")
                dtMACHINEUSEAGERECORD.DefaultView.RowFilter = keyWordStr;

            // SortStr is passed to DataView.Sort unchanged, so it must name columns of this table
            // in DataView sort syntax.
            dtMACHINEUSEAGERECORD.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the rows the view exposes, in the view's order, so later steps
            // see the filtered and sorted data.
            dtMACHINEUSEAGERECORD = dtMACHINEUSEAGERECORD.DefaultView.ToTable();
            // The count is taken before paging, so TotalCount gives the number of all matching
            // rows, which a caller needs to work out page counts.
            TotalCount = dtMACHINEUSEAGERECORD.Rows.Count;

            // The page is cut from the already sorted table, so page boundaries follow SortStr.
            dtMACHINEUSEAGERECORD = CommonHelper.GetDataTableWithPageSize(dtMACHINEUSEAGERECORD, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drMACHINEUSEAGERECORD in dtMACHINEUSEAGERECORD.Rows)
            {
                AlsaRen.Common.Model.MACHINEUSEAGERECORDModel machineuseagerecordModel = new AlsaRen.Common.Model.MACHINEUSEAGERECORDModel();
                BindDataRowToModel(drMACHINEUSEAGERECORD, machineuseagerecordModel);
                MACHINEUSEAGERECORDs.Add(machineuseagerecordModel);
            }
            return MACHINEUSEAGERECORDs;
        }

        /// <summary>
        /// 将数据DataRow行绑定到MACHINEUSEAGERECORD实体对象
        /// </summary>
        /// <param name="drMACHINEUSEAGERECORD"></param>
        /// <param name="machineuseagerecordModel"></param>
        public static void BindDataRowToModel(DataRow drMACHINEUSEAGERECORD, AlsaRen.Common.Model.MACHINEUSEAGERECORDModel machineuseagerecordModel)
        {

            // A DBNull column turns into an empty string through ToString. Each guard of this kind
            // leaves the model field at its default for null columns instead of parsing an empty
            // value.
            if (drMACHINEUSEAGERECORD["MACHINEUSEAGERECORD_ID"].ToString() != "")
            {
                machineuseagerecordModel.MACHINEUSEAGERECORD_ID = (int)drMACHINEUSEAGERECORD["MACHINEUSEAGERECORD_ID"].TryParseToInt();
            }
            if (drMACHINEUSEAGERECORD["MACHINEBASEINFO_ID"].ToString() != "")
            {
                machineuseagerecordModel.MACHINEBASEINFO_ID = (int)drMACHINEUSEAGERECORD["MACHINEBASEINFO_ID"].TryParseToInt();
            }
            if (drMACHINEUSEAGERECORD["OWNERUNIT_ID"].ToString() != "")
            {
                machineuseagerecordModel.OWNERUNIT_ID = (int)drMACHINEUSEAGERECORD["OWNERUNIT_ID"].TryParseToInt();
            }
            // Text columns are copied with no guard, so a null column arrives as an empty string
            // rather than null.
            machineuseagerecordModel.SERVERPARTCODE = drMACHINEUSEAGERECORD["SERVERPARTCODE"].ToString();
            machineuseagerecordModel.SHOPCODE = drMACHINEUSEAGERECORD["SHOPCODE"].ToString();
            machineuseagerecordModel.MACHINECODE = drMACHINEUSEAGERECORD["MACHINECODE"].ToString();
            machineuseagerecordModel.MACHINENAME = drMACHINEUSEAGERECORD["MACHINENAME"].ToString();
            if (drMACHINEUSEAGERECORD["SETUP_DATE"].ToString() != "")
            {
                machineuseagerecordModel.SETUP_DATE = drMACHINEUSEAGERECORD["SETUP_DATE"].TryParseToDateTime();
            }
            if (drMACHINEUSEAGERECORD["USING_TYPE"].ToString() != "")
            {
                // This column is parsed with the short parser and then cast to the int model
                // field. EXPIRY_DAY, RENT_REMIND_DAY, RENTPAY_STATE and MACHINEUSEAG_STATUS are
                // read the same way.
                machineuseagerecordModel.USING_TYPE = (int)drMACHINEUSEAGERECORD["USING_TYPE"].TryParseToShort();
            }
            if (drMACHINEUSEAGERECORD["EXPIRY_DATE"].ToString() != "")
            {
                // Date columns use the same empty-string guard, so a null date stays unset in the
                // model.
                machineuseagerecordModel.EXPIRY_DATE = drMACHINEUSEAGERECORD["EXPIRY_DATE"].TryParseToDateTime();
            }
            if (drMACHINEUSEAGERECORD["EXPIRY_DAY"].ToString() != "")
            {
                machineuseagerecordModel.EXPIRY_DAY = (int)drMACHINEUSEAGERECORD["EXPIRY_DAY"].TryParseToShort();
            }
            if (drMACHINEUSEAGERECORD["RENT_DATE"].ToString() != "")
            {
                machineuseagerecordModel.RENT_DATE = drMACHINEUSEAGERECORD["RENT_DATE"].TryParseToDateTime();
            }
            if (drMACHINEUSEAGERECORD["RENT_REMIND_DAY"].ToString() != "")
            {
                machineuseagerecordModel.RENT_REMIND_DAY = (int)drMACHINEUSEAGERECORD["RENT_REMIND_DAY"].TryParseToShort();
            }
            if (drMACHINEUSEAGERECORD["RENTPAY_STATE"].ToString() != "")
            {
                machineuseagerecordModel.RENTPAY_STATE = (int)drMACHINEUSEAGERECORD["RENTPAY_STATE"].TryParseToShort();
            }
            if (drMACHINEUSEAGERECORD["STAFF_ID"].ToString() != "")
            {
                machineuseagerecordModel.STAFF_ID = (int)drMACHINEUSEAGERECORD["STAFF_ID"].TryParseToInt();
            }
            machineuseagerecordModel.STAFF_NAME = drMACHINEUSEAGERECORD["STAFF_NAME"].ToString();
            if (drMACHINEUSEAGERECORD["OPERATE_DATE"].ToString() != "")
            {
                machineuseagerecordModel.OPERATE_DATE = drMACHINEUSEAGERECORD["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drMACHINEUSEAGERECORD["MACHINEUSEAG_STATUS"].ToString() != "")
            {
                machineuseagerecordModel.MACHINEUSEAG_STATUS = (int)drMACHINEUSEAGERECORD["MACHINEUSEAG_STATUS"].TryParseToShort();
            }
            machineuseagerecordModel.MACHINEUSEAGERECORD_DESC = drMACHINEUSEAGERECORD["MACHINEUSEAGERECORD_DESC"].ToString();
            
        }

        #endregion 查询


        #region 获取单个机器使用记录

        /// <summary>
        /// 根据机器使用记录ID获取机器使用记录
        /// </summary>
        /// <param name="MACHINEUSEAGERECORDId">机器使用记录ID</param>
        public static AlsaRen.Common.Model.MACHINEUSEAGERECORDModel GetMACHINEUSEAGERECORDDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int MACHINEUSEAGERECORDId)
        {
            // When Select finds no row, this model is returned with nothing set, including a null
            // ID.
            AlsaRen.Common.Model.MACHINEUSEAGERECORDModel machineuseagerecordModel = new AlsaRen.Common.Model.MACHINEUSEAGERECORDModel();

            MACHINEUSEAGERECORD MACHINEUSEAGERECORD = new MACHINEUSEAGERECORD(transaction);
            MACHINEUSEAGERECORD.MACHINEUSEAGERECORD_ID = MACHINEUSEAGERECORDId;

            // Select loads the row for the ID set just above and reports whether it exists. Only
            // then are the columns copied into the model.
            if (MACHINEUSEAGERECORD.Select())
            {
                machineuseagerecordModel.MACHINEUSEAGERECORD_ID = MACHINEUSEAGERECORD.MACHINEUSEAGERECORD_ID;
                machineuseagerecordModel.MACHINEBASEINFO_ID = MACHINEUSEAGERECORD.MACHINEBASEINFO_ID;
                machineuseagerecordModel.OWNERUNIT_ID = MACHINEUSEAGERECORD.OWNERUNIT_ID;
                machineuseagerecordModel.SERVERPARTCODE = MACHINEUSEAGERECORD.SERVERPARTCODE;
                machineuseagerecordModel.SHOPCODE = MACHINEUSEAGERECORD.SHOPCODE;
                machineuseagerecordModel.MACHINECODE = MACHINEUSEAGERECORD.MACHINECODE;
                machineuseagerecordModel.MACHINENAME = MACHINEUSEAGERECORD.MACHINENAME;
                machineuseagerecordModel.SETUP_DATE = MACHINEUSEAGERECORD.SETUP_DATE;
                machineuseagerecordModel.USING_TYPE = MACHINEUSEAGERECORD.USING_TYPE;
                machineuseagerecordModel.EXPIRY_DATE = MACHINEUSEAGERECORD.EXPIRY_DATE;
                machineuseagerecordModel.EXPIRY_DAY = MACHINEUSEAGERECORD.EXPIRY_DAY;
                machineuseagerecordModel.RENT_DATE = MACHINEUSEAGERECORD.RENT_DATE;
                machineuseagerecordModel.RENT_REMIND_DAY = MACHINEUSEAGERECORD.RENT_REMIND_DAY;
                machineuseagerecordModel.RENTPAY_STATE = MACHINEUSEAGERECORD.RENTPAY_STATE;
                machineuseagerecordModel.STAFF_ID = MACHINEUSEAGERECORD.STAFF_ID;
                machineuseagerecordModel.STAFF_NAME = MACHINEUSEAGERECORD.STAFF_NAME;
                machineuseagerecordModel.OPERATE_DATE = MACHINEUSEAGERECORD.OPERATE_DATE;
                machineuseagerecordModel.MACHINEUSEAG_STATUS = MACHINEUSEAGERECORD.MACHINEUSEAG_STATUS;
                machineuseagerecordModel.MACHINEUSEAGERECORD_DESC = MACHINEUSEAGERECORD.MACHINEUSEAGERECORD_DESC;

            }

            return machineuseagerecordModel;
        }

        #endregion 获取单个机器使用记录


        #region 保存更新机器使用记录

        /// <summary>
        /// Updates the record when the model has an ID and inserts one when it does not. False is
        /// returned only when an ID is given but no row matches. After Update or Insert the method
        /// returns true without reading their return values.
        /// </summary>
        public static bool SynchroMACHINEUSEAGERECORD(SuperMap.RealEstate.ServiceModel.Transaction transaction, AlsaRen.Common.Model.MACHINEUSEAGERECORDModel machineuseagerecordModel)
        {
            bool IsSucceed = true;

            SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAGERECORD MACHINEUSEAGERECORD = new SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAGERECORD(transaction);

            if (machineuseagerecordModel.MACHINEUSEAGERECORD_ID.HasValue)
            {
                MACHINEUSEAGERECORD.MACHINEUSEAGERECORD_ID = machineuseagerecordModel.MACHINEUSEAGERECORD_ID;

                // Select confirms that the ID exists before Update, so an unknown ID is reported
                // as false instead of being inserted.
                if (MACHINEUSEAGERECORD.Select())  //修改
                {
                    SynchroModelToObject(MACHINEUSEAGERECORD, machineuseagerecordModel);
                    MACHINEUSEAGERECORD.Update();
                }
                else
                {
                    IsSucceed = false;  //要修改的数据找不到
                }
            }
            else  //新增
            {
                SynchroModelToObject(MACHINEUSEAGERECORD, machineuseagerecordModel);
                // On this branch the model's ID is null and SynchroModelToObject never copies the
                // ID, so Insert runs with no record ID set by this code.
                MACHINEUSEAGERECORD.Insert(); 
            }
            return IsSucceed;
        }

        /// <summary>
        /// Copies every column except MACHINEUSEAGERECORD_ID, so the key the caller set stays in
        /// place. Null model values overwrite the stored values on update.
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAGERECORD _MACHINEUSEAGERECORD, AlsaRen.Common.Model.MACHINEUSEAGERECORDModel machineuseagerecordModel)
        {
            _MACHINEUSEAGERECORD.MACHINEBASEINFO_ID = machineuseagerecordModel.MACHINEBASEINFO_ID;
            _MACHINEUSEAGERECORD.OWNERUNIT_ID = machineuseagerecordModel.OWNERUNIT_ID;
            _MACHINEUSEAGERECORD.SERVERPARTCODE = machineuseagerecordModel.SERVERPARTCODE;
            _MACHINEUSEAGERECORD.SHOPCODE = machineuseagerecordModel.SHOPCODE;
            _MACHINEUSEAGERECORD.MACHINECODE = machineuseagerecordModel.MACHINECODE;
            _MACHINEUSEAGERECORD.MACHINENAME = machineuseagerecordModel.MACHINENAME;
            _MACHINEUSEAGERECORD.SETUP_DATE = machineuseagerecordModel.SETUP_DATE;
            _MACHINEUSEAGERECORD.USING_TYPE = machineuseagerecordModel.USING_TYPE;
            _MACHINEUSEAGERECORD.EXPIRY_DATE = machineuseagerecordModel.EXPIRY_DATE;
            _MACHINEUSEAGERECORD.EXPIRY_DAY = machineuseagerecordModel.EXPIRY_DAY;
            _MACHINEUSEAGERECORD.RENT_DATE = machineuseagerecordModel.RENT_DATE;
            _MACHINEUSEAGERECORD.RENT_REMIND_DAY = machineuseagerecordModel.RENT_REMIND_DAY;
            _MACHINEUSEAGERECORD.RENTPAY_STATE = machineuseagerecordModel.RENTPAY_STATE;
            _MACHINEUSEAGERECORD.STAFF_ID = machineuseagerecordModel.STAFF_ID;
            _MACHINEUSEAGERECORD.STAFF_NAME = machineuseagerecordModel.STAFF_NAME;
            _MACHINEUSEAGERECORD.OPERATE_DATE = machineuseagerecordModel.OPERATE_DATE;
            _MACHINEUSEAGERECORD.MACHINEUSEAG_STATUS = machineuseagerecordModel.MACHINEUSEAG_STATUS;
            _MACHINEUSEAGERECORD.MACHINEUSEAGERECORD_DESC = machineuseagerecordModel.MACHINEUSEAGERECORD_DESC;
        }

        #endregion 保存更新机器使用记录

        #region 删除机器使用记录

        /// <summary>
        /// 删除机器使用记录
        /// </summary>
        /// <param name="MACHINEUSEAGERECORDId">机器使用记录ID</param>
        public static bool DeleteMACHINEUSEAGERECORD(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? MACHINEUSEAGERECORDId)
        {
            // Stays false when the ID is null or no row matches, and callers get the same result
            // for both cases.
            bool IsSucceed = false;

            if (MACHINEUSEAGERECORDId.HasValue)
            {
                SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAGERECORD MACHINEUSEAGERECORD = new SuperMap.RealEstate.ExchangeData.Business.MACHINEUSEAGERECORD(transaction);
                MACHINEUSEAGERECORD.MACHINEUSEAGERECORD_ID = MACHINEUSEAGERECORDId;

                if (MACHINEUSEAGERECORD.Select())
                {
                    // Deleting only sets the status to 0. The row stays in the table, and the
                    // method returns Update's result.
                    MACHINEUSEAGERECORD.MACHINEUSEAG_STATUS = 0;
                    IsSucceed = MACHINEUSEAGERECORD.Update();
                }
            }
            return IsSucceed;
        }

        #endregion 删除机器使用记录
    }
}
