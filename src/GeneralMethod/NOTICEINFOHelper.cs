/*
 * Reads, saves and soft-deletes notice records in MOBILESERVICE_PLATFORM.T_NOTICEINFO by building
 * SQL text and running it through APPMANAGE inside the caller's transaction. The list query turns
 * search fields into a WHERE clause, reads all matching rows, then applies keyword filtering,
 * sorting and paging to the DataTable in memory. It loads the images for the current page in one
 * batch. BindDataRowToModel is the shared row-to-model step used by both the list and the detail
 * reads. Saving picks update or insert, taking a new key from a sequence, and then saves the
 * related RTNOTICEINFO rows under that key.
 */
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers only; every database call goes through the Transaction passed in, so the
    /// caller controls commit and rollback.
    /// </summary>
    public class NOTICEINFOHelper
    {
        /// <summary>
        /// 获取NOTICEINFO列表
        /// </summary>
        /// <returns></returns>
        public static List<Model.NOTICEINFOModel> GetNOTICEINFOList(Transaction transaction, ref int TotalCount, Model.SearchModel<Model.NOTICEINFOSearchModel> searchModel)
        {
            // The list stays empty when nothing matches; TotalCount is still set to zero below.
            List<Model.NOTICEINFOModel> lstNOTICEINFO = new List<Model.NOTICEINFOModel>();
            string whereString = "";
            string whereString_Frame = "";
            if (searchModel.SearchParameter != null)
            {
                // The generic clause is prefixed with WHERE only when it is non-empty, so each
                // later condition checks whether whereString is still empty to choose between
                // WHERE and AND.
                whereString = OperationDataHelper<Model.NOTICEINFOModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "A.");
                if (whereString != "")
                {
                    whereString = " WHERE " + whereString;
                }
                if (searchModel.SearchParameter.NOTICEINFO_TYPES.TryParseToString() != "")
                {
                    // SafeNumberList keeps only digits, commas and minus signs, so an input of "1,
                    // 2;x" becomes "IN (1,2)".
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "A.NOTICEINFO_TYPE IN (" + SafeNumberList(searchModel.SearchParameter.NOTICEINFO_TYPES) + ")";
                }
                //区
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "A.SERVERPART_ID IN (" + SafeNumberList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                //门店
                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    // Shop IDs are split on commas and the IN fragment is built by GetInString
                    // rather than inlined.
                    whereString += (whereString == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("A.SERVERPARTSHOP_ID", searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(',').ToList());
                }
                //BEGIN
                if (searchModel.SearchParameter.START_DATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is used, so a value carrying a time
                    // keeps just its date part for the 'YYYY/MM/DD' format.
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "START_DATE >= TO_DATE('" + SafeLiteral(searchModel.SearchParameter.START_DATE_Start.Split(' ')[0]) + "','YYYY/MM/DD')";
                }
                //END
                if (searchModel.SearchParameter.START_DATE_End.TryParseToString() != "")
                {
                    // The end bound is "less than the next day", so rows at any time on the end
                    // day itself are included.
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "START_DATE < TO_DATE('" + SafeLiteral(searchModel.SearchParameter.START_DATE_End.Split(' ')[0]) + "','YYYY/MM/DD') + 1";
                }
                //BEGIN
                if (searchModel.SearchParameter.END_DATE_Start.TryParseToString() != "")
                {
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "END_DATE >= TO_DATE('" + SafeLiteral(searchModel.SearchParameter.END_DATE_Start.Split(' ')[0]) + "','YYYY/MM/DD')";
                }
                //END
                if (searchModel.SearchParameter.END_DATE_End.TryParseToString() != "")
                {
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "END_DATE < TO_DATE('" + SafeLiteral(searchModel.SearchParameter.END_DATE_End.Split(' ')[0]) + "','YYYY/MM/DD') + 1";
                }
                //BEGIN
                if (searchModel.SearchParameter.ISSUED_DATE_Start.TryParseToString() != "")
                {
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "ISSUED_DATE >= TO_DATE('" + SafeLiteral(searchModel.SearchParameter.ISSUED_DATE_Start.Split(' ')[0]) + "','YYYY/MM/DD')";
                }
                //END
                if (searchModel.SearchParameter.ISSUED_DATE_End.TryParseToString() != "")
                {
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "ISSUED_DATE < TO_DATE('" + SafeLiteral(searchModel.SearchParameter.ISSUED_DATE_End.Split(' ')[0]) + "','YYYY/MM/DD') + 1";
                }
                // Conditions on the relation table B are collected separately so that they can all
                // sit inside one EXISTS subquery.
                string whereString_Detail = "";
                if (searchModel.SearchParameter.APPGUID.TryParseToString() != "")
                {
                    // Quotes are doubled first, then each comma becomes "','", so "a,b" becomes IN
                    // ('a','b').
                    whereString_Detail += " AND B.APPGUID IN ('" + SafeLiteral(searchModel.SearchParameter.APPGUID).Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.WECHATAPP_APPID.TryParseToString() != "")
                {
                    whereString_Detail += " AND B.WECHATAPP_APPID IN ('" + SafeLiteral(searchModel.SearchParameter.WECHATAPP_APPID).Replace(",", "','") + "')";
                }
                if (searchModel.SearchParameter.MEMBERSHIP_TYPES.TryParseToString() != "")
                {
                    whereString_Detail += " AND B.MEMBERSHIP_TYPE IN (" + SafeNumberList(searchModel.SearchParameter.MEMBERSHIP_TYPES) + ")";
                }
                if (searchModel.SearchParameter.MEMBERSHIP_IDS.TryParseToString() != "")
                {
                    whereString_Detail += " AND " + HZQR.Common.Common.Common.GetInString("B.MEMBERSHIP_ID", searchModel.SearchParameter.MEMBERSHIP_IDS.Split(',').ToList());
                }
                if (whereString_Detail != "")
                {
                    // EXISTS matches a notice when at least one relation row meets every B
                    // condition together, and it never repeats a notice row the way a join would.
                    whereString += (whereString == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM MOBILESERVICE_PLATFORM.T_RTNOTICEINFO B WHERE A.NOTICEINFO_ID = B.NOTICEINFO_ID" + whereString_Detail + ")";
                }
            }
            // The full filtered table is read here. The keyword filter, sorting and paging are all
            // done afterwards in memory.
            DataTable dataTable = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_NOTICEINFO A " + whereString);
            // Key is a comma-separated list of column names and Value is the search text. Each
            // column gets its own LIKE, and the LIKEs are ORed together.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string condition = "";
                foreach (string speciatCondition in searchModel.keyWord.Key.Split(','))
                {
                    // For Key "NOTICEINFO_TITLE,SHOPNAME" and Value "ab", this builds
                    // "[NOTICEINFO_TITLE] like '%ab%' or [SHOPNAME] like '%ab%'" in DataColumn
                    // expression syntax.
                    condition += (condition == "" ? "" : " or ") + FilterColumnName(speciatCondition) + " like '%" + FilterLikeValue(searchModel.keyWord.Value) + "%'";
                }
                if (condition != "")
                {
                    dataTable.DefaultView.RowFilter = condition;
                }
            }
            dataTable.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, so the count and the
            // paging below see only the filtered rows, in order.
            dataTable = dataTable.DefaultView.ToTable();
            // TotalCount is the number of filtered rows before paging, so the caller can compute
            // the page count.
            TotalCount = dataTable.Rows.Count;
            if (TotalCount > 0)
            {
                dataTable = CommonHelper.GetDataTableWithPageSize(dataTable, searchModel.PageSize, searchModel.PageIndex);
                // Image rows for the whole page are fetched in one query keyed by TABLE_ID and
                // TABLE_NAME. They are then matched to each notice in memory.
                List<string> dtIDStrList = CommonHelper.JoinListFromDataTable(dataTable, "NOTICEINFO_ID");
                List<IMAGE> imageList = new IMAGE(transaction).FillCollection("WHERE " + HZQR.Common.Common.Common.GetInString("TABLE_ID", dtIDStrList) + " AND TABLE_NAME = 'T_NOTICEINFO'");
                foreach (DataRow dr in dataTable.Rows)
                {
                    Model.NOTICEINFOModel NOTICEINFOModel = new Model.NOTICEINFOModel();
                    BindDataRowToModel(dr, NOTICEINFOModel);
                    // Notices with no image keep ImageList at the model's default. Notices with
                    // images get their images ordered by IMAGE_ID.
                    if (imageList.Exists(o => o.TABLE_ID == NOTICEINFOModel.NOTICEINFO_ID))
                    {
                        NOTICEINFOModel.ImageList = new List<Model.PictureModel>();
                        foreach (IMAGE image in imageList.FindAll(o => o.TABLE_ID == NOTICEINFOModel.NOTICEINFO_ID).OrderBy(o => o.IMAGE_ID))
                        {
                            Model.PictureModel picture = new Model.PictureModel()
                            {
                                ImageId = image.IMAGE_ID.Value,
                                ImagePath = image.IMAGE_PATH,
                                ImageUrl = image.IMAGE_URL,
                                ImageName = image.IMAGE_TITLE,
                                ImageType = image.IMAGE_TYPE,
                                ImageIndex = image.IMAGE_INDEX,
                                ImageDate = image.IMAGE_DATE.TryParseToString()
                            };
                            // The extension check is case-insensitive because of ToUpper. URLs
                            // with other extensions leave IsImg at its default.
                            if (picture.ImageUrl.ToUpper().EndsWith(".JPG") ||
                                picture.ImageUrl.ToUpper().EndsWith(".JPE") ||
                                picture.ImageUrl.ToUpper().EndsWith(".JPEG") ||
                                picture.ImageUrl.ToUpper().EndsWith(".PNG") ||
                                picture.ImageUrl.ToUpper().EndsWith(".JFIF"))
                            {
                                picture.IsImg = true;
                            }
                            NOTICEINFOModel.ImageList.Add(picture);
                        }
                    }
                    lstNOTICEINFO.Add(NOTICEINFOModel);
                }
            }
            return lstNOTICEINFO;
        }

        /// <summary>
        /// Strips every character except digits, commas and '-', so the result can be placed
        /// unquoted inside IN (...). Null gives "".
        /// </summary>
        private static string SafeNumberList(string value)
        {
            return Regex.Replace(value ?? "", @"[^0-9,\-]", "");
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside one SQL string literal; "it's" becomes
        /// "it''s". Null gives "".
        /// </summary>
        private static string SafeLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        private static string FilterColumnName(string name)
        {
            // Wraps the name in brackets for a DataColumn expression and backslash-escapes
            // backslashes and ']', so "a]b" becomes "[a\]b]".
            return "[" + (name ?? "").Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        private static string FilterLikeValue(string value)
        {
            // Quotes are doubled first. Then '[', ']', '*' and '%' are each wrapped in brackets so
            // the LIKE matches them literally, so "50%" becomes "50[%]".
            return Regex.Replace((value ?? "").Replace("'", "''"), @"([\[\]\*%])", "[$1]");
        }

        /// <summary>
        /// 将datarow绑定到Mdoel
        /// </summary>
        /// <param name="drNOTICEINFO"></param>
        /// <param name="noticeinfoModel"></param>
        public static void BindDataRowToModel(DataRow drNOTICEINFO, Model.NOTICEINFOModel noticeinfoModel)
        {
            // Numeric columns are assigned only when their text is non-empty, so a DBNull column
            // leaves the model's value untouched. Plain string columns are copied as is, and
            // DBNull becomes "". Every column named here must exist in the row, or the DataRow
            // indexer throws.
            if (drNOTICEINFO["NOTICEINFO_ID"].ToString() != "")
            {
                noticeinfoModel.NOTICEINFO_ID = drNOTICEINFO["NOTICEINFO_ID"].TryParseToInt();
            }
            if (drNOTICEINFO["NOTICEINFO_TYPE"].ToString() != "")
            {
                noticeinfoModel.NOTICEINFO_TYPE = drNOTICEINFO["NOTICEINFO_TYPE"].TryParseToInt();
            }
            if (drNOTICEINFO["OWNERUNIT_ID"].ToString() != "")
            {
                noticeinfoModel.OWNERUNIT_ID = drNOTICEINFO["OWNERUNIT_ID"].TryParseToInt();
            }
            if (drNOTICEINFO["PROVINCE_CODE"].ToString() != "")
            {
                noticeinfoModel.PROVINCE_CODE = drNOTICEINFO["PROVINCE_CODE"].TryParseToInt();
            }
            if (drNOTICEINFO["SERVERPART_ID"].ToString() != "")
            {
                noticeinfoModel.SERVERPART_ID = drNOTICEINFO["SERVERPART_ID"].TryParseToInt();
            }
            noticeinfoModel.SERVERPART_CODE = drNOTICEINFO["SERVERPART_CODE"].ToString();
            noticeinfoModel.SERVERPART_NAME = drNOTICEINFO["SERVERPART_NAME"].ToString();
            if (drNOTICEINFO["SERVERPARTSHOP_ID"].ToString() != "")
            {
                noticeinfoModel.SERVERPARTSHOP_ID = drNOTICEINFO["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            noticeinfoModel.SHOPCODE = drNOTICEINFO["SHOPCODE"].ToString();
            noticeinfoModel.SHOPNAME = drNOTICEINFO["SHOPNAME"].ToString();
            noticeinfoModel.NOTICEINFO_TITLE = drNOTICEINFO["NOTICEINFO_TITLE"].ToString();
            noticeinfoModel.NOTICEINFO_CONTENT = drNOTICEINFO["NOTICEINFO_CONTENT"].ToString();
            // Date columns are kept as text in the form produced by ToString. Blank or
            // whitespace-only values are skipped.
            if (!string.IsNullOrWhiteSpace(drNOTICEINFO["START_DATE"].ToString()))
            {
                noticeinfoModel.START_DATE = drNOTICEINFO["START_DATE"].ToString();
            }
            if (!string.IsNullOrWhiteSpace(drNOTICEINFO["END_DATE"].ToString()))
            {
                noticeinfoModel.END_DATE = drNOTICEINFO["END_DATE"].ToString();
            }
            if (!string.IsNullOrWhiteSpace(drNOTICEINFO["ISSUED_DATE"].ToString()))
            {
                noticeinfoModel.ISSUED_DATE = drNOTICEINFO["ISSUED_DATE"].ToString();
            }
            noticeinfoModel.FEEDBACK_CONTENT = drNOTICEINFO["FEEDBACK_CONTENT"].ToString();
            if (drNOTICEINFO["NOTICEINFO_OPENEFFECT"].ToString() != "")
            {
                noticeinfoModel.NOTICEINFO_OPENEFFECT = drNOTICEINFO["NOTICEINFO_OPENEFFECT"].TryParseToShort();
            }
            if (drNOTICEINFO["NOTICEINFO_ISROLL"].ToString() != "")
            {
                noticeinfoModel.NOTICEINFO_ISROLL = drNOTICEINFO["NOTICEINFO_ISROLL"].TryParseToShort();
            }
            if (drNOTICEINFO["NOTICEINFO_STATE"].ToString() != "")
            {
                noticeinfoModel.NOTICEINFO_STATE = drNOTICEINFO["NOTICEINFO_STATE"].TryParseToShort();
            }
            if (drNOTICEINFO["STAFF_ID"].ToString() != "")
            {
                noticeinfoModel.STAFF_ID = drNOTICEINFO["STAFF_ID"].TryParseToInt();
            }
            noticeinfoModel.STAFF_NAME = drNOTICEINFO["STAFF_NAME"].ToString();
            if (drNOTICEINFO["OPERATE_DATE"].ToString() != "")
            {
                noticeinfoModel.OPERATE_DATE = drNOTICEINFO["OPERATE_DATE"].TryParseToDateTime();
            }
            noticeinfoModel.NOTICEINFO_DESC = drNOTICEINFO["NOTICEINFO_DESC"].ToString();

        }

        /// <summary>
        /// Returns a new, unfilled model rather than null when no row has the given ID.
        /// </summary>
        public static Model.NOTICEINFOModel GetNOTICEINFODetail(Transaction transaction, int NOTICEINFOId)
        {
            Model.NOTICEINFOModel noticeinfoModel = new Model.NOTICEINFOModel();
            string whereString = "WHERE NOTICEINFO_ID = " + NOTICEINFOId;
            DataTable dt = new APPMANAGE(transaction).ExecuteDataTable("SELECT * FROM MOBILESERVICE_PLATFORM.T_NOTICEINFO " + whereString);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], noticeinfoModel);
                // Related rows for this notice are loaded as one page of up to 9999 rows, sorted
                // by OPERATE_DATE.
                noticeinfoModel.RelateInfo = RTNOTICEINFOHelper.GetRTNOTICEINFOList(transaction, new Model.SearchModel<Model.RTNOTICEINFOModel>()
                {
                    SearchParameter = new Model.RTNOTICEINFOModel()
                    {
                        NOTICEINFO_IDS = NOTICEINFOId.ToString() ?? ""
                    },
                    PageIndex = 1,
                    PageSize = 9999,
                    SortStr = "OPERATE_DATE"
                });
                // userId, guId and accessToken are passed by ref, so TranslateStorageTable may
                // replace them before GetPictureList uses userId.
                string userId = "1401";
                string guId = "";
                string accessToken = "";
                PictureHelper.TranslateStorageTable(transaction, noticeinfoModel.NOTICEINFO_ID.Value, ref userId, ref guId, ref accessToken);
                noticeinfoModel.ImageList = PictureHelper.GetPictureList(transaction, userId, noticeinfoModel.NOTICEINFO_ID.Value, "T_NOTICEINFO");
            }
            return noticeinfoModel;
        }
        #region 修改保存

        /// <summary>
        /// 修改保存NOTICEINFO
        /// </summary>
        /// <returns></returns>
        public static bool SynchroNOTICEINFO(Transaction transaction, Model.NOTICEINFOModel noticeinfoModel)
        {
            // The method returns false only when an ID is given and no row has it. Otherwise it
            // returns true once the statements have been run.
            bool isSuccess = true;
            APPMANAGE AppManage = new APPMANAGE(transaction);
            List<string> filterColumns = new List<string>();
            Dictionary<string, string> saveColumns = new Dictionary<string, string>();
            string tableName = "MOBILESERVICE_PLATFORM.T_NOTICEINFO";
            string primarykey = "NOTICEINFO_ID";
            string sequenceName = "SEQ_NOTICEINFO";
            // RelateInfo and ImageList are collection properties. They are handed to
            // GetTableExcuteSQL as filter columns, while the relation rows are saved separately
            // below.
            filterColumns.Add("RelateInfo");
            filterColumns.Add("ImageList");
            // Each date column gets a ready SQL expression: TO_DATE over the DateTime.Parse
            // result, or the literal NULL when the field is blank. Text that is not a date throws
            // FormatException before any SQL runs.
            if (!string.IsNullOrWhiteSpace(noticeinfoModel.START_DATE))
            {
                saveColumns.Add("START_DATE", "TO_DATE('" + DateTime.Parse(noticeinfoModel.START_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                saveColumns.Add("START_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(noticeinfoModel.END_DATE))
            {
                saveColumns.Add("END_DATE", "TO_DATE('" + DateTime.Parse(noticeinfoModel.END_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                saveColumns.Add("END_DATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(noticeinfoModel.ISSUED_DATE))
            {
                saveColumns.Add("ISSUED_DATE", "TO_DATE('" + DateTime.Parse(noticeinfoModel.ISSUED_DATE).ToString() + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                saveColumns.Add("ISSUED_DATE", "NULL");
            }
            //如果无操作时间
            if (!noticeinfoModel.OPERATE_DATE.HasValue)
            {
                // A missing OPERATE_DATE is filled in on the model itself, so the caller's object
                // carries the timestamp that gets saved.
                noticeinfoModel.OPERATE_DATE = DateTime.Now;
            }
            string excuteString;
            if (noticeinfoModel.NOTICEINFO_ID.HasValue)
            {
                string whereString = " WHERE NOTICEINFO_ID = " + noticeinfoModel.NOTICEINFO_ID;
                // An explicit ID is written only as an update (mode 1) of an existing row. An ID
                // with no matching row returns false without writing anything.
                if (AppManage.ExecuteDataTable("SELECT * FROM " + tableName + whereString).Rows.Count > 0)
                {
                    excuteString = OperationDataHelper<Model.NOTICEINFOModel>.GetTableExcuteSQL(noticeinfoModel, 1, tableName, primarykey, sequenceName, saveColumns, filterColumns, whereString);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For a new record, the next sequence value is fetched first and stored on the
                // model. Both the insert (mode 0) and the relation rows below then use that key.
                DataTable maxKeyIdDt = AppManage.ExecuteDataTable("SELECT " + sequenceName + ".NEXTVAL FROM DUAL");
                noticeinfoModel.NOTICEINFO_ID = maxKeyIdDt.Rows[0][0].TryParseToInt();
                excuteString = OperationDataHelper<Model.NOTICEINFOModel>.GetTableExcuteSQL(noticeinfoModel, 0, tableName, primarykey, sequenceName, saveColumns, filterColumns, "");
            }
            AppManage.ExecuteNonQuery(excuteString);
            //关联数据
            if (noticeinfoModel.RelateInfo != null && noticeinfoModel.RelateInfo.Count > 0)
            {
                foreach (Model.RTNOTICEINFOModel r_Model in noticeinfoModel.RelateInfo)
                {
                    // Relation rows without a NOTICEINFO_ID are tied to this notice. Rows that
                    // already carry an ID keep it.
                    if (!r_Model.NOTICEINFO_ID.HasValue)
                    {
                        r_Model.NOTICEINFO_ID = noticeinfoModel.NOTICEINFO_ID;
                    }
                    RTNOTICEINFOHelper.SynchroRTNOTICEINFO(transaction, r_Model);
                }
            }
            return isSuccess;
        }
        #endregion
        #region 删除

        /// <summary>
        /// 删除对应Id的NOTICEINFO
        /// </summary>
        /// <param name="NOTICEINFOId"></param>
        /// <returns></returns>
        public static bool DeleteNOTICEINFO(Transaction transaction, int? NOTICEINFOId)
        {
            // Deletion is soft: NOTICEINFO_STATE is set to 0 and the row stays. A null ID returns
            // false without touching the database.
            bool isSuccess = false;
            if (NOTICEINFOId.HasValue)
            {
                string excuteString = "UPDATE MOBILESERVICE_PLATFORM.T_NOTICEINFO SET NOTICEINFO_STATE = 0 WHERE NOTICEINFO_ID = " + NOTICEINFOId;
                // The result is true only when the update reports at least one affected row, so an
                // unknown ID yields false.
                if (new APPMANAGE(transaction).ExecuteNonQuery(excuteString) > 0)
                {
                    isSuccess = true;
                }
            }
            return isSuccess;
        }
        #endregion


    }
}
