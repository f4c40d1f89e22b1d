/*
 * Maps permission-application records between the database-backed PERMISSIONAPPLY object and
 * PERMISSIONAPPLYModel, in both directions. The list query adds search-parameter conditions to a
 * SQL WHERE clause that keeps only rows with a state above zero. It then filters by keyword, sorts
 * and pages the loaded table in memory, and binds each row to a model. The detail query loads one
 * record by id. For types 7000 and 9000, when a module guid string is given, it also sets a
 * pending flag and attaches the approval history. The save method fills in default dates and
 * SERVERPART_IDS, then either updates an existing record or inserts a new one; both paths copy
 * fields through SynchroModelToObject, which stores dates as yyyyMMddHHmmss numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using HZQR.Common;
using HZQR.Common.Common;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERMISSIONAPPLYHelper
    {
        /// <summary>
        /// TotalCount receives the row count after the keyword filter but before paging, so callers
        /// get the full match count while the returned list holds only the requested page.
        /// </summary>
        public static List<PERMISSIONAPPLYModel> GetPERMISSIONAPPLYList(Transaction transaction, ref int TotalCount, SearchModel<PERMISSIONAPPLYModel> searchModel)
        {
            List<PERMISSIONAPPLYModel> permissionapplyList = new List<PERMISSIONAPPLYModel>();
            // Rows whose state is zero, negative or null never appear in any list result, because
            // a SQL comparison with null is not true.
            string whereSQL = "WHERE PERMISSIONAPPLY_STATE > 0";
            string fiterSQL = "";
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL turns the filled-in search model into SQL conditions; an empty
                // result means no extra condition, so the base state filter stands alone.
                string whereSQL1 = OperationDataHelper<PERMISSIONAPPLYModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (whereSQL1 != "")
                {
                    whereSQL += " AND " + whereSQL1;
                }
            }
            PERMISSIONAPPLY ins_PERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            // The keyword filter, sort and paging below all run on the table loaded here, through
            // its DefaultView, rather than in the SQL query.
            DataTable dt_PERMISSIONAPPLY = ins_PERMISSIONAPPLY.FillDataTable(whereSQL, null, 0, 0);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key holds column names separated by commas, and each one becomes a LIKE
                // test against the same value, joined with OR. For example, Key
                // "USER_NAME,USER_MOBILEPHONE" with Value "13" gives "USER_NAME like '%13%' or
                // USER_MOBILEPHONE like '%13%'".
                string[] keyWords = searchModel.keyWord.Key.Split(',');
                // Single quotes are doubled so that the value stays inside the quoted RowFilter
                // literal; a null value is treated as an empty string.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string key in keyWords)
                {
                    // The first term gets no leading " or ", and each later term is prefixed with
                    // it.
                    fiterSQL += (fiterSQL == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                }
            }
            if (fiterSQL != "")
            {
                dt_PERMISSIONAPPLY.DefaultView.RowFilter = fiterSQL;
            }
            // SortStr is used as a DataView sort expression, so it has to name columns of the
            // loaded table.
            dt_PERMISSIONAPPLY.DefaultView.Sort = searchModel.SortStr;
            // ToTable materialises the filtered and sorted view, so the count and the paging below
            // see only matching rows, in sorted order.
            dt_PERMISSIONAPPLY = dt_PERMISSIONAPPLY.DefaultView.ToTable();
            TotalCount = dt_PERMISSIONAPPLY.Rows.Count;
            // Paging happens after TotalCount is taken and works on the already sorted table, so
            // page boundaries follow SortStr.
            dt_PERMISSIONAPPLY = CommonHelper.GetDataTableWithPageSize(dt_PERMISSIONAPPLY, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drPERMISSIONAPPLY in dt_PERMISSIONAPPLY.Rows)
            {
                PERMISSIONAPPLYModel permissionapplyModel = new PERMISSIONAPPLYModel();
                BindDataRowToModel(drPERMISSIONAPPLY,permissionapplyModel);
                permissionapplyList.Add(permissionapplyModel);
            }
            return permissionapplyList;
        }
        /// <summary>
        /// 使用DataRow的值填充实体对象
        /// </summary>
        /// <param name="drPERMISSIONAPPLY">数据行</param>
        /// <param name="permissionapplyModel">实体</param>
        public static void BindDataRowToModel(DataRow drPERMISSIONAPPLY, PERMISSIONAPPLYModel permissionapplyModel)
        {
            // A DBNull value gives an empty string from ToString. Numeric and date columns are
            // therefore assigned only when their text is non-empty, and a null column leaves the
            // model property unchanged. Text columns are copied as they are, so a null text column
            // becomes "".
            if (drPERMISSIONAPPLY["PERMISSIONAPPLY_ID"].ToString() != "")
            {
                // TryParseToInt is called with 0 as its fallback argument.
                permissionapplyModel.PERMISSIONAPPLY_ID = drPERMISSIONAPPLY["PERMISSIONAPPLY_ID"].TryParseToInt(0);
            }
            if (drPERMISSIONAPPLY["PERMISSIONAPPLY_TYPE"].ToString() != "")
            {
                permissionapplyModel.PERMISSIONAPPLY_TYPE = drPERMISSIONAPPLY["PERMISSIONAPPLY_TYPE"].TryParseToShort(0);
            }
            permissionapplyModel.USER_MOBILEPHONE = drPERMISSIONAPPLY["USER_MOBILEPHONE"].ToString();
            permissionapplyModel.USER_NAME = drPERMISSIONAPPLY["USER_NAME"].ToString();
            if (drPERMISSIONAPPLY["PERMISSIONAPPLY_DATE"].ToString() != "")
            {
                // Dates are stored as numbers (see SynchroModelToObject); TranslateDateTime turns
                // the stored text into the model's string date.
                permissionapplyModel.PERMISSIONAPPLY_DATE = HZQR.Common.Common.Common.TranslateDateTime(drPERMISSIONAPPLY["PERMISSIONAPPLY_DATE"].ToString());
            }
            permissionapplyModel.PERMISSIONAPPLY_REASON = drPERMISSIONAPPLY["PERMISSIONAPPLY_REASON"].ToString();
            permissionapplyModel.LEGAL_PERSON = drPERMISSIONAPPLY["LEGAL_PERSON"].ToString();
            permissionapplyModel.LEGAL_MOBILEPHONE = drPERMISSIONAPPLY["LEGAL_MOBILEPHONE"].ToString();
            permissionapplyModel.USER_PASSWORD = drPERMISSIONAPPLY["USER_PASSWORD"].ToString();
            if (drPERMISSIONAPPLY["BUSINESSMAN_ID"].ToString() != "")
            {
                permissionapplyModel.BUSINESSMAN_ID = drPERMISSIONAPPLY["BUSINESSMAN_ID"].TryParseToInt(0);
            }
            permissionapplyModel.BUSINESSMAN_NAME = drPERMISSIONAPPLY["BUSINESSMAN_NAME"].ToString();
            permissionapplyModel.USER_IDCARD = drPERMISSIONAPPLY["USER_IDCARD"].ToString();
            permissionapplyModel.TAXPAYER_IDENTIFYCODE = drPERMISSIONAPPLY["TAXPAYER_IDENTIFYCODE"].ToString();
            permissionapplyModel.BANK_NAME = drPERMISSIONAPPLY["BANK_NAME"].ToString();
            permissionapplyModel.BANK_ACCOUNT = drPERMISSIONAPPLY["BANK_ACCOUNT"].ToString();
            if (drPERMISSIONAPPLY["OWNERUNIT_ID"].ToString() != "")
            {
                permissionapplyModel.OWNERUNIT_ID = drPERMISSIONAPPLY["OWNERUNIT_ID"].TryParseToInt(0);
            }
            permissionapplyModel.OWNERUNIT_NAME = drPERMISSIONAPPLY["OWNERUNIT_NAME"].ToString();
            if (drPERMISSIONAPPLY["SERVERPART_ID"].ToString() != "")
            {
                permissionapplyModel.SERVERPART_ID = drPERMISSIONAPPLY["SERVERPART_ID"].TryParseToInt(0);
            }
            // SERVERPART_IDS is read as plain text next to the single SERVERPART_ID; the save
            // method fills it from SERVERPART_ID when it is blank.
            permissionapplyModel.SERVERPART_IDS = drPERMISSIONAPPLY["SERVERPART_IDS"].ToString();
            permissionapplyModel.SERVERPART_NAME = drPERMISSIONAPPLY["SERVERPART_NAME"].ToString();
            permissionapplyModel.APPLYSHOP_NAME = drPERMISSIONAPPLY["APPLYSHOP_NAME"].ToString();
            if (drPERMISSIONAPPLY["STAFF_ID"].ToString() != "")
            {
                permissionapplyModel.STAFF_ID = drPERMISSIONAPPLY["STAFF_ID"].TryParseToInt(0);
            }
            permissionapplyModel.STAFF_NAME = drPERMISSIONAPPLY["STAFF_NAME"].ToString();
            if (drPERMISSIONAPPLY["OPERATE_DATE"].ToString() != "")
            {
                permissionapplyModel.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(drPERMISSIONAPPLY["OPERATE_DATE"].ToString());
            }
            if (drPERMISSIONAPPLY["APPOVED_ID"].ToString() != "")
            {
                permissionapplyModel.APPOVED_ID = drPERMISSIONAPPLY["APPOVED_ID"].TryParseToInt(0);
            }
            permissionapplyModel.APPOVED_NAME = drPERMISSIONAPPLY["APPOVED_NAME"].ToString();
            permissionapplyModel.APPOVED_INFO = drPERMISSIONAPPLY["APPOVED_INFO"].ToString();
            if (drPERMISSIONAPPLY["APPOVED_DATE"].ToString() != "")
            {
                permissionapplyModel.APPOVED_DATE = HZQR.Common.Common.Common.TranslateDateTime(drPERMISSIONAPPLY["APPOVED_DATE"].ToString());
            }
            if (drPERMISSIONAPPLY["TIME_EFFICIENCY"].ToString() != "")
            {
                // TIME_EFFICIENCY is the only column parsed as a double, with 0d passed as the
                // fallback.
                permissionapplyModel.TIME_EFFICIENCY = drPERMISSIONAPPLY["TIME_EFFICIENCY"].TryParseToDouble(0d);
            }
            if (drPERMISSIONAPPLY["SOURCE_PLATFORM"].ToString() != "")
            {
                permissionapplyModel.SOURCE_PLATFORM = drPERMISSIONAPPLY["SOURCE_PLATFORM"].TryParseToShort(0);
            }
            if (drPERMISSIONAPPLY["PERMISSIONAPPLY_STATE"].ToString() != "")
            {
                permissionapplyModel.PERMISSIONAPPLY_STATE = drPERMISSIONAPPLY["PERMISSIONAPPLY_STATE"].TryParseToShort(0);
            }
            permissionapplyModel.PERMISSIONAPPLY_DESC = drPERMISSIONAPPLY["PERMISSIONAPPLY_DESC"].ToString();
        }
        /// <summary>
        /// If no record has the given id, Select returns false and the caller gets a new, unfilled
        /// model with no PendState or approvals set.
        /// </summary>
        public static PERMISSIONAPPLYModel GetPERMISSIONAPPLYDetail(Transaction transaction, int PERMISSIONAPPLYId, string ModuleGuid)
        {
            PERMISSIONAPPLYModel permissionapplyModel = new PERMISSIONAPPLYModel();
            PERMISSIONAPPLY ins_PERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            ins_PERMISSIONAPPLY.PERMISSIONAPPLY_ID = PERMISSIONAPPLYId;
            // Select loads the record identified by the id set on the line above into the object's
            // properties.
            if (ins_PERMISSIONAPPLY.Select())
            {
                permissionapplyModel.PERMISSIONAPPLY_ID = ins_PERMISSIONAPPLY.PERMISSIONAPPLY_ID;
                permissionapplyModel.PERMISSIONAPPLY_TYPE = ins_PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE;
                permissionapplyModel.USER_MOBILEPHONE = ins_PERMISSIONAPPLY.USER_MOBILEPHONE;
                permissionapplyModel.USER_NAME = ins_PERMISSIONAPPLY.USER_NAME;
                // The object's date properties can be null, and they are converted only when
                // present, so a missing date leaves the model's string unset.
                if (ins_PERMISSIONAPPLY.PERMISSIONAPPLY_DATE != null)
                {
                    permissionapplyModel.PERMISSIONAPPLY_DATE = HZQR.Common.Common.Common.TranslateDateTime(ins_PERMISSIONAPPLY.PERMISSIONAPPLY_DATE.ToString());
                }
                permissionapplyModel.PERMISSIONAPPLY_REASON = ins_PERMISSIONAPPLY.PERMISSIONAPPLY_REASON;
                permissionapplyModel.LEGAL_PERSON = ins_PERMISSIONAPPLY.LEGAL_PERSON;
                permissionapplyModel.LEGAL_MOBILEPHONE = ins_PERMISSIONAPPLY.LEGAL_MOBILEPHONE;
                permissionapplyModel.USER_PASSWORD = ins_PERMISSIONAPPLY.USER_PASSWORD;
                permissionapplyModel.BUSINESSMAN_ID = ins_PERMISSIONAPPLY.BUSINESSMAN_ID;
                permissionapplyModel.BUSINESSMAN_NAME = ins_PERMISSIONAPPLY.BUSINESSMAN_NAME;
                permissionapplyModel.USER_IDCARD = ins_PERMISSIONAPPLY.USER_IDCARD;
                permissionapplyModel.TAXPAYER_IDENTIFYCODE = ins_PERMISSIONAPPLY.TAXPAYER_IDENTIFYCODE;
                permissionapplyModel.BANK_NAME = ins_PERMISSIONAPPLY.BANK_NAME;
                permissionapplyModel.BANK_ACCOUNT = ins_PERMISSIONAPPLY.BANK_ACCOUNT;
                permissionapplyModel.OWNERUNIT_ID = ins_PERMISSIONAPPLY.OWNERUNIT_ID;
                permissionapplyModel.OWNERUNIT_NAME = ins_PERMISSIONAPPLY.OWNERUNIT_NAME;
                permissionapplyModel.SERVERPART_ID = ins_PERMISSIONAPPLY.SERVERPART_ID;
                permissionapplyModel.SERVERPART_IDS = ins_PERMISSIONAPPLY.SERVERPART_IDS;
                permissionapplyModel.SERVERPART_NAME = ins_PERMISSIONAPPLY.SERVERPART_NAME;
                permissionapplyModel.APPLYSHOP_NAME = ins_PERMISSIONAPPLY.APPLYSHOP_NAME;
                permissionapplyModel.STAFF_ID = ins_PERMISSIONAPPLY.STAFF_ID;
                permissionapplyModel.STAFF_NAME = ins_PERMISSIONAPPLY.STAFF_NAME;
                if (ins_PERMISSIONAPPLY.OPERATE_DATE != null)
                {
                    permissionapplyModel.OPERATE_DATE = HZQR.Common.Common.Common.TranslateDateTime(ins_PERMISSIONAPPLY.OPERATE_DATE.ToString());
                }
                permissionapplyModel.APPOVED_ID = ins_PERMISSIONAPPLY.APPOVED_ID;
                permissionapplyModel.APPOVED_NAME = ins_PERMISSIONAPPLY.APPOVED_NAME;
                permissionapplyModel.APPOVED_INFO = ins_PERMISSIONAPPLY.APPOVED_INFO;
                if (ins_PERMISSIONAPPLY.APPOVED_DATE != null)
                {
                    permissionapplyModel.APPOVED_DATE = HZQR.Common.Common.Common.TranslateDateTime(ins_PERMISSIONAPPLY.APPOVED_DATE.ToString());
                }
                permissionapplyModel.TIME_EFFICIENCY = ins_PERMISSIONAPPLY.TIME_EFFICIENCY;
                permissionapplyModel.SOURCE_PLATFORM = ins_PERMISSIONAPPLY.SOURCE_PLATFORM;
                permissionapplyModel.PERMISSIONAPPLY_STATE = ins_PERMISSIONAPPLY.PERMISSIONAPPLY_STATE;
                permissionapplyModel.PERMISSIONAPPLY_DESC = ins_PERMISSIONAPPLY.PERMISSIONAPPLY_DESC;
                // PendState starts at 1 and becomes 0 only in the matching state, type and module
                // cases below.
                permissionapplyModel.PendState = 1;
                // ModuleGuid is searched with Contains, so one string can carry several guids. A
                // blank value skips both the PendState check and the approval-list load.
                if (!string.IsNullOrWhiteSpace(ModuleGuid))
                {
                    if (permissionapplyModel.PERMISSIONAPPLY_TYPE == 7000 || permissionapplyModel.PERMISSIONAPPLY_TYPE == 9000)
                    {
                        if (permissionapplyModel.PERMISSIONAPPLY_STATE != null)
                        {
                            // In state 2000, each of the two types is checked against its own
                            // guid. In state 2010, a single guid applies to both types. For
                            // example, type 9000 in state 2010 with that guid present gets
                            // PendState 0, while type 7000 in state 2000 whose string holds only
                            // the type-9000 guid keeps PendState 1. Any other state leaves it at
                            // 1.
                            switch (permissionapplyModel.PERMISSIONAPPLY_STATE)
                            {
                                case 2000:
                                    if (permissionapplyModel.PERMISSIONAPPLY_TYPE == 7000 && ModuleGuid.Contains("60ee4604-0830-4056-931d-d1f7e111810c"))
                                    {
                                        permissionapplyModel.PendState = 0;
                                    }
                                    else if (permissionapplyModel.PERMISSIONAPPLY_TYPE == 9000 && ModuleGuid.Contains("27109d64-63f9-4bb9-ab90-4c2c92296c73"))
                                    {
                                        permissionapplyModel.PendState = 0;
                                    }
                                    break;
                                case 2010:
                                    if (ModuleGuid.Contains("1d46081b-6ff8-44d5-9205-31c72bdb4328"))
                                    {
                                        permissionapplyModel.PendState = 0;
                                    }
                                    break;
                            }
                        }
                        // The approval history loads for types 7000 and 9000 in every state.
                        // Approvals are matched by TABLE_ID and this TABLE_NAME, sorted by
                        // APPLYAPPROVE_DATE, and limited to the first 999; the total count is not
                        // used.
                        int totalCount = 0;
                        SearchModel<APPLYAPPROVEModel> queryModel = new SearchModel<APPLYAPPROVEModel>()
                        {
                            SearchParameter = new APPLYAPPROVEModel()
                            {
                                TABLE_ID = permissionapplyModel.PERMISSIONAPPLY_ID,
                                TABLE_NAME = "PLATFORM_FRAMEWORK.T_PERMISSIONAPPLY"
                            },
                            PageIndex = 1,
                            PageSize = 999,
                            SortStr = "APPLYAPPROVE_DATE"
                        };
                        permissionapplyModel.approveList = APPLYAPPROVEHelper.GetAPPLYAPPROVEList(transaction, ref totalCount, queryModel);
                    }
                }
            }
            return permissionapplyModel;
        }
        /// <summary>
        /// Returns false only when the model has an id but no stored record matches it. The model
        /// is changed in place (default dates, SERVERPART_IDS, and the new id after an insert), so
        /// the caller sees the values that were stored.
        /// </summary>
        public static bool SynchroPERMISSIONAPPLY(Transaction transaction, PERMISSIONAPPLYModel permissionapplyModel)
        {
            bool isSuccess = true;
            // Missing dates are filled with DateTime.Now.ToString(), which uses the current
            // culture. SynchroModelToObject parses them back with Convert.ToDateTime, also in the
            // current culture, so the round trip depends on both steps running under the same
            // culture.
            if (string.IsNullOrWhiteSpace(permissionapplyModel.PERMISSIONAPPLY_DATE))
            {
                permissionapplyModel.PERMISSIONAPPLY_DATE = DateTime.Now.ToString();
            }
            if (string.IsNullOrWhiteSpace(permissionapplyModel.OPERATE_DATE))
            {
                permissionapplyModel.OPERATE_DATE = DateTime.Now.ToString();
            }
            // When only a single SERVERPART_ID is given, for example 12, SERVERPART_IDS becomes
            // "12". An existing non-blank SERVERPART_IDS is never overwritten.
            if (string.IsNullOrWhiteSpace(permissionapplyModel.SERVERPART_IDS))
            {
                if (permissionapplyModel.SERVERPART_ID != null)
                {
                    permissionapplyModel.SERVERPART_IDS = permissionapplyModel.SERVERPART_ID.ToString();
                }
            }
            PERMISSIONAPPLY ins_PERMISSIONAPPLY = new PERMISSIONAPPLY(transaction);
            // An id on the model means update, and a null id means insert.
            if (permissionapplyModel.PERMISSIONAPPLY_ID != null)
            {
                ins_PERMISSIONAPPLY.PERMISSIONAPPLY_ID = permissionapplyModel.PERMISSIONAPPLY_ID;
                // The existing row is loaded before copying, so any field that
                // SynchroModelToObject leaves untouched, such as a blank APPOVED_DATE, keeps its
                // stored value.
                if (ins_PERMISSIONAPPLY.Select())
                {
                    SynchroModelToObject(ins_PERMISSIONAPPLY, permissionapplyModel);
                    ins_PERMISSIONAPPLY.Update();
                }
                else
                {
                    // An unknown id does not fall through to an insert; nothing is written and
                    // false is returned.
                    isSuccess = false;
                }
            }
            else
            {
                SynchroModelToObject(ins_PERMISSIONAPPLY, permissionapplyModel);
                ins_PERMISSIONAPPLY.Insert();
                // The id is copied back from the object after Insert so that the caller's model
                // refers to the new record.
                permissionapplyModel.PERMISSIONAPPLY_ID = ins_PERMISSIONAPPLY.PERMISSIONAPPLY_ID;
            }
            return isSuccess;
        }
        /// <summary>
        /// 使用实体类的值填充数据对象
        /// </summary>
        /// <param name="_PERMISSIONAPPLY">需要存储的对象</param>
        /// <param name="permissionapplyModel">实体类</param>
        public static void SynchroModelToObject(PERMISSIONAPPLY _PERMISSIONAPPLY, PERMISSIONAPPLYModel permissionapplyModel)
        {
            // PERMISSIONAPPLY_ID is never copied here; callers set it or rely on Insert. Each date
            // is stored as a 14-digit number: a four-digit year followed by two digits each for
            // month, day, hour, minute and second.
            _PERMISSIONAPPLY.PERMISSIONAPPLY_TYPE = permissionapplyModel.PERMISSIONAPPLY_TYPE;
            _PERMISSIONAPPLY.USER_MOBILEPHONE = permissionapplyModel.USER_MOBILEPHONE;
            _PERMISSIONAPPLY.USER_NAME = permissionapplyModel.USER_NAME;
            if (string.IsNullOrWhiteSpace(permissionapplyModel.PERMISSIONAPPLY_DATE))
            {
                // A blank date falls back to the current time, matching the default that
                // SynchroPERMISSIONAPPLY has already put on the model.
                _PERMISSIONAPPLY.PERMISSIONAPPLY_DATE = Convert.ToInt64(DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
            else
            {
                // Text that Convert.ToDateTime cannot parse throws FormatException. The object is
                // then left partly filled, and this method saves nothing.
                _PERMISSIONAPPLY.PERMISSIONAPPLY_DATE = Convert.ToInt64(Convert.ToDateTime(permissionapplyModel.PERMISSIONAPPLY_DATE).ToString("yyyyMMddHHmmss"));
            }
            _PERMISSIONAPPLY.PERMISSIONAPPLY_REASON = permissionapplyModel.PERMISSIONAPPLY_REASON;
            _PERMISSIONAPPLY.LEGAL_PERSON = permissionapplyModel.LEGAL_PERSON;
            _PERMISSIONAPPLY.LEGAL_MOBILEPHONE = permissionapplyModel.LEGAL_MOBILEPHONE;
            _PERMISSIONAPPLY.USER_IDCARD = permissionapplyModel.USER_IDCARD;
            _PERMISSIONAPPLY.USER_PASSWORD = permissionapplyModel.USER_PASSWORD;
            _PERMISSIONAPPLY.BUSINESSMAN_ID = permissionapplyModel.BUSINESSMAN_ID;
            _PERMISSIONAPPLY.BUSINESSMAN_NAME = permissionapplyModel.BUSINESSMAN_NAME;
            _PERMISSIONAPPLY.TAXPAYER_IDENTIFYCODE = permissionapplyModel.TAXPAYER_IDENTIFYCODE;
            _PERMISSIONAPPLY.BANK_NAME = permissionapplyModel.BANK_NAME;
            _PERMISSIONAPPLY.BANK_ACCOUNT = permissionapplyModel.BANK_ACCOUNT;
            _PERMISSIONAPPLY.OWNERUNIT_ID = permissionapplyModel.OWNERUNIT_ID;
            _PERMISSIONAPPLY.OWNERUNIT_NAME = permissionapplyModel.OWNERUNIT_NAME;
            _PERMISSIONAPPLY.SERVERPART_ID = permissionapplyModel.SERVERPART_ID;
            _PERMISSIONAPPLY.SERVERPART_IDS = permissionapplyModel.SERVERPART_IDS;
            _PERMISSIONAPPLY.SERVERPART_NAME = permissionapplyModel.SERVERPART_NAME;
            _PERMISSIONAPPLY.APPLYSHOP_NAME = permissionapplyModel.APPLYSHOP_NAME;
            _PERMISSIONAPPLY.STAFF_ID = permissionapplyModel.STAFF_ID;
            _PERMISSIONAPPLY.STAFF_NAME = permissionapplyModel.STAFF_NAME;
            if (string.IsNullOrWhiteSpace(permissionapplyModel.OPERATE_DATE))
            {
                _PERMISSIONAPPLY.OPERATE_DATE = Convert.ToInt64(DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
            else
            {
                _PERMISSIONAPPLY.OPERATE_DATE = Convert.ToInt64(Convert.ToDateTime(permissionapplyModel.OPERATE_DATE).ToString("yyyyMMddHHmmss"));
            }
            _PERMISSIONAPPLY.APPOVED_ID = permissionapplyModel.APPOVED_ID;
            _PERMISSIONAPPLY.APPOVED_NAME = permissionapplyModel.APPOVED_NAME;
            _PERMISSIONAPPLY.APPOVED_INFO = permissionapplyModel.APPOVED_INFO;
            // APPOVED_DATE has no current-time fallback. When it is blank, the object keeps its
            // existing value: the loaded value on update, or the object's default on insert.
            if (!string.IsNullOrWhiteSpace(permissionapplyModel.APPOVED_DATE))
            {
                _PERMISSIONAPPLY.APPOVED_DATE = Convert.ToInt64(Convert.ToDateTime(permissionapplyModel.APPOVED_DATE).ToString("yyyyMMddHHmmss"));
            }
            // The remaining fields are copied directly, including null values, so a null on the
            // model overwrites the stored value on update.
            _PERMISSIONAPPLY.TIME_EFFICIENCY = permissionapplyModel.TIME_EFFICIENCY;
            _PERMISSIONAPPLY.SOURCE_PLATFORM = permissionapplyModel.SOURCE_PLATFORM;
            _PERMISSIONAPPLY.PERMISSIONAPPLY_STATE = permissionapplyModel.PERMISSIONAPPLY_STATE;
            _PERMISSIONAPPLY.PERMISSIONAPPLY_DESC = permissionapplyModel.PERMISSIONAPPLY_DESC;
        }
    }
}
