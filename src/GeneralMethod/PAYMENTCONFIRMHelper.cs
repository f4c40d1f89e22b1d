/*
 * Reads, totals, writes and soft-deletes merchant payment bills through PAYMENTCONFIRM storage
 * objects built on the caller's Transaction. The two list queries build WHERE text from their
 * inputs and fill a DataTable. They then filter, sort and page it, or enrich it, in memory, and
 * map each row with BindDataRowToModel. Single-bill writes go through SynchroPAYMENTCONFIRM, which
 * relies on SynchroModelToObject to copy fields and derive the balance and description.
 * SavePaymentRecord and SaveHisPaymentAccount apply payments to bills, log parent-to-child splits
 * in RTPAYMENTRECORD, and then recompute bill totals from those splits. Dates are kept as
 * integers: yyyyMMdd for account and payment dates, and yyyyMMddHHmmss for confirm dates.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.CoreFrameWork;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 商家回款类
    /// </summary>
    public class PAYMENTCONFIRMHelper
    {
        /// <summary>
        /// 根据参数获取电商商家回款数据（Esb用）
        /// </summary>
        public static List<PAYMENTCONFIRMModel> GetPAYMENTCONFIRMList(Transaction transaction, ref int TotalCount, SearchModel<PAYMENTCONFIRMModel> searchModel)
        {
            List<PAYMENTCONFIRMModel> ModelList = new List<PAYMENTCONFIRMModel>();

            //构造查询条件，用参数类构建sql语句。构建条件时要去掉相应属性：ACCOUNT_TYPE

            string strWhere = "";
            // Holds a DataView RowFilter expression that is applied to the filled table in memory.
            // It is never sent to the database.
            string strKeyWhere = "";
            if (searchModel.SearchParameter != null)
            {
                strWhere = OperationDataHelper<PAYMENTCONFIRMModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "ACCOUNT_TYPE");
                if (strWhere != "")
                {
                    // "WHERE " is added only when the builder returned text, so the type condition
                    // below can tell whether to open the clause or append with AND.
                    strWhere = "WHERE " + strWhere;
                }

                //加入类型条件
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.ACCOUNT_TYPE))
                {
                    // ACCOUNT_TYPE may be a comma list. ToNumberList keeps only the integer parts,
                    // so " 1000, x,9000" becomes "IN (1000,9000)". Input with no numbers at all
                    // gives "IN (NULL)", which matches no row.
                    strWhere += (strWhere == "" ? "WHERE " : " AND ") +  "ACCOUNT_TYPE IN (" + ToNumberList(searchModel.SearchParameter.ACCOUNT_TYPE) + ")";
                }
            }

            // Only the database-side conditions run here. The keyword filter, the sort and the
            // paging below all work on this in-memory table.
            DataTable dtPAYMENTCONFIRM = new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction).FillDataTable(strWhere);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // 构建关键字段
                string[] keyStr = searchModel.keyWord.Key.Split(',');

                for (int i = 0; i < keyStr.Length; i++)
                {
                    // Each comma-separated name in Key is used as a column name, and the clauses
                    // are joined with OR. Key "MERCHANTS_NAME,ACCOUNT_NAME" with Value "a" gives
                    // "MERCHANTS_NAME like '%a%' or ACCOUNT_NAME like '%a%'". A null Value becomes
                    // an empty pattern through + "", and single quotes in the value are doubled.
                    strKeyWhere += (strKeyWhere == "" ? "" : " or ") + keyStr[i] + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }

            if (strKeyWhere != "")
            {
                // RowFilter uses DataColumn expression syntax, and a name in Key that is not a
                // column of the filled table makes this assignment throw.
                dtPAYMENTCONFIRM.DefaultView.RowFilter = strKeyWhere;
            }

            // A caller's SortStr must use DataView sort syntax with columns that exist in the
            // table. The default orders rows by date, then by type, then by ID.
            dtPAYMENTCONFIRM.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "ACCOUNT_DATE,ACCOUNT_TYPE,PAYMENTCONFIRM_ID" : searchModel.SortStr;
            // ToTable materialises the filtered, sorted view, so the count and the paging below
            // see the same rows in the same order.
            DataTable dtPAYMENTCONFIRMView = dtPAYMENTCONFIRM.DefaultView.ToTable();

            // TotalCount is taken before paging, so it reports every match and not just the rows
            // in the requested page.
            TotalCount = dtPAYMENTCONFIRMView.Rows.Count;

            // Paging is left to the shared helper, which takes the page size and index straight
            // from the search model.
            dtPAYMENTCONFIRMView = CommonHelper.GetDataTableWithPageSize(dtPAYMENTCONFIRMView, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drPAYMENTCONFIRM in dtPAYMENTCONFIRMView.Rows)
            {
                PAYMENTCONFIRMModel paymentconfirmModel = new PAYMENTCONFIRMModel();
                BindDataRowToModel(drPAYMENTCONFIRM, paymentconfirmModel);
                ModelList.Add(paymentconfirmModel);
            }
            return ModelList;
        }

        /// <summary>
        /// 根据参数获取电商商家回款数据
        /// </summary>
        public static List<PAYMENTCONFIRMModel> GetPAYMENTCONFIRMList(Transaction transaction, string MerchantsId, string ServerpartShopIds, string BusinessProjectId, string AccountDate, int? ShowJustPayable, int? WholeAccountType, string AccountType, string StartDate, string EndDate, bool ShowRemarks, string SortStr, ref List<LabelValueModel> summaryList)
        {
            List<PAYMENTCONFIRMModel> ModelList = new List<PAYMENTCONFIRMModel>();

            //构造查询条件，用参数类构建sql语句
            string strWhere = "";
            if (!string.IsNullOrWhiteSpace(MerchantsId))
            {
                // MerchantsId arrives encrypted and is decrypted before being reduced to integers.
                // Text with no integer gives "MERCHANTS_ID = NULL", which matches nothing.
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "MERCHANTS_ID = " + ToNumberList(MerchantsId.ToDecrypt());

            }
            if (!string.IsNullOrWhiteSpace(BusinessProjectId))
            {
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "BUSINESSPROJECT_ID = " + ToNumberList(BusinessProjectId);

            }
            // When AccountDate is blank and no range is given, results are capped at today's
            // yyyyMMdd. When AccountDate is blank but StartDate or EndDate is set, only the range
            // conditions below apply.
            if (string.IsNullOrWhiteSpace(AccountDate))
            {
                if (string.IsNullOrWhiteSpace(StartDate) && string.IsNullOrWhiteSpace(EndDate))
                {
                    //查询当前时点之前的所有账期
                    strWhere += (strWhere == "" ? "WHERE " : " AND ") + "ACCOUNT_DATE <= " + DateTime.Now.ToString("yyyyMMdd");
                }
            }
            else
            {
                // AccountDate goes through ToNumberList, so it must already be a compact yyyyMMdd
                // number. Text with separators fails long.TryParse and becomes "<= NULL".
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "ACCOUNT_DATE <= " + ToNumberList(AccountDate);
            }
            
            //时间段条件
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                // DateTime.Parse throws FormatException on text that is not a date, so StartDate
                // and EndDate must be parseable whenever they are non-blank.
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "ACCOUNT_DATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd");

            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                // EndDate can stack with AccountDate, and both upper bounds then apply, so the
                // earlier of the two wins.
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "ACCOUNT_DATE <= " + DateTime.Parse(EndDate).ToString("yyyyMMdd");

            }
            //是否展示合计为0的项
            if (ShowJustPayable == 1)
            {
                // Only the value 1 adds this filter. A null or any other value leaves fully paid
                // and zero-balance bills in the result.
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "CURRENTBALANCE > 0";
            }
            //上次账单明细添加的宽泛账期条件，非逾期账期不展示年租
            if (WholeAccountType == 0)
            {
                // Only 0 excludes type 9000. A null WholeAccountType leaves those rows in.
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "ACCOUNT_TYPE <> 9000";
            }
            if (!string.IsNullOrWhiteSpace(AccountType))
            {
                // This is an exact type list that sits alongside the 9000 exclusion above. Passing
                // "9000" together with WholeAccountType 0 therefore returns nothing.
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "ACCOUNT_TYPE IN (" + ToNumberList(AccountType) + ")";
            }
            if (ShowRemarks)
            {
                // The correlated subquery keeps only bills that have at least one remark row for
                // table T_PAYMENTCONFIRM with non-null content.
                strWhere += (strWhere == "" ? "WHERE " : " AND ") + "EXISTS (SELECT 1 FROM T_REMARKS WHERE T_PAYMENTCONFIRM.PAYMENTCONFIRM_ID = T_REMARKS.TABLE_ID AND TABLE_NAME = 'T_PAYMENTCONFIRM' AND REMARKS_CONTENT IS NOT NULL)";
            }
            // The validity condition is always appended, so the WHERE text is never empty from
            // here on and soft-deleted bills are never listed.
            strWhere += (strWhere == "" ? "WHERE " : " AND ") + "PAYMENTCONFIRM_VALID = 1";

            DataTable dtPAYMENTCONFIRM = new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction).FillDataTable(strWhere);

            // The running balance over all types: the sum of bill amounts minus the sum of actual
            // payments.
            decimal decTotalBlance = 0;
            // ToTable(true, "ACCOUNT_TYPE") yields one row per distinct account type, so each type
            // is summed exactly once.
            foreach (DataRow drPAYMENTCONFIRM in dtPAYMENTCONFIRM.DefaultView.ToTable(true, "ACCOUNT_TYPE").Rows)
            {
                string lw = "ACCOUNT_TYPE = " + drPAYMENTCONFIRM[0];
                // Each type adds two entries: type 1 holds the sum of ACCOUNT_AMOUNT and type 2
                // holds the sum of ACTUAL_PAYMENT. For example, type 1000 with amounts 500 and 300
                // and one payment of 200 adds (1000, 800, 1) and (1000, 200, 2), and the running
                // balance rises by 600.
                LabelValueModel modelAccountAmount = new LabelValueModel { label = drPAYMENTCONFIRM[0].ToString(), value = dtPAYMENTCONFIRM.Compute("sum(ACCOUNT_AMOUNT)", lw).TryParseToDecimal(0), type = 1 };
                // summaryList is appended to and never cleared, so the caller must pass in a
                // created list and expects it to come back filled.
                summaryList.Add(modelAccountAmount);
                decTotalBlance += modelAccountAmount.value.Value;

                LabelValueModel modelActualPayment = new LabelValueModel { label = drPAYMENTCONFIRM[0].ToString(), value = dtPAYMENTCONFIRM.Compute("sum(ACTUAL_PAYMENT)", lw).TryParseToDecimal(0), type = 2 };
                summaryList.Add(modelActualPayment);
                decTotalBlance -= modelActualPayment.value.Value;
            }
            // The grand total uses label "0" and type 0. It covers every fetched row, including
            // rows that the project check below later skips.
            LabelValueModel modelTotal = new LabelValueModel { label = "0", value = decTotalBlance, type = 0 };
            summaryList.Add(modelTotal);
            if (string.IsNullOrWhiteSpace(SortStr))
            {
                SortStr = "ACCOUNT_DATE desc";
            }
            // Sorting happens after the totals because Compute does not depend on row order. The
            // default shows the latest account dates first.
            dtPAYMENTCONFIRM.DefaultView.Sort = SortStr;
            DataView dv = dtPAYMENTCONFIRM.DefaultView;
            dtPAYMENTCONFIRM = dv.ToTable();
            if (dtPAYMENTCONFIRM.Rows.Count > 0)
            {
                // Project names and remarks are loaded only when bills exist. Each is fetched once
                // here, and rows are matched in memory inside the loop.
                DataTable dtBUSINESSPROJECT = BUSINESSPROJECTHelper.GetProjectServerpart(transaction, BusinessProjectId, MerchantsId.ToDecrypt(), ServerpartShopIds);
                List<string> keyList = CommonHelper.JoinListFromDataTable(dtPAYMENTCONFIRM, "PAYMENTCONFIRM_ID");
                // All bill IDs go into one IN condition, so a single query brings back the remarks
                // for the whole result.
                DataTable dtREMARKS = new SuperMap.RealEstate.Contract.Storage.Business.REMARKS(transaction).FillDataTable("WHERE TABLE_NAME = 'T_PAYMENTCONFIRM' AND " + HZQR.Common.Common.Common.GetInString("TABLE_ID", keyList));
                foreach (DataRow drPAYMENTCONFIRM in dtPAYMENTCONFIRM.Rows)
                {
                    PAYMENTCONFIRMModel paymentconfirmModel = new PAYMENTCONFIRMModel();
                    BindDataRowToModel(drPAYMENTCONFIRM, paymentconfirmModel);
                    //补充商场项目信息
                    if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["BUSINESSPROJECT_ID"].ToString()))
                    {
                        // A bill whose project is found gets its service area and project names. A
                        // bill whose project is missing is dropped when its type parses below
                        // 9000; a non-numeric type parses as 0 and is dropped too. Type 9000 and
                        // above is kept without names. Bills with no project ID skip this check
                        // and are always kept.
                        if (dtBUSINESSPROJECT.Select("BUSINESSPROJECT_ID = " + paymentconfirmModel.BUSINESSPROJECT_ID).Length > 0)
                        {
                            DataRow[] drs = dtBUSINESSPROJECT.Select("BUSINESSPROJECT_ID = " + paymentconfirmModel.BUSINESSPROJECT_ID);
                            paymentconfirmModel.SERVERPART_NAME = drs[0]["SERVERPART_NAME"].ToString();
                            paymentconfirmModel.BUSINESSPROJECT_NAME = drs[0]["BUSINESSPROJECT_NAME"].ToString();
                        }
                        else if (TypeParseExtenions.TryParseToInt(paymentconfirmModel.ACCOUNT_TYPE, 0) < 9000)//如果项目不在项目表中，则不添加(9000之前为系统创建，9000后为导入)
                        {
                            continue;
                        }
                    }

                    //补充备注信息
                    if (dtREMARKS.Select("TABLE_ID = " + drPAYMENTCONFIRM["PAYMENTCONFIRM_ID"]).Length > 0)
                    {
                        // When a bill has several remarks, only the first matching row's content
                        // is used.
                        paymentconfirmModel.REMARKS_DESC = dtREMARKS.Select("TABLE_ID = " + drPAYMENTCONFIRM["PAYMENTCONFIRM_ID"])[0]["REMARKS_CONTENT"].ToString();
                    }

                    ModelList.Add(paymentconfirmModel);
                }
            }            

            return ModelList;
        }

        /// <summary>
        /// 将逗号分隔的数值串转换为可安全拼入查询语句的数值列表
        /// </summary>
        private static string ToNumberList(string values)
        {
            // Blank input returns the literal NULL, so the calling condition stays valid SQL and
            // matches no row.
            if (string.IsNullOrWhiteSpace(values))
            {
                return "NULL";
            }
            List<string> numbers = new List<string>();
            foreach (string value in values.Split(','))
            {
                long number;
                // Each part is trimmed and must parse as a long. Parts that don't are silently
                // dropped, so " 12, ab ,7" yields "12,7".
                if (long.TryParse(value.Trim(), out number))
                {
                    // The text is rebuilt from the parsed number, so only digits and an optional
                    // minus sign reach the query.
                    numbers.Add(number.ToString());
                }
            }
            // When no part parses, this also falls back to NULL, matching the blank-input case.
            return numbers.Count > 0 ? string.Join(",", numbers) : "NULL";
        }

        /// <summary>
        /// 将数据行数据绑定到商家回款Model实体类
        /// </summary>
        public static void BindDataRowToModel(DataRow drPAYMENTCONFIRM, PAYMENTCONFIRMModel paymentconfirmModel)
        {
            // The ID is always set, and it falls back to 0 when it can't be parsed. Other numeric
            // and date fields are assigned only when the column text is non-blank, since
            // DBNull.ToString() is empty, so missing values leave the model's own defaults. The
            // row must contain every column read here, or the indexer throws.
            paymentconfirmModel.PAYMENTCONFIRM_ID = TypeParseExtenions.TryParseToInt(drPAYMENTCONFIRM["PAYMENTCONFIRM_ID"], 0);

            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["REGISTERCOMPACT_ID"].ToString()))
            {
                paymentconfirmModel.REGISTERCOMPACT_ID = TypeParseExtenions.TryParseToInt(drPAYMENTCONFIRM["REGISTERCOMPACT_ID"], 0);
            }
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["BUSINESSPROJECT_ID"].ToString()))
            {
                paymentconfirmModel.BUSINESSPROJECT_ID = TypeParseExtenions.TryParseToInt(drPAYMENTCONFIRM["BUSINESSPROJECT_ID"], 0);
            }
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["MERCHANTS_ID"].ToString()))
            {
                paymentconfirmModel.MERCHANTS_ID = TypeParseExtenions.TryParseToInt(drPAYMENTCONFIRM["MERCHANTS_ID"], 0);
            }
            paymentconfirmModel.MERCHANTS_NAME = drPAYMENTCONFIRM["MERCHANTS_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["MANAGEMONTH"].ToString()))
            {
                paymentconfirmModel.MANAGEMONTH = TypeParseExtenions.TryParseToInt(drPAYMENTCONFIRM["MANAGEMONTH"], 0);
            }
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["BUSINESS_TYPE"].ToString()))
            {
                paymentconfirmModel.BUSINESS_TYPE = TypeParseExtenions.TryParseToInt(drPAYMENTCONFIRM["BUSINESS_TYPE"], 0);
            }
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["ACCOUNT_TYPE"].ToString()))
            {
                // ACCOUNT_TYPE stays a string in the model. Other code compares it against "1000"
                // and "9000" as text.
                paymentconfirmModel.ACCOUNT_TYPE = drPAYMENTCONFIRM["ACCOUNT_TYPE"].ToString();
            }
            paymentconfirmModel.ACCOUNT_NAME = drPAYMENTCONFIRM["ACCOUNT_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["ACCOUNT_AMOUNT"].ToString()))
            {
                paymentconfirmModel.ACCOUNT_AMOUNT = TypeParseExtenions.TryParseToDouble(drPAYMENTCONFIRM["ACCOUNT_AMOUNT"], 0);
            }
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["ACCOUNT_DATE"].ToString()))
            {
                // Dates are stored as numbers, and TranslateDateTime turns their digit text into
                // the model's string form.
                paymentconfirmModel.ACCOUNT_DATE = HZQR.Common.Common.Common.TranslateDateTime(drPAYMENTCONFIRM["ACCOUNT_DATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["ACTUAL_PAYMENT"].ToString()))
            {
                paymentconfirmModel.ACTUAL_PAYMENT = TypeParseExtenions.TryParseToDouble(drPAYMENTCONFIRM["ACTUAL_PAYMENT"], 0);
            }
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["PAYMENTDATE"].ToString()))
            {
                paymentconfirmModel.PAYMENTDATE = HZQR.Common.Common.Common.TranslateDateTime(drPAYMENTCONFIRM["PAYMENTDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["CURRENTBALANCE"].ToString()))
            {
                paymentconfirmModel.CURRENTBALANCE = TypeParseExtenions.TryParseToDouble(drPAYMENTCONFIRM["CURRENTBALANCE"], 0);
            }
            paymentconfirmModel.PAYMENT_ACCOUNTINFO = drPAYMENTCONFIRM["PAYMENT_ACCOUNTINFO"].ToString();
            paymentconfirmModel.ATTACHMENT_FILES = drPAYMENTCONFIRM["ATTACHMENT_FILES"].ToString();
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["STAFF_ID"].ToString()))
            {
                paymentconfirmModel.STAFF_ID = TypeParseExtenions.TryParseToInt(drPAYMENTCONFIRM["STAFF_ID"], 0);
            }
            paymentconfirmModel.STAFF_NAME = drPAYMENTCONFIRM["STAFF_NAME"].ToString();
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["CONFIRMDATE"].ToString()))
            {
                paymentconfirmModel.CONFIRMDATE = HZQR.Common.Common.Common.TranslateDateTime(drPAYMENTCONFIRM["CONFIRMDATE"].ToString());
            }
            if (!string.IsNullOrWhiteSpace(drPAYMENTCONFIRM["PAYMENTCONFIRM_VALID"].ToString()))
            {
                // The validity flag is parsed as a short to match the model's type.
                paymentconfirmModel.PAYMENTCONFIRM_VALID = TypeParseExtenions.TryParseToShort(drPAYMENTCONFIRM["PAYMENTCONFIRM_VALID"], 0);
            }

            paymentconfirmModel.PAYMENTCONFIRM_DESC = drPAYMENTCONFIRM["PAYMENTCONFIRM_DESC"].ToString();
        }

        /// <summary>
        /// 获取商家回款实体
        /// </summary>
        /// <param name="transaction">数据上下文</param>
        /// <param name="PAYMENTCONFIRMId">商家回款ID</param>
        /// <returns>商家回款实体</returns>
        public static PAYMENTCONFIRMModel GetPAYMENTCONFIRMDetail(Transaction transaction, int PAYMENTCONFIRMId)
        {            
            // When no row matches, an empty model is returned rather than null, so callers must
            // check its PAYMENTCONFIRM_ID.
            PAYMENTCONFIRMModel paymentconfirmModel = new PAYMENTCONFIRMModel();

            SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM _PAYMENTCONFIRM = new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction);
            _PAYMENTCONFIRM.PAYMENTCONFIRM_ID = PAYMENTCONFIRMId;

            // Select loads the bill by the ID set above and reports whether it was found.
            if (_PAYMENTCONFIRM.Select())
            {            
                paymentconfirmModel.PAYMENTCONFIRM_ID = _PAYMENTCONFIRM.PAYMENTCONFIRM_ID;
                paymentconfirmModel.REGISTERCOMPACT_ID = _PAYMENTCONFIRM.REGISTERCOMPACT_ID;
                paymentconfirmModel.BUSINESSPROJECT_ID = _PAYMENTCONFIRM.BUSINESSPROJECT_ID;
                paymentconfirmModel.MERCHANTS_ID = _PAYMENTCONFIRM.MERCHANTS_ID;
                paymentconfirmModel.MERCHANTS_NAME = _PAYMENTCONFIRM.MERCHANTS_NAME;
                paymentconfirmModel.MANAGEMONTH = _PAYMENTCONFIRM.MANAGEMONTH;
                paymentconfirmModel.BUSINESS_TYPE = _PAYMENTCONFIRM.BUSINESS_TYPE;
                // The stored integer type is turned into the string form the model uses.
                paymentconfirmModel.ACCOUNT_TYPE = _PAYMENTCONFIRM.ACCOUNT_TYPE.TryParseToString();
                paymentconfirmModel.ACCOUNT_NAME = _PAYMENTCONFIRM.ACCOUNT_NAME;
                paymentconfirmModel.ACCOUNT_AMOUNT = _PAYMENTCONFIRM.ACCOUNT_AMOUNT;
                if (_PAYMENTCONFIRM.ACCOUNT_DATE.HasValue)
                {
                    // The stored yyyyMMdd integer is rendered as digits and passed through
                    // TranslateDateTime, the same path the list mapping uses.
                    paymentconfirmModel.ACCOUNT_DATE = HZQR.Common.Common.Common.TranslateDateTime(_PAYMENTCONFIRM.ACCOUNT_DATE.ToString());
                }
                paymentconfirmModel.ACTUAL_PAYMENT = _PAYMENTCONFIRM.ACTUAL_PAYMENT;
                if (_PAYMENTCONFIRM.PAYMENTDATE.HasValue)
                {
                    paymentconfirmModel.PAYMENTDATE = HZQR.Common.Common.Common.TranslateDateTime(_PAYMENTCONFIRM.PAYMENTDATE.ToString());
                }
                paymentconfirmModel.CURRENTBALANCE = _PAYMENTCONFIRM.CURRENTBALANCE;
                paymentconfirmModel.PAYMENT_ACCOUNTINFO = _PAYMENTCONFIRM.PAYMENT_ACCOUNTINFO;
                paymentconfirmModel.ATTACHMENT_FILES = _PAYMENTCONFIRM.ATTACHMENT_FILES;
                paymentconfirmModel.STAFF_ID = _PAYMENTCONFIRM.STAFF_ID;
                paymentconfirmModel.STAFF_NAME = _PAYMENTCONFIRM.STAFF_NAME;
                if (_PAYMENTCONFIRM.CONFIRMDATE.HasValue)
                {
                    paymentconfirmModel.CONFIRMDATE = HZQR.Common.Common.Common.TranslateDateTime(_PAYMENTCONFIRM.CONFIRMDATE.ToString());
                }
                paymentconfirmModel.PAYMENTCONFIRM_VALID = _PAYMENTCONFIRM.PAYMENTCONFIRM_VALID;
                paymentconfirmModel.PAYMENTCONFIRM_DESC = _PAYMENTCONFIRM.PAYMENTCONFIRM_DESC;
            }
            return paymentconfirmModel;
        }

        /// <summary>
        /// 回款记录
        /// </summary>
        public static bool SavePaymentRecord(Transaction transaction, List<PAYMENTCONFIRMModel> PAYMENTCONFIRMList)
        {
            // Holds the outcome of the last Update that ran. It stays false when the list is empty
            // or no item's bill is found.
            bool result = false;
            // Collects distinct parent bill IDs whose totals are recomputed from their split
            // records once every item has been applied.
            List<string> lPid = new List<string>();
            foreach (PAYMENTCONFIRMModel item in PAYMENTCONFIRMList)
            {
                SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM _PAYMENTCONFIRM = new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction);

                // Items without an ID, or whose bill no longer exists, are skipped without any
                // error.
                if (item.PAYMENTCONFIRM_ID.HasValue)
                {
                    _PAYMENTCONFIRM.PAYMENTCONFIRM_ID = item.PAYMENTCONFIRM_ID;
                    if (_PAYMENTCONFIRM.Select())
                    {
                        //回款部分账单金额
                        int iPaymentDate;
                        // Overpayment is capped at the bill amount. For an amount of 1000, 800
                        // already paid and 300 now: 1100 exceeds 1000, so the item's payment is
                        // cut to 200, the bill is marked 1000 paid and its balance set to 0. For a
                        // payment of 100 instead, the else branch records 900 paid and a balance
                        // of 100.
                        if (_PAYMENTCONFIRM.ACTUAL_PAYMENT.TryParseToDecimal(0) + item.ACTUAL_PAYMENT.TryParseToDecimal(0) > _PAYMENTCONFIRM.ACCOUNT_AMOUNT.TryParseToDecimal(0))
                        {
                            //已经回款和此次回款大于账单，则此次回款给剩余金额
                            item.ACTUAL_PAYMENT = (_PAYMENTCONFIRM.ACCOUNT_AMOUNT - (_PAYMENTCONFIRM.ACTUAL_PAYMENT == null ? 0 : _PAYMENTCONFIRM.ACTUAL_PAYMENT)).Value.Round(2);
                            _PAYMENTCONFIRM.ACTUAL_PAYMENT = _PAYMENTCONFIRM.ACCOUNT_AMOUNT;
                            _PAYMENTCONFIRM.CURRENTBALANCE = 0;
                        }
                        else
                        {
                            //实际回款为此次回款+账单的实际回款
                            _PAYMENTCONFIRM.ACTUAL_PAYMENT = (_PAYMENTCONFIRM.ACTUAL_PAYMENT == null ? 0 : _PAYMENTCONFIRM.ACTUAL_PAYMENT) + item.ACTUAL_PAYMENT;
                            //更新账单本次账期余额
                            _PAYMENTCONFIRM.CURRENTBALANCE = (_PAYMENTCONFIRM.ACCOUNT_AMOUNT - _PAYMENTCONFIRM.ACTUAL_PAYMENT).Value.Round(2);
                        }

                        if (!string.IsNullOrWhiteSpace(item.PAYMENTDATE))
                        {
                            iPaymentDate = int.Parse(DateTime.Parse(item.PAYMENTDATE).ToString("yyyyMMdd"));
                        }
                        else
                        {
                            iPaymentDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                        }
                        // The payment date only moves forward. The integer yyyyMMdd values compare
                        // in calendar order.
                        if (_PAYMENTCONFIRM.PAYMENTDATE == null || _PAYMENTCONFIRM.PAYMENTDATE < iPaymentDate)//回款记录为最后回款日期
                        {
                            _PAYMENTCONFIRM.PAYMENTDATE = iPaymentDate;
                        }
                        _PAYMENTCONFIRM.STAFF_ID = item.STAFF_ID;
                        _PAYMENTCONFIRM.STAFF_NAME = item.STAFF_NAME;

                        if (!string.IsNullOrWhiteSpace(item.CONFIRMDATE))
                        {
                            // The confirm date is stamped with the given time, or with now when
                            // none is given, in 14-digit form.
                            _PAYMENTCONFIRM.CONFIRMDATE = long.Parse(DateTime.Parse(item.CONFIRMDATE).ToString("yyyyMMddHHmmss"));
                        }
                        else
                        {
                            _PAYMENTCONFIRM.CONFIRMDATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                        }

                        //回款记录表
                        result = _PAYMENTCONFIRM.Update();
                        // A split record is written only when the bill update succeeded and the
                        // item names a parent bill.
                        if (result && item.PAYMENTCONFIRM_PID != null)
                        {
                            // A parent is recorded once, no matter how many of its children appear
                            // in the list.
                            if (lPid.Count == 0 || !lPid.Contains(item.PAYMENTCONFIRM_PID.ToString()))
                            {
                                lPid.Add(item.PAYMENTCONFIRM_PID.ToString());
                            }
                            // The record links the parent bill (PAYMENTCONFIRM_ID) to this child
                            // bill (SEPARATE_ID), with the amount actually applied.
                            SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD _RTPAYMENTRECORD = new SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD(transaction);
                            //回退回款记录中父账单ID
                            _RTPAYMENTRECORD.PAYMENTCONFIRM_ID = item.PAYMENTCONFIRM_PID;
                            //回退回款记录中拆分账单ID
                            _RTPAYMENTRECORD.SEPARATE_ID = _PAYMENTCONFIRM.PAYMENTCONFIRM_ID;
                            //回退回款记录中还款总金额
                            _RTPAYMENTRECORD.SEPARATE_AMOUNT = item.ACTUAL_PAYMENT;
                            //回退回款记录中工作人员
                            _RTPAYMENTRECORD.STAFF_NAME = _PAYMENTCONFIRM.STAFF_NAME;
                            //回退回款记录中回退回款记录日期
                            if (!string.IsNullOrWhiteSpace(item.PAYMENTDATE))
                            {
                                _RTPAYMENTRECORD.OPERATE_DATE = int.Parse(DateTime.Parse(item.PAYMENTDATE).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                _RTPAYMENTRECORD.OPERATE_DATE = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
                            }

                            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT _BUSINESSPROJECT = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);
                            _BUSINESSPROJECT.BUSINESSPROJECT_ID = _PAYMENTCONFIRM.BUSINESSPROJECT_ID;
                            SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM _PArem = new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction);
                            _PArem.PAYMENTCONFIRM_ID = item.PAYMENTCONFIRM_PID;
                            // The description is filled only when both the project and the parent
                            // bill load; otherwise the record is inserted without one. Amounts are
                            // shown in units of 10,000 yuan, so 25000 appears as 2.5.
                            if (_BUSINESSPROJECT.Select() && _PArem.Select())
                            {
                                //回退回款记录中回退回款记录描述
                                _RTPAYMENTRECORD.RTPAYMENTRECORD_DESC = "商家缴款" + _PArem.ACCOUNT_AMOUNT / 10000 + "万元【" + _PAYMENTCONFIRM.MANAGEMONTH + "】拆分" + item.ACTUAL_PAYMENT / 10000 + "万元 至 " + _BUSINESSPROJECT.BUSINESSPROJECT_NAME + _PAYMENTCONFIRM.ACCOUNT_NAME + "【" + _PAYMENTCONFIRM.ACCOUNT_DATE + "】";
                            }
                            _RTPAYMENTRECORD.Insert();
                        }
                    }
                }
            }


            // Each parent's paid amount is reset to the sum of all its split records, and its
            // balance becomes the bill amount minus that sum. For example, splits of 200 and 300
            // give 500 paid.
            foreach (var item in lPid)
            {
                string sql = "SELECT SUM(SEPARATE_AMOUNT) FROM T_RTPAYMENTRECORD WHERE PAYMENTCONFIRM_ID = " + item;

                DataTable dtble = new SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD(transaction).ExecuteDataTable(sql);
                // SUM returns NULL when a parent has no splits, which reads as an empty string,
                // and the parent is then left untouched.
                if (dtble.Rows.Count > 0 && dtble.Rows[0][0].ToString() != "")
                {
                    sql = @"UPDATE CONTRACT_STORAGE.T_PAYMENTCONFIRM 
                        SET ACTUAL_PAYMENT = {0},CURRENTBALANCE = ACCOUNT_AMOUNT - {0} 
                        WHERE PAYMENTCONFIRM_ID = {1}";
                    // Placeholder {0} takes the split sum in both SET expressions, and {1} takes
                    // the parent ID.
                    new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction).ExecuteNonQuery(string.Format(sql, dtble.Rows[0][0], item));
                }
            }
            return result;
        }

        /// <summary>
        /// 同步商家回款实体
        /// </summary>
        /// <param name="transaction">数据上下文</param>
        /// <param name="paymentconfirmModel">商家回款实体</param>
        /// <returns>执行结果</returns>
        public static bool SynchroPAYMENTCONFIRM(Transaction transaction, PAYMENTCONFIRMModel paymentconfirmModel)
        {
            // Returns false only when an ID is given but no stored bill matches. The results of
            // Update and Insert are not checked.
            bool result = true;

            SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM _PAYMENTCONFIRM = new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction);

            if (paymentconfirmModel.PAYMENTCONFIRM_ID != null)
            {
                _PAYMENTCONFIRM.PAYMENTCONFIRM_ID = paymentconfirmModel.PAYMENTCONFIRM_ID;

                if (_PAYMENTCONFIRM.Select())
                {
                    // Every mapped field is overwritten from the model, including nulls, except
                    // the account and payment dates, which are kept when the model leaves them
                    // blank.
                    SynchroModelToObject(_PAYMENTCONFIRM, paymentconfirmModel);

                    _PAYMENTCONFIRM.Update();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                //账期PaymentConfirmType来自于接口请求ACCOUNT_TYPE
                if (string.IsNullOrWhiteSpace(paymentconfirmModel.ACCOUNT_NAME))
                {
                    // A missing display name is looked up in the dictionary from the type code.
                    paymentconfirmModel.ACCOUNT_NAME = DictionaryHelper.GetFieldEnumName("ACCOUNT_TYPE", paymentconfirmModel.ACCOUNT_TYPE.TryParseToString(), transaction);
                }
                //年租回款时，无回款记录选项
                if (paymentconfirmModel.ACCOUNT_TYPE == "9000")
                {
                    // Type 9000 bills default to a zero payment and take the payment date as the
                    // account date when none is given.
                    if (!paymentconfirmModel.ACTUAL_PAYMENT.HasValue)
                    {
                        paymentconfirmModel.ACTUAL_PAYMENT = 0;
                    }
                    if (string.IsNullOrWhiteSpace(paymentconfirmModel.ACCOUNT_DATE))
                    {
                        paymentconfirmModel.ACCOUNT_DATE = paymentconfirmModel.PAYMENTDATE;
                    }
                }

                //补充账期，由账期日期判断（免租和其他费用类型都分在一个账期为第一个缴纳的免租或其他费用的月份）
                if (!paymentconfirmModel.MANAGEMONTH.HasValue && !string.IsNullOrWhiteSpace(paymentconfirmModel.ACCOUNT_DATE))
                {
                    // The month is derived as a yyyyMM integer from the account date.
                    // DateTime.Parse throws if that text is not a date.
                    paymentconfirmModel.MANAGEMONTH = int.Parse(DateTime.Parse(paymentconfirmModel.ACCOUNT_DATE).ToString("yyyyMM"));
                }

                // The month and name defaults above must be set before this copy, because the
                // description built inside it uses them.
                SynchroModelToObject(_PAYMENTCONFIRM, paymentconfirmModel);

                _PAYMENTCONFIRM.Insert();
                // Insert fills in the new ID and balance, and both are copied back so callers such
                // as SaveHisPaymentAccount can link later records to this bill.
                paymentconfirmModel.PAYMENTCONFIRM_ID = _PAYMENTCONFIRM.PAYMENTCONFIRM_ID;
                paymentconfirmModel.CURRENTBALANCE = _PAYMENTCONFIRM.CURRENTBALANCE;
            }
            return result;
        }

        /// <summary>
        /// 将商家回款实体绑定到商家回款实体
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM _PAYMENTCONFIRM, PAYMENTCONFIRMModel paymentconfirmModel)
        {
            _PAYMENTCONFIRM.REGISTERCOMPACT_ID = paymentconfirmModel.REGISTERCOMPACT_ID;
            _PAYMENTCONFIRM.BUSINESSPROJECT_ID = paymentconfirmModel.BUSINESSPROJECT_ID;
            _PAYMENTCONFIRM.MERCHANTS_ID = paymentconfirmModel.MERCHANTS_ID;
            _PAYMENTCONFIRM.MERCHANTS_NAME = paymentconfirmModel.MERCHANTS_NAME;
            _PAYMENTCONFIRM.MANAGEMONTH = paymentconfirmModel.MANAGEMONTH;
            _PAYMENTCONFIRM.BUSINESS_TYPE = paymentconfirmModel.BUSINESS_TYPE;
            // A non-numeric type string is stored as 0.
            _PAYMENTCONFIRM.ACCOUNT_TYPE = paymentconfirmModel.ACCOUNT_TYPE.TryParseToInt(0);
            _PAYMENTCONFIRM.ACCOUNT_NAME = paymentconfirmModel.ACCOUNT_NAME;
            _PAYMENTCONFIRM.ACCOUNT_AMOUNT = paymentconfirmModel.ACCOUNT_AMOUNT;
            if (!string.IsNullOrWhiteSpace(paymentconfirmModel.ACCOUNT_DATE))
            {
                _PAYMENTCONFIRM.ACCOUNT_DATE = int.Parse(DateTime.Parse(paymentconfirmModel.ACCOUNT_DATE).ToString("yyyyMMdd"));
            }
            _PAYMENTCONFIRM.ACTUAL_PAYMENT = paymentconfirmModel.ACTUAL_PAYMENT;
            if (!string.IsNullOrWhiteSpace(paymentconfirmModel.PAYMENTDATE))
            {
                _PAYMENTCONFIRM.PAYMENTDATE = int.Parse(DateTime.Parse(paymentconfirmModel.PAYMENTDATE).ToString("yyyyMMdd"));
            }
            // The balance is derived only when the model carries none, treating a missing amount
            // or payment as 0 and rounding to two decimals. For example, 1000 - 333.333 gives
            // 666.67.
            if (paymentconfirmModel.CURRENTBALANCE == null)
            {
                _PAYMENTCONFIRM.CURRENTBALANCE = (paymentconfirmModel.ACCOUNT_AMOUNT.HasValue ? paymentconfirmModel.ACCOUNT_AMOUNT.Value : 0) - (paymentconfirmModel.ACTUAL_PAYMENT.HasValue ? paymentconfirmModel.ACTUAL_PAYMENT.Value : 0);
                _PAYMENTCONFIRM.CURRENTBALANCE = _PAYMENTCONFIRM.CURRENTBALANCE.Value.Round(2);
            }
            else
            {
                _PAYMENTCONFIRM.CURRENTBALANCE = paymentconfirmModel.CURRENTBALANCE;
            }
            _PAYMENTCONFIRM.PAYMENT_ACCOUNTINFO = paymentconfirmModel.PAYMENT_ACCOUNTINFO;
            _PAYMENTCONFIRM.ATTACHMENT_FILES = paymentconfirmModel.ATTACHMENT_FILES;
            _PAYMENTCONFIRM.STAFF_ID = paymentconfirmModel.STAFF_ID;
            _PAYMENTCONFIRM.STAFF_NAME = paymentconfirmModel.STAFF_NAME;
            // Without a confirm date, the current time is stamped, so every sync through here
            // refreshes CONFIRMDATE.
            if (!string.IsNullOrWhiteSpace(paymentconfirmModel.CONFIRMDATE))
            {
                _PAYMENTCONFIRM.CONFIRMDATE = long.Parse(DateTime.Parse(paymentconfirmModel.CONFIRMDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                _PAYMENTCONFIRM.CONFIRMDATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            }
            _PAYMENTCONFIRM.PAYMENTCONFIRM_VALID = paymentconfirmModel.PAYMENTCONFIRM_VALID;
            _PAYMENTCONFIRM.PAYMENTCONFIRM_DESC = paymentconfirmModel.PAYMENTCONFIRM_DESC;

            // When an amount is present, the description is rebuilt, except for a type 9000 bill
            // that already has one. Types 1000 and 9000 show the amount in units of 10,000 yuan,
            // so 15000 appears as "1.5万元"; other types show it in plain yuan.
            if (paymentconfirmModel.ACCOUNT_AMOUNT != null)
            {
                if (paymentconfirmModel.ACCOUNT_TYPE != "9000" || string.IsNullOrWhiteSpace(paymentconfirmModel.PAYMENTCONFIRM_DESC))
                {
                    string stype;
                    if (paymentconfirmModel.ACCOUNT_TYPE == "1000" || paymentconfirmModel.ACCOUNT_TYPE == "9000")
                    {
                        stype = paymentconfirmModel.ACCOUNT_AMOUNT / 10000 + "万元";
                    }
                    else
                    {
                        stype = paymentconfirmModel.ACCOUNT_AMOUNT + "元";
                    }
                    _PAYMENTCONFIRM.PAYMENTCONFIRM_DESC = "[" + paymentconfirmModel.MANAGEMONTH + "]账期:" + paymentconfirmModel.ACCOUNT_NAME + "," + stype;
                }
            }
        }

        /// <summary>
        /// 删除商家回款
        /// </summary>
        /// <param name="transaction">数据上下文</param>
        /// <param name="PAYMENTCONFIRMId">商家回款ID</param>
        /// <returns>执行结果</returns>
        public static bool DeletePAYMENTCONFIRM(Transaction transaction, int? PAYMENTCONFIRMId, ref string FailureString)
        {
            // Deleting is a soft delete that sets the validity flag to 0; the row itself stays.
            bool result = false;

            if (PAYMENTCONFIRMId != null)
            {
                SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM _PAYMENTCONFIRM = new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction);

                _PAYMENTCONFIRM.PAYMENTCONFIRM_ID = PAYMENTCONFIRMId;

                if (_PAYMENTCONFIRM.Select())
                {
                    SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD _RTPAYMENTRECORD = new SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD(transaction);
                    // A bill that appears as the child of any valid split record cannot be
                    // deleted.
                    if (_RTPAYMENTRECORD.GetCount("WHERE SEPARATE_ID = " + _PAYMENTCONFIRM.PAYMENTCONFIRM_ID + " AND RTPAYMENTRECORD_VALID = 1") > 0)
                    {
                        FailureString = "已存在还款信息，暂不能删除！";
                        return false;
                    }

                    _PAYMENTCONFIRM.PAYMENTCONFIRM_VALID = 0;
                    result = _PAYMENTCONFIRM.Update();
                    // Deleting a type 1000 bill also resets the royalty and revenue confirmation
                    // rows of the same project whose end date equals this bill's account date.
                    // These updates run whatever the flag update returned.
                    if (_PAYMENTCONFIRM.ACCOUNT_TYPE == 1000)
                    {
                        //如果删除免租账单将账期结转信息及账单审核全退销
                        string strSql = "UPDATE CONTRACT_STORAGE.T_SHOPROYALTY SET SHOPROYALTY_STATE = 0 WHERE SHOPROYALTY_STATE = 1 AND BUSINESSPROJECT_ID = " + _PAYMENTCONFIRM.BUSINESSPROJECT_ID + " AND ENDDATE = TO_DATE('" + _PAYMENTCONFIRM.ACCOUNT_DATE + "','YYYY/MM/DD')";
                        _PAYMENTCONFIRM.ExecuteNonQuery(strSql);

                        strSql = "UPDATE CONTRACT_STORAGE.T_REVENUECONFIRM SET REVENUE_VALID = 0 WHERE REVENUE_VALID = 1 AND BUSINESSPROJECT_ID = " + _PAYMENTCONFIRM.BUSINESSPROJECT_ID + " AND BUSINESS_ENDDATE = TO_DATE('" + _PAYMENTCONFIRM.ACCOUNT_DATE + "','YYYY/MM/DD')";
                        _PAYMENTCONFIRM.ExecuteNonQuery(strSql);
                    }
                }
                else
                {
                    FailureString = "删除失败，数据不存在！";
                }
            }
            else
            {
                FailureString = "删除失败，请传入商家应收回款表内码！";
            }

            return result;
        }

        /// <summary>
        /// 自定义保存历史账期款项
        /// </summary>
        public static bool SaveHisPaymentAccount(Transaction transaction, PAYMENTCONFIRMModel paymentconfirmModel)
        {
            bool result = true;

            //历史账期款项新增同步商家回款表
            PAYMENTCONFIRMModel paymentconfirmNewModel = new PAYMENTCONFIRMModel
            {
                REGISTERCOMPACT_ID = paymentconfirmModel.REGISTERCOMPACT_ID,
                BUSINESSPROJECT_ID = paymentconfirmModel.BUSINESSPROJECT_ID,
                MERCHANTS_ID = paymentconfirmModel.MERCHANTS_ID,
                MERCHANTS_NAME = paymentconfirmModel.MERCHANTS_NAME,
                BUSINESS_TYPE = paymentconfirmModel.BUSINESS_TYPE,
                MANAGEMONTH = Convert.ToDateTime(paymentconfirmModel.PAYMENTDATE).ToString("yyyyMM").TryParseToInt(0),
                ACCOUNT_TYPE = "9000",
                ACCOUNT_NAME = DictionaryHelper.GetFieldEnumName("ACCOUNT_TYPE", "9000", transaction),
                ACCOUNT_AMOUNT = paymentconfirmModel.ACTUAL_PAYMENT, //本次账期金额等于实收金额
                ACCOUNT_DATE = paymentconfirmModel.PAYMENTDATE,
                ACTUAL_PAYMENT = paymentconfirmModel.ACTUAL_PAYMENT,
                PAYMENTDATE = paymentconfirmModel.PAYMENTDATE,
                ATTACHMENT_FILES = paymentconfirmModel.ATTACHMENT_FILES,
                STAFF_ID = paymentconfirmModel.STAFF_ID,
                STAFF_NAME = paymentconfirmModel.STAFF_NAME,
                CONFIRMDATE = paymentconfirmModel.CONFIRMDATE,
                PAYMENTCONFIRM_VALID = 1
            };

            // A new type 9000 record is inserted first, with amount equal to the payment, so its
            // balance is 0. Its month comes from PAYMENTDATE, and a null PAYMENTDATE converts to
            // DateTime.MinValue, which gives month 101.
            result = SynchroPAYMENTCONFIRM(transaction, paymentconfirmNewModel);

            // The model above has no ID, so the sync takes the insert path and returns true, and
            // this block always runs.
            if (result)
            {
                //账单备注的新增元素，需同步到备注表
                if (!string.IsNullOrWhiteSpace(paymentconfirmModel.PAYMENTCONFIRM_DESC))
                {
                    // The remark is tied to the new type 9000 record through the ID that Insert
                    // filled in.
                    REMARKSModel remarksModel = new REMARKSModel
                    {
                        TABLE_ID = paymentconfirmNewModel.PAYMENTCONFIRM_ID,
                        TABLE_NAME = "T_PAYMENTCONFIRM",
                        REMARKS_CONTENT = paymentconfirmModel.PAYMENTCONFIRM_DESC,
                        STAFF_ID = paymentconfirmModel.STAFF_ID,
                        STAFF_NAME = paymentconfirmModel.STAFF_NAME,
                        OPERATE_DATE = paymentconfirmModel.CONFIRMDATE,
                        REMARKS_STATUS = 1
                    };

                    // Remark fields are passed as given, and the operate date reuses the input's
                    // confirm date.
                    REMARKSHelper.SynchroREMARKS(transaction, remarksModel);
                }

                //收款时，自动生成免租账期（如无）
                bool blnFlag = true;
                // The bill the payment is applied to: either an existing type 1000 bill, or a new
                // bill built from the input.
                PAYMENTCONFIRMModel paymentconfirmMModel = null;
                //如果是收免租账期款项，首先加载该项目最近一个免租账期账单，则回款为免租账期
                if (paymentconfirmModel.ACCOUNT_TYPE == "1000")
                {
                    // The project's valid type 1000 bills dated on or before the input's account
                    // date are fetched. ACCOUNT_DATE must be parseable here, or DateTime.Parse
                    // throws.
                    DataTable dtPaymentConfirm = new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction).FillDataTable("WHERE BUSINESSPROJECT_ID = " + paymentconfirmModel.BUSINESSPROJECT_ID + " AND ACCOUNT_DATE <= " + DateTime.Parse(paymentconfirmModel.ACCOUNT_DATE).ToString("yyyyMMdd") + " AND ACCOUNT_TYPE = 1000 AND PAYMENTCONFIRM_VALID = 1");
                    if (dtPaymentConfirm.Rows.Count > 0)
                    {
                        paymentconfirmMModel = new PAYMENTCONFIRMModel();
                        // Sorting by date descending and taking the first row picks the most
                        // recent such bill.
                        BindDataRowToModel(dtPaymentConfirm.Select("", "ACCOUNT_DATE desc")[0], paymentconfirmMModel);//用于商家回款表
                        blnFlag = false;
                    }
                }

                // A new bill is built when the type is not 1000 or no earlier type 1000 bill
                // exists. Its paid amount comes straight from the input, and it has no ID, so the
                // sync inserts it.
                if (blnFlag)
                {
                    paymentconfirmMModel = new PAYMENTCONFIRMModel
                    {
                        REGISTERCOMPACT_ID = paymentconfirmModel.REGISTERCOMPACT_ID,
                        BUSINESSPROJECT_ID = paymentconfirmModel.BUSINESSPROJECT_ID,
                        MERCHANTS_ID = paymentconfirmModel.MERCHANTS_ID,
                        MERCHANTS_NAME = paymentconfirmModel.MERCHANTS_NAME,
                        BUSINESS_TYPE = paymentconfirmModel.BUSINESS_TYPE,
                        MANAGEMONTH = Convert.ToDateTime(paymentconfirmModel.ACCOUNT_DATE).ToString("yyyyMM").TryParseToInt(0),
                        ACCOUNT_TYPE = paymentconfirmModel.ACCOUNT_TYPE,
                        ACCOUNT_NAME = DictionaryHelper.GetFieldEnumName("ACCOUNT_TYPE", paymentconfirmModel.ACCOUNT_TYPE, transaction),
                        ACCOUNT_AMOUNT = paymentconfirmModel.ACCOUNT_AMOUNT,
                        ACCOUNT_DATE = paymentconfirmModel.ACCOUNT_DATE,
                        ACTUAL_PAYMENT = paymentconfirmModel.ACTUAL_PAYMENT,
                        PAYMENTDATE = paymentconfirmModel.PAYMENTDATE,
                        STAFF_ID = paymentconfirmModel.STAFF_ID,
                        STAFF_NAME = paymentconfirmModel.STAFF_NAME,
                        CONFIRMDATE = paymentconfirmModel.CONFIRMDATE,
                        PAYMENTCONFIRM_VALID = 1
                    };
                }
                else
                {

                    // A reused bill's payment date only moves forward, and the staff and confirm
                    // date are replaced by this payment's.
                    if (string.IsNullOrWhiteSpace(paymentconfirmMModel.PAYMENTDATE) || DateTime.Parse(paymentconfirmMModel.PAYMENTDATE) < DateTime.Parse(paymentconfirmModel.PAYMENTDATE))
                    {
                        paymentconfirmMModel.PAYMENTDATE = paymentconfirmModel.PAYMENTDATE;
                    }
                    paymentconfirmMModel.STAFF_ID = paymentconfirmModel.STAFF_ID;
                    paymentconfirmMModel.STAFF_NAME = paymentconfirmModel.STAFF_NAME;
                    paymentconfirmMModel.CONFIRMDATE = paymentconfirmModel.CONFIRMDATE;
                }
                // A reused bill carries an ID, so this updates it and writes back all the values
                // read by BindDataRowToModel. Its stored balance is kept until the recalculation
                // below.
                result = SynchroPAYMENTCONFIRM(transaction, paymentconfirmMModel);

                if (result)
                {
                    string strBusinessProject = "";//商场项目名称
                    // The project name is used only to build the split description and stays empty
                    // when the project is not found.
                    if (paymentconfirmModel.BUSINESSPROJECT_ID != null)
                    {
                        SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT _BUSINESSPROJECT = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);
                        _BUSINESSPROJECT.BUSINESSPROJECT_ID = paymentconfirmModel.BUSINESSPROJECT_ID;
                        if (_BUSINESSPROJECT.Select())
                        {
                            strBusinessProject = _BUSINESSPROJECT.BUSINESSPROJECT_NAME;
                        }
                    }

                    //新增同步回款拆分表
                    RTPAYMENTRECORDModel rTPAYMENTRECORDModel = new RTPAYMENTRECORDModel
                    {
                        PAYMENTCONFIRM_ID = paymentconfirmNewModel.PAYMENTCONFIRM_ID,
                        SEPARATE_ID = paymentconfirmMModel.PAYMENTCONFIRM_ID,
                        SEPARATE_AMOUNT = paymentconfirmNewModel.ACTUAL_PAYMENT,
                        STAFF_NAME = paymentconfirmModel.STAFF_NAME,
                        OPERATE_DATE = paymentconfirmModel.PAYMENTDATE,
                        RTPAYMENTRECORD_VALID = 1,
                        RTPAYMENTRECORD_DESC = "商家缴款" + paymentconfirmNewModel.ACCOUNT_AMOUNT / 10000 + "万元【" + paymentconfirmMModel.MANAGEMONTH + "】拆分" + paymentconfirmNewModel.ACTUAL_PAYMENT / 10000 + "万元 至 " + strBusinessProject + paymentconfirmMModel.ACCOUNT_NAME + "【" + paymentconfirmMModel.ACCOUNT_DATE + "】"
                    };

                    // The split links the new type 9000 record (parent) to the target bill (child)
                    // with the full payment. The method's result now comes from this sync.
                    result = RTPAYMENTRECORDHelper.SynchroRTPAYMENTRECORD(transaction, rTPAYMENTRECORDModel);

                    // For a reused bill, paid and balance are recomputed from all its valid split
                    // records, with NVL giving 0 when none exist. For an amount of 3000 with
                    // splits of 1000 and 500, paid becomes 1500 and the balance 1500.
                    if (!blnFlag)//除第一次免租账期生成，其余需要回填数据
                    {
                        string strSql = @"UPDATE CONTRACT_STORAGE.T_PAYMENTCONFIRM A 
                            SET (ACTUAL_PAYMENT,CURRENTBALANCE) = (SELECT 
                                    NVL(SUM(B.SEPARATE_AMOUNT),0),
                                    A.ACCOUNT_AMOUNT - NVL(SUM(B.SEPARATE_AMOUNT),0) 
                                FROM CONTRACT_STORAGE.T_RTPAYMENTRECORD B 
                                WHERE A.PAYMENTCONFIRM_ID = B.SEPARATE_ID AND 
                                    B.RTPAYMENTRECORD_VALID = 1) 
                            WHERE A.PAYMENTCONFIRM_ID = " + paymentconfirmMModel.PAYMENTCONFIRM_ID;
                        new SuperMap.RealEstate.Contract.Storage.Business.PAYMENTCONFIRM(transaction).ExecuteNonQuery(strSql);
                    }
                }
            }

            // The result reflects the last step that ran: the split sync when the bill sync
            // succeeded, and otherwise the failed sync.
            return result;
        }
    }
}
