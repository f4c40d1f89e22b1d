/*
 * Reads, saves and deletes REGISTERCOMPACTSUB rows, which are sub-records of a registered
 * contract, and converts between the business object and REGISTERCOMPACTSUBModel. The list query
 * turns SearchParameter into a SQL WHERE clause and loads all matching rows. Keyword filtering,
 * sorting and paging then happen in memory on a DataTable. Saving either inserts a new row, or
 * updates an existing one after copying it into a history table and writing a change log. Insert
 * and update both use SynchroModelToObject to copy fields, and tlCompactEnum turns two coded
 * fields into display text for that log.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.FrameWork.Permission;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Sell;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;


namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// All members are static and take the caller's Transaction, so each call runs inside whatever
    /// transaction the caller opened and nothing is kept between calls.
    /// </summary>
    public class REGISTERCOMPACTSUBHelper
    {
        /// <summary>
        /// Returns one page of sub-records and sets TotalCount to the row count after filtering and
        /// sorting but before paging, so callers can work out the number of pages. Only
        /// SearchParameter narrows the database query; keyword, sort and paging act on the full
        /// loaded table.
        /// </summary>
        public static List<REGISTERCOMPACTSUBModel> GetREGISTERCOMPACTSUBList(Transaction transaction, ref int TotalCount, SearchModel<REGISTERCOMPACTSUBModel> searchModel)
        {
            List<REGISTERCOMPACTSUBModel> listModel = new List<REGISTERCOMPACTSUBModel>();
            string CondtionSQL = "";
            string KeyWordWhere = "";
            // When SearchParameter is null or GetWhereSQL gives an empty string, CondtionSQL stays
            // empty and FillDataTable gets no WHERE clause, so every row of the table is loaded.
            if (searchModel.SearchParameter != null)
            {
                CondtionSQL = OperationDataHelper<REGISTERCOMPACTSUBModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (CondtionSQL != "")
                {
                    CondtionSQL = "WHERE " + CondtionSQL;
                }
            }
            DataTable dt = new REGISTERCOMPACTSUB(transaction).FillDataTable(CondtionSQL);
            // Key is a comma-separated list of column names, and each name becomes a LIKE clause
            // joined with OR. For example, Key "OPERATING_SITE,OPERATING_SCOPE" with Value "A"
            // gives "OPERATING_SITE like '%A%' or OPERATING_SCOPE like '%A%'". Single quotes in
            // the value are doubled so the RowFilter expression stays well formed, and a null
            // Value is treated as an empty string.
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string keyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    KeyWordWhere += (KeyWordWhere == "" ? "" : " or ") + item + " like '%" + keyWordValue + "%'";
                }
            }

            // The filter is set on the DataView only when at least one keyword clause was built;
            // ToTable below then copies the filtered, sorted view into a new table.
            if (KeyWordWhere != "")
            {
                dt.DefaultView.RowFilter = (KeyWordWhere);
            }
            // SortStr goes straight to DataView.Sort, so it must be a sort expression over the
            // loaded columns, such as "OPERATING_AREA DESC".
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // The count is taken here, before paging, so it reflects every row that passed the
            // keyword filter.
            TotalCount = dt.Rows.Count;
            // After this call only the rows of the requested page remain, so the loop below maps
            // just that page.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow item in dt.Rows)
            {
                REGISTERCOMPACTSUBModel registercompactsubModel = new REGISTERCOMPACTSUBModel();
                // Numeric and date columns go through the TryParse helpers and text columns
                // through ToString. BRAND_NAME is not filled here, unlike in
                // GetRegisterCompactSubDetail.
                registercompactsubModel.REGISTERCOMPACTSUB_ID = item["REGISTERCOMPACTSUB_ID"].TryParseToInt();
                registercompactsubModel.REGISTERCOMPACT_ID = item["REGISTERCOMPACT_ID"].TryParseToInt();
                registercompactsubModel.COMPACT_CHILDTYPE = item["COMPACT_CHILDTYPE"].TryParseToInt();
                registercompactsubModel.SERVERPART_TYPE = item["SERVERPART_TYPE"].TryParseToInt();
                registercompactsubModel.BUSINESS_TRADE = item["BUSINESS_TRADE"].TryParseToInt();
                registercompactsubModel.BUSINESS_BRAND = item["BUSINESS_BRAND"].TryParseToInt();
                registercompactsubModel.BUSINESS_TYPE = (short)item["BUSINESS_TYPE"].TryParseToInt();
                registercompactsubModel.OPERATING_AREA = item["OPERATING_AREA"].TryParseToDouble();
                registercompactsubModel.OPERATING_SITE = item["OPERATING_SITE"].ToString();
                registercompactsubModel.OPERATING_SCOPE = item["OPERATING_SCOPE"].ToString();
                registercompactsubModel.RENTFREE_STARTDATE = item["RENTFREE_STARTDATE"].TryParseToDateTime();
                registercompactsubModel.RENTFREE_ENDDATE = item["RENTFREE_ENDDATE"].TryParseToDateTime();
                registercompactsubModel.DECORATE_STARTDATE = item["DECORATE_STARTDATE"].TryParseToDateTime();
                registercompactsubModel.DECORATE_ENDDATE = item["DECORATE_ENDDATE"].TryParseToDateTime();
                registercompactsubModel.REPAIR_TIME = item["REPAIR_TIME"].TryParseToInt();
                registercompactsubModel.SETTLEMENT_MODES = item["SETTLEMENT_MODES"].TryParseToInt();
                registercompactsubModel.SETTLEMENT_CYCLE = item["SETTLEMENT_CYCLE"].TryParseToInt();
                registercompactsubModel.PROPERTY_FEE = item["PROPERTY_FEE"].TryParseToDouble();
                registercompactsubModel.EQUIPMENT_DEPOSIT = item["EQUIPMENT_DEPOSIT"].TryParseToDouble();
                registercompactsubModel.WATER_CHARGE = item["WATER_CHARGE"].TryParseToDouble();
                registercompactsubModel.ELECTRICITY_FEES = item["ELECTRICITY_FEES"].TryParseToDouble();
                registercompactsubModel.OTHER_SCHARGE = item["OTHER_SCHARGE"].ToString();
                registercompactsubModel.SERVERPARTREGION = item["SERVERPARTREGION"].ToString();
                registercompactsubModel.COMPACT_BASIS = item["COMPACT_BASIS"].ToString();
                registercompactsubModel.COMPACT_DPDESC = item["COMPACT_DPDESC"].ToString();
                listModel.Add(registercompactsubModel);
            }
            return listModel;
        }




        /// <summary>
        /// Loads one sub-record by its own id when that id is given, and otherwise searches by the
        /// parent contract id; the sub-record id wins if both are supplied. When both ids are null
        /// or nothing matches, an empty model with default fields is returned rather than null, so
        /// callers should check REGISTERCOMPACTSUB_ID.
        /// </summary>
        public static REGISTERCOMPACTSUBModel GetRegisterCompactSubDetail(Transaction transaction, int? RegisterCompactSubId, int? RegisterCompactId)
        {
            REGISTERCOMPACTSUBModel registercompactsubModel = new REGISTERCOMPACTSUBModel();

            REGISTERCOMPACTSUB _REGISTERCOMPACTSUB = new REGISTERCOMPACTSUB(transaction);
            if (RegisterCompactSubId != null)
            {
                _REGISTERCOMPACTSUB.REGISTERCOMPACTSUB_ID = RegisterCompactSubId;
                _REGISTERCOMPACTSUB.Select();
            }
            else if (RegisterCompactId != null)
            {
                _REGISTERCOMPACTSUB.AddSearchParameter("REGISTERCOMPACT_ID", RegisterCompactId);
                _REGISTERCOMPACTSUB.Search();
            }
            if (_REGISTERCOMPACTSUB.PropertyObject != null)
            {
                // Fields are copied only when the loaded object carries an id; otherwise the
                // returned model stays empty.
                if (_REGISTERCOMPACTSUB.REGISTERCOMPACTSUB_ID != null)
                {
                    registercompactsubModel.REGISTERCOMPACTSUB_ID = _REGISTERCOMPACTSUB.REGISTERCOMPACTSUB_ID;
                    registercompactsubModel.REGISTERCOMPACT_ID = _REGISTERCOMPACTSUB.REGISTERCOMPACT_ID;
                    registercompactsubModel.COMPACT_CHILDTYPE = _REGISTERCOMPACTSUB.COMPACT_CHILDTYPE;
                    registercompactsubModel.SERVERPART_TYPE = _REGISTERCOMPACTSUB.SERVERPART_TYPE;
                    registercompactsubModel.BUSINESS_TRADE = _REGISTERCOMPACTSUB.BUSINESS_TRADE;
                    registercompactsubModel.BUSINESS_BRAND = _REGISTERCOMPACTSUB.BUSINESS_BRAND;
                    // BRAND_NAME is read from the BRAND table within the same transaction. It
                    // stays unset when the brand id is null or Select finds no row.
                    if (registercompactsubModel.BUSINESS_BRAND != null)
                    {
                        BRAND _BRAND = new BRAND(transaction);
                        _BRAND.BRAND_ID = registercompactsubModel.BUSINESS_BRAND;
                        if (_BRAND.Select())
                        {
                            registercompactsubModel.BRAND_NAME = _BRAND.BRAND_NAME;
                        }
                    }
                    registercompactsubModel.BUSINESS_TYPE = _REGISTERCOMPACTSUB.BUSINESS_TYPE;
                    registercompactsubModel.OPERATING_AREA = _REGISTERCOMPACTSUB.OPERATING_AREA;
                    registercompactsubModel.OPERATING_SITE = _REGISTERCOMPACTSUB.OPERATING_SITE;
                    registercompactsubModel.OPERATING_SCOPE = _REGISTERCOMPACTSUB.OPERATING_SCOPE;
                    registercompactsubModel.RENTFREE_STARTDATE = _REGISTERCOMPACTSUB.RENTFREE_STARTDATE;
                    registercompactsubModel.RENTFREE_ENDDATE = _REGISTERCOMPACTSUB.RENTFREE_ENDDATE;
                    registercompactsubModel.DECORATE_STARTDATE = _REGISTERCOMPACTSUB.DECORATE_STARTDATE;
                    registercompactsubModel.DECORATE_ENDDATE = _REGISTERCOMPACTSUB.DECORATE_ENDDATE;
                    registercompactsubModel.REPAIR_TIME = _REGISTERCOMPACTSUB.REPAIR_TIME;
                    registercompactsubModel.SETTLEMENT_MODES = _REGISTERCOMPACTSUB.SETTLEMENT_MODES;
                    registercompactsubModel.SETTLEMENT_CYCLE = _REGISTERCOMPACTSUB.SETTLEMENT_CYCLE;
                    registercompactsubModel.PROPERTY_FEE = _REGISTERCOMPACTSUB.PROPERTY_FEE;
                    registercompactsubModel.EQUIPMENT_DEPOSIT = _REGISTERCOMPACTSUB.EQUIPMENT_DEPOSIT;
                    registercompactsubModel.WATER_CHARGE = _REGISTERCOMPACTSUB.WATER_CHARGE;
                    registercompactsubModel.ELECTRICITY_FEES = _REGISTERCOMPACTSUB.ELECTRICITY_FEES;
                    registercompactsubModel.OTHER_SCHARGE = _REGISTERCOMPACTSUB.OTHER_SCHARGE;
                    registercompactsubModel.SERVERPARTREGION = _REGISTERCOMPACTSUB.SERVERPARTREGION;
                    registercompactsubModel.COMPACT_BASIS = _REGISTERCOMPACTSUB.COMPACT_BASIS;
                    registercompactsubModel.COMPACT_DPDESC = _REGISTERCOMPACTSUB.COMPACT_DPDESC;
                }
            }
            return registercompactsubModel;
        }

        /// <summary>
        /// Saves a model: with a REGISTERCOMPACTSUB_ID it updates the existing row, and without one
        /// it inserts a new row. It returns false only when an id was given but no row with that id
        /// exists, and an insert always returns true. UserId and UserName are used only for the
        /// change log on update.
        /// </summary>
        public static bool SynchroREGISTERCOMPACTSUB(SuperMap.RealEstate.ServiceModel.Transaction transaction, REGISTERCOMPACTSUBModel registercompactsubModel, int? UserId, string UserName)
        {
            bool OperationFlag = true;

            REGISTERCOMPACTSUB _REGISTERCOMPACTSUB = new REGISTERCOMPACTSUB(transaction);
            if (registercompactsubModel.REGISTERCOMPACTSUB_ID != null)//修改
            {
                _REGISTERCOMPACTSUB.REGISTERCOMPACTSUB_ID = registercompactsubModel.REGISTERCOMPACTSUB_ID;
                if (_REGISTERCOMPACTSUB.Select())
                {
                    // The current row is copied into CONTRACT_HISTORY before any change, so its
                    // earlier state is kept. Because SELECT * is used, the history table must have
                    // the same columns in the same order.
                    string _sqlinsert = @"INSERT INTO CONTRACT_HISTORY.T_REGISTERCOMPACTSUB 
                        SELECT * FROM CONTRACT_STORAGE.T_REGISTERCOMPACTSUB 
                        WHERE REGISTERCOMPACTSUB_ID = " + _REGISTERCOMPACTSUB.REGISTERCOMPACTSUB_ID;
                    _REGISTERCOMPACTSUB.ExecuteNonQuery(_sqlinsert);
                    // LogContent collects one clause per changed field, joined by a full-width
                    // comma. Only COMPACT_CHILDTYPE, BUSINESS_TRADE, BUSINESS_TYPE,
                    // SETTLEMENT_MODES, OPERATING_AREA and OPERATING_SCOPE are compared, so
                    // changes to other fields are saved but not logged. These checks must run
                    // before SynchroModelToObject, because that call overwrites the stored values
                    // they compare against.
                    string LogContent = "";
                    if (_REGISTERCOMPACTSUB.COMPACT_CHILDTYPE != registercompactsubModel.COMPACT_CHILDTYPE)
                    {
                        // COMPACT_CHILDTYPE and SETTLEMENT_MODES are named through
                        // DictionaryHelper, while BUSINESS_TRADE and BUSINESS_TYPE are named
                        // through tlCompactEnum. For example, BUSINESS_TRADE changing from 1 to 5
                        // logs 合同业态原【主餐饮类】变更为【汽修类】.
                        LogContent += (LogContent == "" ? "" : "，") + "合同附属类型原【" + DictionaryHelper.GetFieldEnumName("COMPACT_CHILDTYPE", _REGISTERCOMPACTSUB.COMPACT_CHILDTYPE.TryParseToString(), transaction) + "】变更为【" + DictionaryHelper.GetFieldEnumName("COMPACT_CHILDTYPE", registercompactsubModel.COMPACT_CHILDTYPE.TryParseToString(), transaction) + "】";
                    }
                    if (_REGISTERCOMPACTSUB.BUSINESS_TRADE != registercompactsubModel.BUSINESS_TRADE)
                    {
                        LogContent += (LogContent == "" ? "" : "，") + "合同业态原【" + tlCompactEnum("compacttrade", _REGISTERCOMPACTSUB.BUSINESS_TRADE.TryParseToString()) + "】变更为【" + tlCompactEnum("compacttrade", registercompactsubModel.BUSINESS_TRADE.TryParseToString()) + "】";
                    }
                    if (_REGISTERCOMPACTSUB.BUSINESS_TYPE != registercompactsubModel.BUSINESS_TYPE)
                    {
                        LogContent += (LogContent == "" ? "" : "，") + "经营模式原【" + tlCompactEnum("businesstype", _REGISTERCOMPACTSUB.BUSINESS_TYPE.TryParseToString()) + "】变更为【" + tlCompactEnum("businesstype", registercompactsubModel.BUSINESS_TYPE.TryParseToString()) + "】";
                    }
                    if (_REGISTERCOMPACTSUB.SETTLEMENT_MODES != registercompactsubModel.SETTLEMENT_MODES)
                    {
                        LogContent += (LogContent == "" ? "" : "，") + "结算模式原【" + DictionaryHelper.GetFieldEnumName("SETTLEMENT_MODES", _REGISTERCOMPACTSUB.SETTLEMENT_MODES.TryParseToString(), transaction) + "】变更为【" + DictionaryHelper.GetFieldEnumName("SETTLEMENT_MODES", registercompactsubModel.SETTLEMENT_MODES.TryParseToString(), transaction) + "】";
                    }
                    // Area and scope have no code table, so their raw old and new values go into
                    // the log.
                    if (_REGISTERCOMPACTSUB.OPERATING_AREA != registercompactsubModel.OPERATING_AREA)
                    {
                        LogContent += (LogContent == "" ? "" : "，") + "经营面积原【" + _REGISTERCOMPACTSUB.OPERATING_AREA + "】变更为【" + registercompactsubModel.OPERATING_AREA + "】";
                    }
                    if (_REGISTERCOMPACTSUB.OPERATING_SCOPE != registercompactsubModel.OPERATING_SCOPE)
                    {
                        LogContent += (LogContent == "" ? "" : "，") + "经营范围原【" + _REGISTERCOMPACTSUB.OPERATING_SCOPE + "】变更为【" + registercompactsubModel.OPERATING_SCOPE + "】";
                    }   
                    // The object already holds the selected row's id, and SynchroModelToObject
                    // does not touch that id, so Update writes to the same row.
                    SynchroModelToObject(_REGISTERCOMPACTSUB, registercompactsubModel);
                    _REGISTERCOMPACTSUB.Update();
                    // The user name and current local time are prefixed. The log is written even
                    // when none of the compared fields changed, leaving an empty change list after
                    // the colon.
                    LogContent = UserName + "于" + System.DateTime.Now.ToString() + "修改合同附属信息：" + LogContent;
                    // The log is tied to the parent contract id taken from the model after
                    // copying, so the model must carry REGISTERCOMPACT_ID for .Value to succeed.
                    BusinessLogHelper.RecordBusinessLog(transaction, (int)BusinessLogTypeEnum.经营项目变更日志, _REGISTERCOMPACTSUB.REGISTERCOMPACT_ID.Value, "T_REGISTERCOMPACTSUB", "CONTRACT_STORAGE", LogContent, 1, 1, UserId);
                }
                else
                {
                    OperationFlag = false;
                }
            }
            else
            {
                // The insert path writes no history row and no business log.
                SynchroModelToObject(_REGISTERCOMPACTSUB, registercompactsubModel);                
                _REGISTERCOMPACTSUB.Insert();
            }

            return OperationFlag;
        }

        /// <summary>
        /// Copies every editable field from the model onto the business object.
        /// REGISTERCOMPACTSUB_ID and BRAND_NAME are not copied, so on update the object keeps its
        /// selected id. Null values in the model overwrite stored values.
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.Contract.Storage.Business.REGISTERCOMPACTSUB _REGISTERCOMPACTSUB, REGISTERCOMPACTSUBModel registercompactsubModel)
        {
            _REGISTERCOMPACTSUB.REGISTERCOMPACT_ID = registercompactsubModel.REGISTERCOMPACT_ID;
            _REGISTERCOMPACTSUB.COMPACT_CHILDTYPE = registercompactsubModel.COMPACT_CHILDTYPE;
            _REGISTERCOMPACTSUB.SERVERPART_TYPE = registercompactsubModel.SERVERPART_TYPE;
            _REGISTERCOMPACTSUB.BUSINESS_TRADE = registercompactsubModel.BUSINESS_TRADE;
            _REGISTERCOMPACTSUB.BUSINESS_BRAND = registercompactsubModel.BUSINESS_BRAND;
            _REGISTERCOMPACTSUB.BUSINESS_TYPE = registercompactsubModel.BUSINESS_TYPE;
            _REGISTERCOMPACTSUB.OPERATING_AREA = registercompactsubModel.OPERATING_AREA;
            _REGISTERCOMPACTSUB.OPERATING_SITE = registercompactsubModel.OPERATING_SITE;
            _REGISTERCOMPACTSUB.OPERATING_SCOPE = registercompactsubModel.OPERATING_SCOPE;
            _REGISTERCOMPACTSUB.RENTFREE_STARTDATE = registercompactsubModel.RENTFREE_STARTDATE;
            _REGISTERCOMPACTSUB.RENTFREE_ENDDATE = registercompactsubModel.RENTFREE_ENDDATE;
            _REGISTERCOMPACTSUB.DECORATE_STARTDATE = registercompactsubModel.DECORATE_STARTDATE;
            _REGISTERCOMPACTSUB.DECORATE_ENDDATE = registercompactsubModel.DECORATE_ENDDATE;
            _REGISTERCOMPACTSUB.REPAIR_TIME = registercompactsubModel.REPAIR_TIME;
            _REGISTERCOMPACTSUB.SETTLEMENT_MODES = registercompactsubModel.SETTLEMENT_MODES;
            _REGISTERCOMPACTSUB.SETTLEMENT_CYCLE = registercompactsubModel.SETTLEMENT_CYCLE;
            _REGISTERCOMPACTSUB.PROPERTY_FEE = registercompactsubModel.PROPERTY_FEE;
            _REGISTERCOMPACTSUB.EQUIPMENT_DEPOSIT = registercompactsubModel.EQUIPMENT_DEPOSIT;
            _REGISTERCOMPACTSUB.WATER_CHARGE = registercompactsubModel.WATER_CHARGE;
            _REGISTERCOMPACTSUB.ELECTRICITY_FEES = registercompactsubModel.ELECTRICITY_FEES;
            _REGISTERCOMPACTSUB.OTHER_SCHARGE = registercompactsubModel.OTHER_SCHARGE;
            _REGISTERCOMPACTSUB.SERVERPARTREGION = registercompactsubModel.SERVERPARTREGION;
            _REGISTERCOMPACTSUB.COMPACT_BASIS = registercompactsubModel.COMPACT_BASIS;
            _REGISTERCOMPACTSUB.COMPACT_DPDESC = registercompactsubModel.COMPACT_DPDESC;
        }

        /// <summary>
        /// Returns true only when an id is given and a row with it exists before Delete. A null id
        /// or a missing row returns false without deleting anything. No history copy or log is
        /// written here.
        /// </summary>
        public static bool DeleteREGISTERCOMPACTSUB(Transaction transaction, int? REGISTERCOMPACTSUBId)
        {
            bool result = false;
            if (REGISTERCOMPACTSUBId != null)
            {
                REGISTERCOMPACTSUB _REGISTERCOMPACTSUB = new REGISTERCOMPACTSUB(transaction);
                _REGISTERCOMPACTSUB.REGISTERCOMPACTSUB_ID = REGISTERCOMPACTSUBId;
                if (_REGISTERCOMPACTSUB.Select())
                {
                    _REGISTERCOMPACTSUB.Delete();
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 将网站枚举信息转成具体类型
        /// </summary>
        public static string tlCompactEnum(string EnumName, string EnumValue)
        {
            // Maps codes to display text for two enum names: compacttrade (codes 1 to 5) and
            // businesstype (codes 1000 and 2000). Any other enum name or code returns EnumValue
            // unchanged, so ("businesstype", "3000") returns "3000", and a null value returns
            // null.
            switch (EnumName)
            {
                case "compacttrade":
                    switch (EnumValue)
                    {
                        case "1": EnumValue = "主餐饮类"; break;
                        case "2": EnumValue = "面馆小吃类"; break;
                        case "3": EnumValue = "轻饮食、食品类"; break;
                        case "4": EnumValue = "特产、工艺品等其他类"; break;
                        case "5": EnumValue = "汽修类"; break;
                        default: break;
                    }
                    break;
                case "businesstype":
                    switch (EnumValue)
                    {
                        case "1000": EnumValue = "合作经营"; break;
                        case "2000": EnumValue = "固定租金"; break;
                        default: break;
                    }
                    break;               
                default:break;
            }
            return EnumValue;
        }
    }
}
