/*
 * Loads audit reconciliation records from the V_CHECKACCOUNTLIST view, filters them in two stages,
 * then sorts, pages and maps them into CHECKACCOUNTModel objects. It also reads one record by id,
 * inserts or updates a record from a model, and marks a record invalid. The first filter stage is
 * an SQL WHERE clause built from the search parameters. The rows are then marked with an image
 * flag from T_IMAGE, and the second stage is a DataView RowFilter for keywords, difference type,
 * error rate and the image flag. BindDataRowToModel derives ERROR_RATE for the list.
 * SynchroModelToObject is the single copy step behind both the insert and update paths of
 * SynchroCHECKACCOUNT.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.References;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helpers; every method works through the business object bound to the
    /// caller's transaction.
    /// </summary>
    public class CHECKACCOUNTHelper
    {
        /// <summary>
        ///  获取稽核对账表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static System.Collections.Generic.List<AlsaRen.Common.Model.CHECKACCOUNTModel> GetCHECKACCOUNTList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, AlsaRen.Common.Model.SearchModel<AlsaRen.Common.Model.CHECKACCOUNTModel> searchModel)
        {
            System.Collections.Generic.List<AlsaRen.Common.Model.CHECKACCOUNTModel> lstCHECKACCOUNT = new System.Collections.Generic.List<AlsaRen.Common.Model.CHECKACCOUNTModel>();
            // These two values are copied out of the search parameters because they are applied
            // only in the in-memory filter stage after the query. They stay null and empty when
            // SearchParameter is null.
            decimal? ERROR_RATE = null;
            string where = "", where2 = "", TREATMENT_MARKSTATE = "";
            // The names in the array are exactly the fields this method handles itself, either in
            // the SQL clauses below or in the later RowFilter.
            if (searchModel.SearchParameter != null)
            {
                where = OperationDataHelper<AlsaRen.Common.Model.CHECKACCOUNTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SPREGIONTYPE_IDS", "SERVERPART_IDS", "CHECK_STARTDATE", "CHECK_ENDDATE", "SERVERPARTCODE", "SERVERPARTSHOP_IDS", "ERROR_RATE", "TREATMENT_MARKSTATE", "HasImage" });
                // From here on, each clause checks whether where is still empty to choose between
                // "WHERE" and " AND ".
                if (where != "")
                {
                    where = "WHERE " + where;
                }

                // Split(' ')[0] keeps only the date part of a value shaped like "yyyy/MM/dd
                // hh:mm:ss", and single quotes are doubled. The start bound is tested against
                // CHECK_ENDDATE, not CHECK_STARTDATE.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.CHECK_STARTDATE))
                    where += (where == "" ? "WHERE " : " AND ") + "CHECK_ENDDATE >= TO_DATE('" + searchModel.SearchParameter.CHECK_STARTDATE.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                // Adding 1 to the end date and using "<" keeps records whose CHECK_ENDDATE falls
                // at any time during the last selected day.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.CHECK_ENDDATE))
                    where += (where == "" ? "WHERE " : " AND ") + "CHECK_ENDDATE < TO_DATE('" + searchModel.SearchParameter.CHECK_ENDDATE.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                // The EXISTS subquery refers to the outer view through alias A, which is set in
                // the SELECT further down. Renaming that alias breaks this clause.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SPREGIONTYPE_IDS))
                    where += (where == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.SPREGIONTYPE_ID IN (" + GetSafeIds(searchModel.SearchParameter.SPREGIONTYPE_IDS) + "))";
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_IDS))
                    where += (where == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIds(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                // Codes are strings, so every comma is turned into quote-comma-quote. For example,
                // "S01,S02" becomes IN ('S01','S02').
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTCODE))
                    where += (where == "" ? "WHERE " : " AND ") + "SERVERPARTCODE IN ('" + searchModel.SearchParameter.SERVERPARTCODE.Replace("'", "''").Replace(",", "','") + "')";
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTSHOP_IDS))
                    where += (where == "" ? "WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + GetSafeIds(searchModel.SearchParameter.SERVERPARTSHOP_IDS) + ")";
                ERROR_RATE = searchModel.SearchParameter.ERROR_RATE;
                TREATMENT_MARKSTATE = searchModel.SearchParameter.TREATMENT_MARKSTATE;
            }
            // The whole SQL-filtered set is loaded into memory. The remaining filtering, sorting
            // and paging all run on this DataTable.
            DataTable dtCHECKACCOUNT = new CHECKACCOUNT(transaction).ExecuteDataTable(@"SELECT * FROM V_CHECKACCOUNTLIST A " + where);
            // HasImage is not a view column. It is added here as a nullable bool so that it can be
            // filled per row and used by the RowFilter.
            dtCHECKACCOUNT.Columns.Add("HasImage", typeof(bool));
            dtCHECKACCOUNT.Columns["HasImage"].AllowDBNull = true;
            //获取图片数据
            string id = HZQR.Common.Common.Common.GetInString("TABLE_ID", dtCHECKACCOUNT.AsEnumerable().Select(s => s.Field<decimal>("CHECKACCOUNT_ID").ToString()).Distinct().ToList());
            IMAGE imgdal = new IMAGE(transaction);
            // A single query fetches the image owners for all loaded records, instead of one query
            // per record.
            DataTable dtImage = imgdal.ExecuteDataTable("SELECT TABLE_ID FROM HIGHWAY_STORAGE.T_IMAGE WHERE TABLE_NAME='HIGHWAY_SELLDATA.T_CHECKACCOUNT' AND " + id);
            foreach (DataRow drCHECKACCOUNT in dtCHECKACCOUNT.Rows)
            {
                // Each row scans the whole image table and compares ids as strings, so the cost
                // grows with rows times images.
                drCHECKACCOUNT["HasImage"] = dtImage.AsEnumerable().Any(s => s.Field<decimal>("TABLE_ID").ToString() == drCHECKACCOUNT["CHECKACCOUNT_ID"].ToString());
            }

            // The image filter is applied here rather than in SQL because the flag exists only in
            // memory. The nullable bool is formatted into the expression text by string.Format.
            if (searchModel.SearchParameter != null && searchModel.SearchParameter.HasImage != null)
            {
                where2 += (where2 == "" ? "" : " and ") + string.Format(" HasImage = {0} ", searchModel.SearchParameter.HasImage);
            }

            #region 关键字筛选

            where = "";
            // Key holds comma-separated column names, and each one gets a LIKE on the same Value,
            // joined by OR. For example, Key "SHOPNAME,SERVERPART_NAME" with Value "ab" gives
            // "SHOPNAME like '%ab%' or SERVERPART_NAME like '%ab%'". A null Value gives the
            // pattern '%%'.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    where += (where == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value == null ? null : searchModel.keyWord.Value.Replace("'", "''")) + "%'";
                }
            }
            #endregion

            #region 差异类型筛选

            //差异类型筛选
            if (!string.IsNullOrWhiteSpace(TREATMENT_MARKSTATE))
            {
                // Values other than "1" and "2" add nothing. If both are given, their conditions
                // are joined with "and", so a row must satisfy both.
                foreach (string value in TREATMENT_MARKSTATE.Split(','))
                {
                    switch (value)
                    {
                        // Type 1: a non-zero difference, no description entered and ERRORRATE
                        // above 0.2.
                        case "1":
                            where2 += (where2 == "" ? "" : " and ") + @"DIFFERENT_PRICE <> 0 and CHECKACCOUNT_DESC IS NULL and ERRORRATE > 0.2";
                            break;
                        // Type 2 appends a condition on a positive difference, ERRORRATE above
                        // 0.2, and the absence of a '稽核补录' record with the same service area,
                        // shop, machine and start date.
                        case "2":
                            where2 += (where2 == "" ? "" : " and ") + @"DIFFERENT_PRICE > 0 AND ERRORRATE > 0.2 AND 
                                NOT EXISTS (SELECT 1 FROM T_CHECKACCOUNT B WHERE B.CHECK_TYPE = '稽核补录' AND 
                                    A.SERVERPARTCODE = B.SERVERPARTCODE AND A.SHOPCODE = B.SHOPCODE AND 
                                    A.MACHINECODE = B.MACHINECODE AND A.CHECK_STARTDATE = B.CHECK_STARTDATE)";
                            break;
                    }
                }
            }

            // A rate of 0 keeps rows where CASH equals DIFFERENT_PRICE. Any other rate keeps rows
            // whose difference, as a percentage of cash, exceeds it in either direction, plus rows
            // with zero cash and a non-zero difference. Example: CASH 200, DIFFERENT_PRICE -10 and
            // rate 3 give -10/200*-100 = 5 > 3, so the row is kept.
            if (ERROR_RATE != null)
            {
                if (ERROR_RATE == 0m)
                {
                    where2 += (where2 == "" ? "" : " and ") + "CASH = DIFFERENT_PRICE";
                }
                else
                {
                    where2 += (where2 == "" ? "" : " and ") + @"((CASH <> 0 and (DIFFERENT_PRICE / CASH * 100 > " + ERROR_RATE + " or DIFFERENT_PRICE / CASH * -100 > " + ERROR_RATE + @")) or (CASH = 0 and DIFFERENT_PRICE <> 0))";
                }
            }
            #endregion

            // The ANDed conditions come first, and the keyword ORs are wrapped in parentheses so
            // they cannot bind to the ANDs. For example, "A and B" with "K1 or K2" becomes "A and
            // B and (K1 or K2)".
            if (where2 != "" || where != "")
            {
                dtCHECKACCOUNT.DefaultView.RowFilter = where2 + (where != "" ? (where2 == "" ? where : " and (" + where + ")") : "");
            }
            // SortStr is passed as the DataView sort expression as it is. When it is blank, the
            // newest CHECK_ENDDATE comes first.
            dtCHECKACCOUNT.DefaultView.Sort = (string.IsNullOrWhiteSpace(searchModel.SortStr) ? "CHECK_ENDDATE desc" : searchModel.SortStr);
            // ToTable materialises the filtered and sorted view, so the paging below sees rows in
            // display order.
            dtCHECKACCOUNT = dtCHECKACCOUNT.DefaultView.ToTable();

            // TotalCount must be read before paging so that it reports every matching row, not
            // just the current page.
            TotalCount = dtCHECKACCOUNT.Rows.Count;
            dtCHECKACCOUNT = CommonHelper.GetDataTableWithPageSize(dtCHECKACCOUNT, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drCHECKACCOUNT in dtCHECKACCOUNT.Rows)
            {
                AlsaRen.Common.Model.CHECKACCOUNTModel checkaccountModel = new AlsaRen.Common.Model.CHECKACCOUNTModel();
                // BindDataRowToModel never reads HasImage, so the flag is copied separately here.
                // Rows from tables without that column can still be bound.
                BindDataRowToModel(drCHECKACCOUNT, checkaccountModel);
                checkaccountModel.HasImage = drCHECKACCOUNT.Field<bool?>("HasImage");
                lstCHECKACCOUNT.Add(checkaccountModel);
            }
            return lstCHECKACCOUNT;
        }
        /// <summary>
        /// 过滤ID列表，只保留数字
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetSafeIds(string ids)
        {
            // Trims each comma-separated entry and keeps only those that parse as a long. For
            // example, " 12, x,34" becomes "12,34".
            string safeIds = string.Join(",", ids.Split(',').Select(s => s.Trim()).Where(s => { long value; return long.TryParse(s, out value); }));
            // When nothing survives, "NULL" keeps the IN list syntactically valid. In SQL, "IN
            // (NULL)" matches no rows.
            return safeIds == "" ? "NULL" : safeIds;
        }
        /// <summary>
        /// 数据行转换到对象中
        /// </summary>
        /// <param name="drCHECKACCOUNT"></param>
        /// <param name="checkaccountModel"></param>
        public static void BindDataRowToModel(System.Data.DataRow drCHECKACCOUNT, AlsaRen.Common.Model.CHECKACCOUNTModel checkaccountModel)
        {
            // This value is used as ERROR_RATE when cash is zero but a difference exists, in place
            // of a ratio that would divide by zero.
            int TO_ERROR_RATE = 100;//当现金为0，补录为正，TO_ERROR_RATE = 100以上和-100以下、TO_ERROR_RATE = 0在-100到100之间
            // A DBNull field converts to an empty string, so this test leaves the model property
            // unset for null columns. The same pattern is used for each numeric and date column
            // below.
            if (drCHECKACCOUNT["CHECKACCOUNT_ID"].ToString() != "")
            {
                checkaccountModel.CHECKACCOUNT_ID = (System.Int32?)HZQR.Common.TypeParseExtenions.TryParseToInt(drCHECKACCOUNT["CHECKACCOUNT_ID"]);
            }
            if (drCHECKACCOUNT["SERVERPART_ID"].ToString() != "")
            {
                checkaccountModel.SERVERPART_ID = (System.Int32?)HZQR.Common.TypeParseExtenions.TryParseToInt(drCHECKACCOUNT["SERVERPART_ID"]);
            }
            // String columns are copied directly, so a null column becomes "" rather than null.
            checkaccountModel.SERVERPARTCODE = drCHECKACCOUNT["SERVERPARTCODE"].ToString();
            if (drCHECKACCOUNT["CHECK_STATE"].ToString() != "")
            {
                checkaccountModel.CHECK_STATE = (System.Int16?)HZQR.Common.TypeParseExtenions.TryParseToShort(drCHECKACCOUNT["CHECK_STATE"]);
            }
            if (drCHECKACCOUNT["CALIBRATOR_ID"].ToString() != "")
            {
                checkaccountModel.CALIBRATOR_ID = (System.Int32?)HZQR.Common.TypeParseExtenions.TryParseToInt(drCHECKACCOUNT["CALIBRATOR_ID"]);
            }
            checkaccountModel.SERVERPART_NAME = drCHECKACCOUNT["SERVERPART_NAME"].ToString();
            if (drCHECKACCOUNT["PROVINCE_CODE"].ToString() != "")
            {
                checkaccountModel.PROVINCE_CODE = (System.Int32?)HZQR.Common.TypeParseExtenions.TryParseToInt(drCHECKACCOUNT["PROVINCE_CODE"]);
            }
            // Dates are kept as text in DataRow.ToString form, so their format follows the current
            // culture.
            checkaccountModel.CHECK_ENDDATE = drCHECKACCOUNT["CHECK_ENDDATE"].ToString();
            checkaccountModel.CHECK_STARTDATE = drCHECKACCOUNT["CHECK_STARTDATE"].ToString();
            checkaccountModel.CALIBRATOR_NAME = drCHECKACCOUNT["CALIBRATOR_NAME"].ToString();
            if (drCHECKACCOUNT["CALIBRATOR_DATE"].ToString() != "")
            {
                checkaccountModel.CALIBRATOR_DATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(drCHECKACCOUNT["CALIBRATOR_DATE"]);
            }
            if (drCHECKACCOUNT["REPLENISH_AMOUNT"].ToString() != "")
            {
                checkaccountModel.REPLENISH_AMOUNT = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["REPLENISH_AMOUNT"]);
            }
            if (drCHECKACCOUNT["SERVERPARTSHOP_ID"].ToString() != "")
            {
                checkaccountModel.SERVERPARTSHOP_ID = (System.Int32?)HZQR.Common.TypeParseExtenions.TryParseToInt(drCHECKACCOUNT["SERVERPARTSHOP_ID"]);
            }
            checkaccountModel.SHOPCODE = drCHECKACCOUNT["SHOPCODE"].ToString();
            checkaccountModel.SHOPNAME = drCHECKACCOUNT["SHOPNAME"].ToString();
            checkaccountModel.MACHINECODE = drCHECKACCOUNT["MACHINECODE"].ToString();
            checkaccountModel.CHECK_TYPE = drCHECKACCOUNT["CHECK_TYPE"].ToString();
            checkaccountModel.CHECKPERSON_CODE = drCHECKACCOUNT["CHECKPERSON_CODE"].ToString();
            checkaccountModel.WORKER_NAME = drCHECKACCOUNT["WORKER_NAME"].ToString();
            checkaccountModel.CASHIER_NAME = drCHECKACCOUNT["CASHIER_NAME"].ToString();
            if (drCHECKACCOUNT["TICKETCOUNT"].ToString() != "")
            {
                checkaccountModel.TICKETCOUNT = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["TICKETCOUNT"]);
            }
            if (drCHECKACCOUNT["TOTALCOUNT"].ToString() != "")
            {
                checkaccountModel.TOTALCOUNT = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["TOTALCOUNT"]);
            }
            if (drCHECKACCOUNT["TOTALSELLAMOUNT"].ToString() != "")
            {
                checkaccountModel.TOTALSELLAMOUNT = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["TOTALSELLAMOUNT"]);
            }
            if (drCHECKACCOUNT["TOTALOFFAMOUNT"].ToString() != "")
            {
                checkaccountModel.TOTALOFFAMOUNT = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["TOTALOFFAMOUNT"]);
            }
            if (drCHECKACCOUNT["CASH"].ToString() != "")
            {
                checkaccountModel.CASH = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["CASH"]);
            }
            if (drCHECKACCOUNT["CREDITCARD"].ToString() != "")
            {
                checkaccountModel.CREDITCARD = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["CREDITCARD"]);
            }
            if (drCHECKACCOUNT["TICKETBILL"].ToString() != "")
            {
                checkaccountModel.TICKETBILL = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["TICKETBILL"]);
            }
            if (drCHECKACCOUNT["VIPPERSON"].ToString() != "")
            {
                checkaccountModel.VIPPERSON = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["VIPPERSON"]);
            }
            if (drCHECKACCOUNT["COSTBILL"].ToString() != "")
            {
                checkaccountModel.COSTBILL = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["COSTBILL"]);
            }
            if (drCHECKACCOUNT["OTHERPAY"].ToString() != "")
            {
                checkaccountModel.OTHERPAY = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["OTHERPAY"]);
            }
            if (drCHECKACCOUNT["CASHPAY"].ToString() != "")
            {
                checkaccountModel.CASHPAY = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["CASHPAY"]);
            }
            if (drCHECKACCOUNT["DIFFERENT_PRICE"].ToString() != "")
            {
                checkaccountModel.DIFFERENT_PRICE = (System.Double?)HZQR.Common.TypeParseExtenions.TryParseToDouble(drCHECKACCOUNT["DIFFERENT_PRICE"]);
            }
            // Derives the absolute error percentage. Zero cash gives 0 when there is no difference
            // and TO_ERROR_RATE otherwise. Example: CASH 500, DIFFERENT_PRICE -12.345 gives
            // -2.469, then 2.469, then 2.47.
            if (checkaccountModel.CASH == (double)0.0
                )
            {
                if (checkaccountModel.DIFFERENT_PRICE == (double)0.0)
                {
                    checkaccountModel.ERROR_RATE = 0;
                }
                else
                {
                    checkaccountModel.ERROR_RATE = TO_ERROR_RATE;
                }
            }
            else
            {
                // decimal.Round without a MidpointRounding argument rounds halves to even, so
                // 2.465 becomes 2.46.
                checkaccountModel.ERROR_RATE = decimal.Round(Math.Abs(TypeParseExtenions.TryParseToDecimal(checkaccountModel.DIFFERENT_PRICE / checkaccountModel.CASH * 100)), 2);
            }
            if (drCHECKACCOUNT["DOWNLOAD_DATE"].ToString() != "")
            {
                checkaccountModel.DOWNLOAD_DATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(drCHECKACCOUNT["DOWNLOAD_DATE"]);
            }
            if (drCHECKACCOUNT["VALID"].ToString() != "")
            {
                checkaccountModel.VALID = (System.Int16?)HZQR.Common.TypeParseExtenions.TryParseToShort(drCHECKACCOUNT["VALID"]);
            }
            checkaccountModel.CHECKACCOUNT_DESC = drCHECKACCOUNT["CHECKACCOUNT_DESC"].ToString();
            checkaccountModel.CHECKACCOUNT_CODE = drCHECKACCOUNT["CHECKACCOUNT_CODE"].ToString();
        }
        /// <summary>
        /// 获取稽核表详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CHECKACCOUNTId"></param>
        /// <returns></returns>
        public static AlsaRen.Common.Model.CHECKACCOUNTModel GetCHECKACCOUNTDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int CHECKACCOUNTId)
        {
            // If no record matches, this empty model is returned with CHECKACCOUNT_ID left null.
            // Callers can test that to detect "not found".
            AlsaRen.Common.Model.CHECKACCOUNTModel checkaccountModel = new AlsaRen.Common.Model.CHECKACCOUNTModel();
            SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT _CHECKACCOUNT = new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(transaction);
            _CHECKACCOUNT.CHECKACCOUNT_ID = (System.Int32?)CHECKACCOUNTId;
            // Select loads the record whose key was set on the line above.
            if (_CHECKACCOUNT.Select())
            {
                checkaccountModel.CHECKACCOUNT_ID = _CHECKACCOUNT.CHECKACCOUNT_ID;
                checkaccountModel.SERVERPART_ID = _CHECKACCOUNT.SERVERPART_ID;
                checkaccountModel.SERVERPARTCODE = _CHECKACCOUNT.SERVERPARTCODE;
                checkaccountModel.CHECK_STATE = _CHECKACCOUNT.CHECK_STATE;
                checkaccountModel.CALIBRATOR_ID = _CHECKACCOUNT.CALIBRATOR_ID;
                checkaccountModel.SERVERPART_NAME = _CHECKACCOUNT.SERVERPART_NAME;
                checkaccountModel.PROVINCE_CODE = _CHECKACCOUNT.PROVINCE_CODE;
                // The entity holds these dates as date values, while the model holds them as
                // strings. SynchroModelToObject parses them back.
                checkaccountModel.CHECK_ENDDATE = HZQR.Common.TypeParseExtenions.TryParseToString(_CHECKACCOUNT.CHECK_ENDDATE);
                checkaccountModel.CHECK_STARTDATE = HZQR.Common.TypeParseExtenions.TryParseToString(_CHECKACCOUNT.CHECK_STARTDATE);
                checkaccountModel.CALIBRATOR_NAME = _CHECKACCOUNT.CALIBRATOR_NAME;
                checkaccountModel.CALIBRATOR_DATE = _CHECKACCOUNT.CALIBRATOR_DATE;
                checkaccountModel.REPLENISH_AMOUNT = _CHECKACCOUNT.REPLENISH_AMOUNT;
                checkaccountModel.SERVERPARTSHOP_ID = _CHECKACCOUNT.SERVERPARTSHOP_ID;
                checkaccountModel.SHOPCODE = _CHECKACCOUNT.SHOPCODE;
                checkaccountModel.SHOPNAME = _CHECKACCOUNT.SHOPNAME;
                checkaccountModel.MACHINECODE = _CHECKACCOUNT.MACHINECODE;
                checkaccountModel.CHECK_TYPE = _CHECKACCOUNT.CHECK_TYPE;
                checkaccountModel.CHECKPERSON_CODE = _CHECKACCOUNT.CHECKPERSON_CODE;
                checkaccountModel.WORKER_NAME = _CHECKACCOUNT.WORKER_NAME;
                checkaccountModel.CASHIER_NAME = _CHECKACCOUNT.CASHIER_NAME;
                checkaccountModel.TICKETCOUNT = _CHECKACCOUNT.TICKETCOUNT;
                checkaccountModel.TOTALCOUNT = _CHECKACCOUNT.TOTALCOUNT;
                checkaccountModel.TOTALSELLAMOUNT = _CHECKACCOUNT.TOTALSELLAMOUNT;
                checkaccountModel.TOTALOFFAMOUNT = _CHECKACCOUNT.TOTALOFFAMOUNT;
                checkaccountModel.CASH = _CHECKACCOUNT.CASH;
                checkaccountModel.CREDITCARD = _CHECKACCOUNT.CREDITCARD;
                checkaccountModel.TICKETBILL = _CHECKACCOUNT.TICKETBILL;
                checkaccountModel.VIPPERSON = _CHECKACCOUNT.VIPPERSON;
                checkaccountModel.COSTBILL = _CHECKACCOUNT.COSTBILL;
                checkaccountModel.OTHERPAY = _CHECKACCOUNT.OTHERPAY;
                checkaccountModel.CASHPAY = _CHECKACCOUNT.CASHPAY;
                checkaccountModel.DIFFERENT_PRICE = _CHECKACCOUNT.DIFFERENT_PRICE;
                checkaccountModel.DOWNLOAD_DATE = _CHECKACCOUNT.DOWNLOAD_DATE;
                checkaccountModel.VALID = _CHECKACCOUNT.VALID;
                checkaccountModel.CHECKACCOUNT_DESC = _CHECKACCOUNT.CHECKACCOUNT_DESC;
                checkaccountModel.CHECKACCOUNT_CODE = _CHECKACCOUNT.CHECKACCOUNT_CODE;
            }
            return checkaccountModel;
        }
        /// <summary>
        /// 同步更新CHECKACCOUNT
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="checkaccountModel"></param>
        public static bool SynchroCHECKACCOUNT(SuperMap.RealEstate.ServiceModel.Transaction transaction, AlsaRen.Common.Model.CHECKACCOUNTModel checkaccountModel
        )
        {
            // A model with an id updates the existing record, and a model without one inserts a
            // new record. The result is false only when an id was given but no record was
            // selected.
            bool bResult = true;
            SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT _CHECKACCOUNT = new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(transaction);
            if (checkaccountModel.CHECKACCOUNT_ID != null)
            {
                _CHECKACCOUNT.CHECKACCOUNT_ID = (System.Int32?)checkaccountModel.CHECKACCOUNT_ID;
                if (_CHECKACCOUNT.Select())
                {
                    // The stored record is loaded first so that the update goes to that id.
                    SynchroModelToObject(_CHECKACCOUNT, checkaccountModel);
                    _CHECKACCOUNT.Update();
                }
                else
                {
                    bResult = false;
                }

            }
            else
            {
                SynchroModelToObject(_CHECKACCOUNT, checkaccountModel);
                _CHECKACCOUNT.Insert();
                // The id of the new record is written back onto the caller's model, so the same
                // model can be sent again as an update.
                checkaccountModel.CHECKACCOUNT_ID = (System.Int32?)_CHECKACCOUNT.CHECKACCOUNT_ID;
            }
            return bResult;
        }
        /// <summary>
        /// 同步信息Model到业务对象
        /// </summary>
        /// <param name="_CHECKACCOUNT"></param>
        /// <param name="checkaccountModel"></param>
        public static void SynchroModelToObject(SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT _CHECKACCOUNT, AlsaRen.Common.Model.CHECKACCOUNTModel checkaccountModel)
        {
            // CHECKACCOUNT_ID, HasImage and ERROR_RATE are not copied. Every other field is copied
            // even when it is null, so on update a null model value replaces the stored value.
            _CHECKACCOUNT.SERVERPART_ID = checkaccountModel.SERVERPART_ID;
            _CHECKACCOUNT.SERVERPARTCODE = checkaccountModel.SERVERPARTCODE;
            _CHECKACCOUNT.CHECK_STATE = checkaccountModel.CHECK_STATE;
            _CHECKACCOUNT.CALIBRATOR_ID = checkaccountModel.CALIBRATOR_ID;
            _CHECKACCOUNT.SERVERPART_NAME = checkaccountModel.SERVERPART_NAME;
            _CHECKACCOUNT.PROVINCE_CODE = checkaccountModel.PROVINCE_CODE;
            // Converts the model's string dates back to date values, the reverse of the
            // TryParseToString step in GetCHECKACCOUNTDetail.
            _CHECKACCOUNT.CHECK_ENDDATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(checkaccountModel.CHECK_ENDDATE);
            _CHECKACCOUNT.CHECK_STARTDATE = HZQR.Common.TypeParseExtenions.TryParseToDateTime(checkaccountModel.CHECK_STARTDATE);
            _CHECKACCOUNT.CALIBRATOR_NAME = checkaccountModel.CALIBRATOR_NAME;
            _CHECKACCOUNT.CALIBRATOR_DATE = checkaccountModel.CALIBRATOR_DATE;
            _CHECKACCOUNT.REPLENISH_AMOUNT = checkaccountModel.REPLENISH_AMOUNT;
            _CHECKACCOUNT.SERVERPARTSHOP_ID = checkaccountModel.SERVERPARTSHOP_ID;
            _CHECKACCOUNT.SHOPCODE = checkaccountModel.SHOPCODE;
            _CHECKACCOUNT.SHOPNAME = checkaccountModel.SHOPNAME;
            _CHECKACCOUNT.MACHINECODE = checkaccountModel.MACHINECODE;
            _CHECKACCOUNT.CHECK_TYPE = checkaccountModel.CHECK_TYPE;
            _CHECKACCOUNT.CHECKPERSON_CODE = checkaccountModel.CHECKPERSON_CODE;
            _CHECKACCOUNT.WORKER_NAME = checkaccountModel.WORKER_NAME;
            _CHECKACCOUNT.CASHIER_NAME = checkaccountModel.CASHIER_NAME;
            _CHECKACCOUNT.TICKETCOUNT = checkaccountModel.TICKETCOUNT;
            _CHECKACCOUNT.TOTALCOUNT = checkaccountModel.TOTALCOUNT;
            _CHECKACCOUNT.TOTALSELLAMOUNT = checkaccountModel.TOTALSELLAMOUNT;
            _CHECKACCOUNT.TOTALOFFAMOUNT = checkaccountModel.TOTALOFFAMOUNT;
            _CHECKACCOUNT.CASH = checkaccountModel.CASH;
            _CHECKACCOUNT.CREDITCARD = checkaccountModel.CREDITCARD;
            _CHECKACCOUNT.TICKETBILL = checkaccountModel.TICKETBILL;
            _CHECKACCOUNT.VIPPERSON = checkaccountModel.VIPPERSON;
            _CHECKACCOUNT.COSTBILL = checkaccountModel.COSTBILL;
            _CHECKACCOUNT.OTHERPAY = checkaccountModel.OTHERPAY;
            _CHECKACCOUNT.CASHPAY = checkaccountModel.CASHPAY;
            _CHECKACCOUNT.DIFFERENT_PRICE = checkaccountModel.DIFFERENT_PRICE;
            _CHECKACCOUNT.DOWNLOAD_DATE = checkaccountModel.DOWNLOAD_DATE;
            _CHECKACCOUNT.VALID = checkaccountModel.VALID;
            _CHECKACCOUNT.CHECKACCOUNT_DESC = checkaccountModel.CHECKACCOUNT_DESC;
            _CHECKACCOUNT.CHECKACCOUNT_CODE = checkaccountModel.CHECKACCOUNT_CODE;
        }
        /// <summary>
        /// 删除CHECKACCOUNT
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CHECKACCOUNTId"></param>
        /// <returns></returns>
        public static bool DeleteCHECKACCOUNT(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? CHECKACCOUNTId)
        {
            // This is a soft delete: the record is kept with VALID set to 0. The result is false
            // for a null id or a missing record; otherwise it is the result of Update.
            bool bResult = false;
            if (CHECKACCOUNTId != null)
            {
                SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT _CHECKACCOUNT = new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(transaction);
                _CHECKACCOUNT.CHECKACCOUNT_ID = CHECKACCOUNTId;
                if (_CHECKACCOUNT.Select())
                {
                    _CHECKACCOUNT.VALID = (System.Int16?)0;
                    bResult = _CHECKACCOUNT.Update();
                }
            }
            return bResult;
        }
    }
}
