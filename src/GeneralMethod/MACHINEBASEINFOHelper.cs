/*
 * Reads, saves and soft-deletes machine base records through the MACHINEBASEINFO business object,
 * which runs inside the transaction each caller passes in. The list query narrows rows in SQL from
 * the search parameters, then filters again in memory by keyword, sorts, counts and pages the
 * result. Each row left on the page is mapped by BindDataRowToModel. The detail lookup and the
 * save path both call Select on an ID first, and saving copies model fields with
 * SynchroModelToObject before it calls Update or Insert.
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
    /// MACHINEBASEINFO表操作类
    /// </summary>
    public  class MACHINEBASEINFOHelper
    {
        #region 查询

        /// <summary>
        /// 查询机器基本信息集合
        /// </summary>
        /// <returns>机器基本信息集合</returns>
        public static List<AlsaRen.Common.Model.MACHINEBASEINFOModel> GetMACHINEBASEINFOList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<AlsaRen.Common.Model.MACHINEBASEINFOModel> searchModel)
        {
            // This list is returned empty when no rows remain after filtering and paging.
            List<AlsaRen.Common.Model.MACHINEBASEINFOModel> MACHINEBASEINFOs = new List<AlsaRen.Common.Model.MACHINEBASEINFOModel>();

            string whereStr = "";
            string keyWordStr = "";
            // Without search parameters whereStr stays empty and FillDataTable gets an empty
            // condition. The "WHERE " prefix is added only when GetWhereSQL returns text, so that
            // helper must return a bare condition.
            if (searchModel.SearchParameter != null)
            {
                //根据查询条件，获取查询字符串
                whereStr = OperationDataHelper<AlsaRen.Common.Model.MACHINEBASEINFOModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereStr != "")
                    whereStr = "WHERE " + whereStr;
            }
            MACHINEBASEINFO MACHINEBASEINFO = new SuperMap.RealEstate.ExchangeData.Business.MACHINEBASEINFO(transaction);
            // From here on the code works on the loaded table, so the keyword filter, sorting and
            // paging all run in memory rather than in SQL.
            DataTable dtMACHINEBASEINFO = MACHINEBASEINFO.FillDataTable(whereStr);//获取所有数据

            //关键字的查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] Keys = searchModel.keyWord.Key.Split(',');
                foreach(var Key in Keys)
                {
                    // Each comma-separated column name gets its own LIKE test, and the tests are
                    // joined by " or ". Quotes in the value are doubled to keep the filter string
                    // valid. Example: Key "MACHINE_SERNO,STAFF_NAME" with Value "a'b" gives
                    // MACHINE_SERNO like '%a''b%' or STAFF_NAME like '%a''b%'.
                    keyWordStr = keyWordStr + (keyWordStr == "" ? "" : " or ") + Key + " like '%" + ("" + searchModel.keyWord.Value).Replace("'", "''") + "%'";
                }
            }
            if (keyWordStr != "")
                dtMACHINEBASEINFO.DefaultView.RowFilter = keyWordStr;

            // SortStr goes to DataView.Sort as it is, so it must use the column-name and ASC/DESC
            // syntax of a DataView.
            dtMACHINEBASEINFO.DefaultView.Sort = searchModel.SortStr;
            // ToTable builds a new table holding only the rows the view exposes, in the view's
            // order, so both the keyword filter and the sort are fixed here.
            dtMACHINEBASEINFO = dtMACHINEBASEINFO.DefaultView.ToTable();
            // The count is taken before paging, so TotalCount holds all matching rows and not just
            // the rows on the requested page.
            TotalCount = dtMACHINEBASEINFO.Rows.Count;

            dtMACHINEBASEINFO = CommonHelper.GetDataTableWithPageSize(dtMACHINEBASEINFO, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drMACHINEBASEINFO in dtMACHINEBASEINFO.Rows)
            {
                AlsaRen.Common.Model.MACHINEBASEINFOModel machinebaseinfoModel = new AlsaRen.Common.Model.MACHINEBASEINFOModel();
                BindDataRowToModel(drMACHINEBASEINFO, machinebaseinfoModel);
                MACHINEBASEINFOs.Add(machinebaseinfoModel);
            }
            return MACHINEBASEINFOs;
        }

        /// <summary>
        /// 将数据DataRow行绑定到MACHINEBASEINFO实体对象
        /// </summary>
        /// <param name="drMACHINEBASEINFO"></param>
        /// <param name="machinebaseinfoModel"></param>
        public static void BindDataRowToModel(DataRow drMACHINEBASEINFO, AlsaRen.Common.Model.MACHINEBASEINFOModel machinebaseinfoModel)
        {

            // A DBNull column gives an empty string from ToString. This guard therefore leaves the
            // model field at its default for null columns instead of parsing an empty value.
            if (drMACHINEBASEINFO["MACHINEBASEINFO_ID"].ToString() != "")
            {
                machinebaseinfoModel.MACHINEBASEINFO_ID = (int)drMACHINEBASEINFO["MACHINEBASEINFO_ID"].TryParseToInt();
            }
            // Text columns are copied with no guard, so a null column becomes an empty string
            // rather than null.
            machinebaseinfoModel.MACHINE_MACADDRESS = drMACHINEBASEINFO["MACHINE_MACADDRESS"].ToString();
            machinebaseinfoModel.MACHINE_SERNO = drMACHINEBASEINFO["MACHINE_SERNO"].ToString();
            if (drMACHINEBASEINFO["STAFF_ID"].ToString() != "")
            {
                machinebaseinfoModel.STAFF_ID = (int)drMACHINEBASEINFO["STAFF_ID"].TryParseToInt();
            }
            machinebaseinfoModel.STAFF_NAME = drMACHINEBASEINFO["STAFF_NAME"].ToString();
            if (drMACHINEBASEINFO["OPERATE_DATE"].ToString() != "")
            {
                machinebaseinfoModel.OPERATE_DATE = drMACHINEBASEINFO["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drMACHINEBASEINFO["MACHINEBASEINFO_STATUS"].ToString() != "")
            {
                machinebaseinfoModel.MACHINEBASEINFO_STATUS = (short)drMACHINEBASEINFO["MACHINEBASEINFO_STATUS"].TryParseToShort();
            }
            machinebaseinfoModel.MACHINEBASEINFO_DESC = drMACHINEBASEINFO["MACHINEBASEINFO_DESC"].ToString();
            
        }

        #endregion 查询


        #region 获取单个机器基本信息

        /// <summary>
        /// 根据机器基本信息ID获取机器基本信息
        /// </summary>
        /// <param name="MACHINEBASEINFOId">机器基本信息ID</param>
        public static AlsaRen.Common.Model.MACHINEBASEINFOModel GetMACHINEBASEINFODetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int MACHINEBASEINFOId)
        {
            // When Select finds no row, this model is returned with nothing set, including a null
            // ID.
            AlsaRen.Common.Model.MACHINEBASEINFOModel machinebaseinfoModel = new AlsaRen.Common.Model.MACHINEBASEINFOModel();

            MACHINEBASEINFO MACHINEBASEINFO = new MACHINEBASEINFO(transaction);
            MACHINEBASEINFO.MACHINEBASEINFO_ID = MACHINEBASEINFOId;

            if (MACHINEBASEINFO.Select())
            {
                machinebaseinfoModel.MACHINEBASEINFO_ID = MACHINEBASEINFO.MACHINEBASEINFO_ID;
                machinebaseinfoModel.MACHINE_MACADDRESS = MACHINEBASEINFO.MACHINE_MACADDRESS;
                machinebaseinfoModel.MACHINE_SERNO = MACHINEBASEINFO.MACHINE_SERNO;
                machinebaseinfoModel.STAFF_ID = MACHINEBASEINFO.STAFF_ID;
                machinebaseinfoModel.STAFF_NAME = MACHINEBASEINFO.STAFF_NAME;
                machinebaseinfoModel.OPERATE_DATE = MACHINEBASEINFO.OPERATE_DATE;
                machinebaseinfoModel.MACHINEBASEINFO_STATUS = MACHINEBASEINFO.MACHINEBASEINFO_STATUS;
                machinebaseinfoModel.MACHINEBASEINFO_DESC = MACHINEBASEINFO.MACHINEBASEINFO_DESC;

            }

            return machinebaseinfoModel;
        }

        #endregion 获取单个机器基本信息


        #region 保存更新机器基本信息

        /// <summary>
        /// Updates the record when the model has an ID and inserts a new one when it does not. It
        /// returns false only when an ID is given but no row matches. It returns true after Update
        /// or Insert without reading what they return.
        /// </summary>
        public static bool SynchroMACHINEBASEINFO(SuperMap.RealEstate.ServiceModel.Transaction transaction, AlsaRen.Common.Model.MACHINEBASEINFOModel machinebaseinfoModel)
        {
            bool IsSucceed = true;

            SuperMap.RealEstate.ExchangeData.Business.MACHINEBASEINFO MACHINEBASEINFO = new SuperMap.RealEstate.ExchangeData.Business.MACHINEBASEINFO(transaction);

            if (machinebaseinfoModel.MACHINEBASEINFO_ID.HasValue)
            {
                MACHINEBASEINFO.MACHINEBASEINFO_ID = machinebaseinfoModel.MACHINEBASEINFO_ID;

                // Select confirms that the ID exists before Update runs, so a stale ID never turns
                // into an insert.
                if (MACHINEBASEINFO.Select())  //修改
                {
                    SynchroModelToObject(MACHINEBASEINFO, machinebaseinfoModel);
                    MACHINEBASEINFO.Update();
                }
                else
                {
                    IsSucceed = false;  //要修改的数据找不到
                }
            }
            else  //新增
            {
                SynchroModelToObject(MACHINEBASEINFO, machinebaseinfoModel);
                // On this branch the model's ID is null and SynchroModelToObject does not copy it,
                // so no ID is set on the business object before Insert.
                MACHINEBASEINFO.Insert(); 
            }
            return IsSucceed;
        }

        /// <summary>
        /// Copies every column except MACHINEBASEINFO_ID, so the key the caller already set stays
        /// in place. Null model values overwrite the stored ones.
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.ExchangeData.Business.MACHINEBASEINFO _MACHINEBASEINFO, AlsaRen.Common.Model.MACHINEBASEINFOModel machinebaseinfoModel)
        {
            _MACHINEBASEINFO.MACHINE_MACADDRESS = machinebaseinfoModel.MACHINE_MACADDRESS;
            _MACHINEBASEINFO.MACHINE_SERNO = machinebaseinfoModel.MACHINE_SERNO;
            _MACHINEBASEINFO.STAFF_ID = machinebaseinfoModel.STAFF_ID;
            _MACHINEBASEINFO.STAFF_NAME = machinebaseinfoModel.STAFF_NAME;
            _MACHINEBASEINFO.OPERATE_DATE = machinebaseinfoModel.OPERATE_DATE;
            _MACHINEBASEINFO.MACHINEBASEINFO_STATUS = machinebaseinfoModel.MACHINEBASEINFO_STATUS;
            _MACHINEBASEINFO.MACHINEBASEINFO_DESC = machinebaseinfoModel.MACHINEBASEINFO_DESC;
        }

        #endregion 保存更新机器基本信息

        #region 删除机器基本信息

        /// <summary>
        /// 删除机器基本信息
        /// </summary>
        /// <param name="MACHINEBASEINFOId">机器基本信息ID</param>
        public static bool DeleteMACHINEBASEINFO(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? MACHINEBASEINFOId)
        {
            // Stays false when the ID is null or no row matches, so callers see the same result
            // for both cases.
            bool IsSucceed = false;

            if (MACHINEBASEINFOId.HasValue)
            {
                SuperMap.RealEstate.ExchangeData.Business.MACHINEBASEINFO MACHINEBASEINFO = new SuperMap.RealEstate.ExchangeData.Business.MACHINEBASEINFO(transaction);
                MACHINEBASEINFO.MACHINEBASEINFO_ID = MACHINEBASEINFOId;

                if (MACHINEBASEINFO.Select())
                {
                    // Deleting is a status change: the row stays in the table, with status 0, and
                    // is saved by Update.
                    MACHINEBASEINFO.MACHINEBASEINFO_STATUS = 0;
                    IsSucceed = MACHINEBASEINFO.Update();
                }
            }
            return IsSucceed;
        }

        #endregion 删除机器基本信息
    }
}
