/*
 * Reads, pages, saves, enriches and soft-deletes ABNORMALAUDIT records, converting between the
 * ABNORMALAUDIT business object or query rows and ABNORMALAUDITModel. The search overload builds a
 * SQL WHERE clause from the model's fields and ID lists and runs it against T_ABNORMALAUDIT. It
 * then filters by keyword, sorts and pages the result in memory, mapping each row through
 * BindDataRowToModel. Saving goes through SynchroABNORMALAUDIT, which copies fields with
 * SynchroModelToObject and either updates an existing record or inserts a new one. After an
 * insert, TranslateCheckaccountData runs on a background task to fill server part, shop and
 * end-account links looked up by code. Database work uses the caller's Transaction, except that
 * background task, which opens and commits its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using SuperMap.RealEstate;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using SuperMap.RealEstate.ServiceModel;
using GARNETO.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 对象操作类(ABNORMALAUDIT)
    /// </summary>
    public class ABNORMALAUDITHelper
    {
        /// <summary>
        /// 获取ABNORMALAUDIT列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="SortStr"></param>
        /// <returns></returns>
        public static List<ABNORMALAUDITModel> GetABNORMALAUDITList(Transaction transaction, ref int TotalCount, int PageIndex = 1, int PageSize = 10, string SortStr = "")
        {
            List<ABNORMALAUDITModel> ABNORMALAUDITList = new List<ABNORMALAUDITModel>();
            string strWhereSQL = "";
            string keyWordSQL = "";

            // No condition is built in this overload, so FillDataTable receives an empty string
            // and sorting and paging happen afterwards on the returned table.
            DataTable dt = new ABNORMALAUDIT(transaction).FillDataTable(strWhereSQL);
            if (keyWordSQL != "")
            {
                dt.DefaultView.RowFilter = keyWordSQL;
            }
            // An empty SortStr leaves the view unsorted. ToTable copies the rows in view order, so
            // the paging below works on the sorted order.
            dt.DefaultView.Sort = SortStr;
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken before paging, so it is the number of all rows rather than the
            // size of the returned page.
            TotalCount = dt.Rows.Count;
            // The sorted table is handed to GetDataTableWithPageSize together with PageSize and
            // PageIndex to cut out the requested page.
            dt = CommonHelper.GetDataTableWithPageSize(dt, PageSize, PageIndex);
            //从返回来的DataRow里面得到对象集           
            foreach (DataRow drABNORMALAUDIT in dt.Rows)
            {
                // Each row of the page becomes a fresh model filled by BindDataRowToModel.
                ABNORMALAUDITModel ABNORMALAUDITModel = new ABNORMALAUDITModel();
                BindDataRowToModel(drABNORMALAUDIT, ABNORMALAUDITModel);
                ABNORMALAUDITList.Add(ABNORMALAUDITModel);
            }
            return ABNORMALAUDITList;
        }

        /// <summary>
        /// 获取异常稽核列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<ABNORMALAUDITModel> GetABNORMALAUDITList(Transaction transaction, ref int TotalCount, SearchModel<ABNORMALAUDITModel> searchModel)
        {
            List<ABNORMALAUDITModel> ABNORMALAUDITList = new List<ABNORMALAUDITModel>();
            string strWhereSQL = "";
            string keyWordSQL = "";

            // When SearchParameter is null no WHERE clause is built and all rows of
            // T_ABNORMALAUDIT are read, but keyword filtering, sorting and paging still apply.
            ABNORMALAUDITModel ABNORMALAUDITModel = searchModel.SearchParameter;
            if (ABNORMALAUDITModel!=null)
            {
                //严格查询
                strWhereSQL = OperationDataHelper<ABNORMALAUDITModel>.GetWhereSQL(ABNORMALAUDITModel, searchModel.QueryType, "", "SPREGIONTYPE_IDS", "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "CHECK_STARTDATE_SEARCH", "CHECK_ENDDATE_SEARCH","SERVERPARTCODE");
                if (strWhereSQL != "")
                    strWhereSQL = " WHERE " + strWhereSQL;

                // Region IDs are matched through T_SERVERPART with EXISTS, which refers to the
                // outer table by the alias A given in the SELECT below. The IDs pass through
                // SafeIdList first.
                if (!string.IsNullOrWhiteSpace(ABNORMALAUDITModel.SPREGIONTYPE_IDS))
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.SPREGIONTYPE_ID IN (" + SafeIdList(ABNORMALAUDITModel.SPREGIONTYPE_IDS) + "))";

                // Comma-separated IDs become an IN list after SafeIdList, so "3,5" gives
                // SERVERPART_ID IN (3,5). The shop IDs below are handled the same way.
                if (!string.IsNullOrWhiteSpace(ABNORMALAUDITModel.SERVERPART_IDS))
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + SafeIdList(ABNORMALAUDITModel.SERVERPART_IDS) + ")";

                if (!string.IsNullOrWhiteSpace(ABNORMALAUDITModel.SERVERPARTSHOP_IDS))
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + SafeIdList(ABNORMALAUDITModel.SERVERPARTSHOP_IDS) + ")";

                // Both date bounds apply to CHECK_ENDDATE, which is compared as a number in
                // yyyyMMddHHmmss form. The start day becomes that day followed by 000000, an
                // inclusive lower bound. DateTime.Parse throws if the text is not a date.
                if (!string.IsNullOrWhiteSpace(ABNORMALAUDITModel.CHECK_STARTDATE_SEARCH))
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "CHECK_ENDDATE >= " + DateTime.Parse(ABNORMALAUDITModel.CHECK_STARTDATE_SEARCH).ToString("yyyyMMdd000000");

                // One day is added and the bound is exclusive, so every time on the end day itself
                // still matches.
                if (!string.IsNullOrWhiteSpace(ABNORMALAUDITModel.CHECK_ENDDATE_SEARCH))
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "CHECK_ENDDATE < " + (DateTime.Parse(ABNORMALAUDITModel.CHECK_ENDDATE_SEARCH).AddDays(1).ToString("yyyyMMdd000000"));

                // Codes are quoted one by one: single quotes are doubled, then each comma closes
                // and reopens a quote, so A,B becomes SERVERPARTCODE IN ('A','B').
                if (!string.IsNullOrWhiteSpace(ABNORMALAUDITModel.SERVERPARTCODE))
                    strWhereSQL += (strWhereSQL == "" ? " WHERE " : " AND ") + "SERVERPARTCODE IN ('" + ABNORMALAUDITModel.SERVERPARTCODE.Replace("'", "''").Replace(",", "','")+"')";
            }
            // The alias A is required by the region EXISTS subquery. Everything after this query
            // works on the fetched DataTable in memory.
            DataTable dt = new ABNORMALAUDIT(transaction).ExecuteDataTable("SELECT * FROM T_ABNORMALAUDIT A " + strWhereSQL);

            //关键字查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated column name in Key gets a LIKE test against Value, and the
                // tests are joined with or. For example, Key SHOPNAME,MACHINECODE and Value x give
                // SHOPNAME like '%x%' or MACHINECODE like '%x%'. A null Value is treated as empty
                // text.
                foreach (var key in searchModel.keyWord.Key.Split(','))
                {
                    keyWordSQL += (keyWordSQL == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (keyWordSQL != "")
            {
                // The keyword filter is a DataView RowFilter, so each column name in Key must
                // exist in the fetched table or the assignment throws.
                dt.DefaultView.RowFilter = keyWordSQL;
            }
            // Without a SortStr the newest CHECK_ENDDATE comes first.
            dt.DefaultView.Sort = string.IsNullOrWhiteSpace(searchModel.SortStr) ? "CHECK_ENDDATE desc" : searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // Counted after the keyword filter but before paging, so it is the total of all
            // matches.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            //从返回来的DataRow里面得到对象集           
            foreach (DataRow drABNORMALAUDIT in dt.Rows)
            {
                // A new instance is assigned on each pass, so the search parameter object held by
                // searchModel is not overwritten.
                ABNORMALAUDITModel = new ABNORMALAUDITModel();
                BindDataRowToModel(drABNORMALAUDIT, ABNORMALAUDITModel);
                ABNORMALAUDITList.Add(ABNORMALAUDITModel);
            }
            return ABNORMALAUDITList;
        }

        /// <summary>
        /// 过滤ID列表，仅保留数字和逗号
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string SafeIdList(string ids)
        {
            // Order is preserved and other characters are dropped rather than rejected, so "1,
            // 2;x3" yields "1,23".
            return new string(ids.Where(c => (c >= '0' && c <= '9') || c == ',').ToArray());
        }

        /// <summary>
        /// 将dataRow里面的数据绑定到Model里面
        /// </summary>
        /// <param name="drABNORMALAUDIT"></param>
        /// <param name="abnormalauditModel"></param>
        public static void BindDataRowToModel(DataRow drABNORMALAUDIT, ABNORMALAUDITModel abnormalauditModel)
        {
            // Every column named here must exist in the row, because the DataRow indexer throws
            // for an unknown name. Numeric and date columns are parsed only when their text is
            // non-empty, so a database NULL (whose ToString is empty) leaves the model's existing
            // value. Text columns are copied directly, with NULL becoming an empty string.
            if (drABNORMALAUDIT["ABNORMALAUDIT_ID"].ToString() != "")
                abnormalauditModel.ABNORMALAUDIT_ID = drABNORMALAUDIT["ABNORMALAUDIT_ID"].ToString().TryParseToInt();
            if (drABNORMALAUDIT["ENDACCOUNT_ID"].ToString() != "")
                abnormalauditModel.ENDACCOUNT_ID = drABNORMALAUDIT["ENDACCOUNT_ID"].ToString().TryParseToInt();
            if (drABNORMALAUDIT["PROVINCE_CODE"].ToString() != "")
                abnormalauditModel.PROVINCE_CODE = drABNORMALAUDIT["PROVINCE_CODE"].ToString().TryParseToInt();
            if (drABNORMALAUDIT["SERVERPART_ID"].ToString() != "")
                abnormalauditModel.SERVERPART_ID = drABNORMALAUDIT["SERVERPART_ID"].ToString().TryParseToInt();
            abnormalauditModel.SERVERPARTCODE = drABNORMALAUDIT["SERVERPARTCODE"].ToString();
            abnormalauditModel.SERVERPART_NAME = drABNORMALAUDIT["SERVERPART_NAME"].ToString();
            if (drABNORMALAUDIT["SERVERPARTSHOP_ID"].ToString() != "")
                abnormalauditModel.SERVERPARTSHOP_ID = drABNORMALAUDIT["SERVERPARTSHOP_ID"].ToString().TryParseToInt();
            abnormalauditModel.SHOPCODE = drABNORMALAUDIT["SHOPCODE"].ToString();
            abnormalauditModel.SHOPNAME = drABNORMALAUDIT["SHOPNAME"].ToString();
            abnormalauditModel.MACHINECODE = drABNORMALAUDIT["MACHINECODE"].ToString();
            if (drABNORMALAUDIT["ENDACCOUNT_DATE"].ToString() != "")
                abnormalauditModel.ENDACCOUNT_DATE = drABNORMALAUDIT["ENDACCOUNT_DATE"].ToString().TryParseToLong();
            if (drABNORMALAUDIT["CHECK_ENDDATE"].ToString() != "")
            {
                abnormalauditModel.CHECK_ENDDATE = drABNORMALAUDIT["CHECK_ENDDATE"].ToString().TryParseToLong();
                // The raw CHECK_ENDDATE number is kept, and its text is also passed through
                // TranslateDateTime into the search field, so the model carries both forms.
                abnormalauditModel.CHECK_ENDDATE_SEARCH = GARNETO.Common.Common.Common.TranslateDateTime(drABNORMALAUDIT["CHECK_ENDDATE"].ToString());
            }
            if (drABNORMALAUDIT["CHECK_STARTDATE"].ToString() != "")
            {
                abnormalauditModel.CHECK_STARTDATE = drABNORMALAUDIT["CHECK_STARTDATE"].ToString().TryParseToLong();
                abnormalauditModel.CHECK_STARTDATE_SEARCH = GARNETO.Common.Common.Common.TranslateDateTime(drABNORMALAUDIT["CHECK_STARTDATE"].ToString());
            }
            if (drABNORMALAUDIT["TIME_INTERVAL"].ToString() != "")
                abnormalauditModel.TIME_INTERVAL = drABNORMALAUDIT["TIME_INTERVAL"].ToString().TryParseToDouble();
            if (drABNORMALAUDIT["ABNORMALAUDIT_TYPE"].ToString() != "")
                abnormalauditModel.ABNORMALAUDIT_TYPE = drABNORMALAUDIT["ABNORMALAUDIT_TYPE"].ToString().TryParseToShort();
            if (drABNORMALAUDIT["ERASE_TYPE"].ToString() != "")
                abnormalauditModel.ERASE_TYPE = drABNORMALAUDIT["ERASE_TYPE"].ToString().TryParseToShort();
            if (drABNORMALAUDIT["TOTALSELLAMOUNT"].ToString() != "")
                abnormalauditModel.TOTALSELLAMOUNT = drABNORMALAUDIT["TOTALSELLAMOUNT"].ToString().TryParseToDouble();
            if (drABNORMALAUDIT["CASH_PAYMENT"].ToString() != "")
                abnormalauditModel.CASH_PAYMENT = drABNORMALAUDIT["CASH_PAYMENT"].ToString().TryParseToDouble();
            if (drABNORMALAUDIT["CHECK_CASHPAY"].ToString() != "")
                abnormalauditModel.CHECK_CASHPAY = drABNORMALAUDIT["CHECK_CASHPAY"].ToString().TryParseToDouble();
            if (drABNORMALAUDIT["DIFFERENT_PRICE"].ToString() != "")
                abnormalauditModel.DIFFERENT_PRICE = drABNORMALAUDIT["DIFFERENT_PRICE"].ToString().TryParseToDouble();
            if (drABNORMALAUDIT["REPLENISH_AMOUNT"].ToString() != "")
                abnormalauditModel.REPLENISH_AMOUNT = drABNORMALAUDIT["REPLENISH_AMOUNT"].ToString().TryParseToDouble();
            if (drABNORMALAUDIT["ENDACCOUNT_REVENUE"].ToString() != "")
                abnormalauditModel.ENDACCOUNT_REVENUE = drABNORMALAUDIT["ENDACCOUNT_REVENUE"].ToString().TryParseToDouble();
            abnormalauditModel.CHECK_TYPE = drABNORMALAUDIT["CHECK_TYPE"].ToString();
            if (drABNORMALAUDIT["PRINTBILL_STATE"].ToString() != "")
                abnormalauditModel.PRINTBILL_STATE = drABNORMALAUDIT["PRINTBILL_STATE"].ToString().TryParseToShort();
            if (drABNORMALAUDIT["PUSH_STATE"].ToString() != "")
                abnormalauditModel.PUSH_STATE = drABNORMALAUDIT["PUSH_STATE"].ToString().TryParseToShort();
            abnormalauditModel.WORKER_NAME = drABNORMALAUDIT["WORKER_NAME"].ToString();
            abnormalauditModel.CASHIER_NAME = drABNORMALAUDIT["CASHIER_NAME"].ToString();
            if (drABNORMALAUDIT["DOWNLOAD_DATE"].ToString() != "")
                abnormalauditModel.DOWNLOAD_DATE = drABNORMALAUDIT["DOWNLOAD_DATE"].TryParseToDateTime();
            if (drABNORMALAUDIT["ABNORMALAUDIT_VALID"].ToString() != "")
                abnormalauditModel.ABNORMALAUDIT_VALID = drABNORMALAUDIT["ABNORMALAUDIT_VALID"].ToString().TryParseToShort();
            abnormalauditModel.ABNORMALAUDIT_DESC = drABNORMALAUDIT["ABNORMALAUDIT_DESC"].ToString();
        }

        /// <summary>
        /// 根据Id号获得ABNORMALAUDIT的详细信息
        /// </summary>
        /// <param name="ABNORMALAUDITId">获得ABNORMALAUDIT的Id</param>
        /// <returns></returns>
        public static ABNORMALAUDITModel GetABNORMALAUDITDetail(Transaction transaction, int ABNORMALAUDITId)
        {
            // When no record has this ID, the freshly created model is returned with its default
            // values, never null.
            ABNORMALAUDITModel ABNORMALAUDITModel = new ABNORMALAUDITModel();
            ABNORMALAUDIT _ABNORMALAUDIT = new ABNORMALAUDIT(transaction);
            _ABNORMALAUDIT.ABNORMALAUDIT_ID = ABNORMALAUDITId;           //加入条件：Id号 
            if (_ABNORMALAUDIT.Select())         //生成一个返回记录集的select语句并执行
            {
                ABNORMALAUDITModel.ABNORMALAUDIT_ID = _ABNORMALAUDIT.ABNORMALAUDIT_ID;
                ABNORMALAUDITModel.ENDACCOUNT_ID = _ABNORMALAUDIT.ENDACCOUNT_ID;
                ABNORMALAUDITModel.PROVINCE_CODE = _ABNORMALAUDIT.PROVINCE_CODE;
                ABNORMALAUDITModel.SERVERPART_ID = _ABNORMALAUDIT.SERVERPART_ID;
                ABNORMALAUDITModel.SERVERPARTCODE = _ABNORMALAUDIT.SERVERPARTCODE;
                ABNORMALAUDITModel.SERVERPART_NAME = _ABNORMALAUDIT.SERVERPART_NAME;
                ABNORMALAUDITModel.SERVERPARTSHOP_ID = _ABNORMALAUDIT.SERVERPARTSHOP_ID;
                ABNORMALAUDITModel.SHOPCODE = _ABNORMALAUDIT.SHOPCODE;
                ABNORMALAUDITModel.SHOPNAME = _ABNORMALAUDIT.SHOPNAME;
                ABNORMALAUDITModel.MACHINECODE = _ABNORMALAUDIT.MACHINECODE;
                ABNORMALAUDITModel.ENDACCOUNT_DATE = _ABNORMALAUDIT.ENDACCOUNT_DATE;
                ABNORMALAUDITModel.CHECK_ENDDATE = _ABNORMALAUDIT.CHECK_ENDDATE;
                // The date texts are rebuilt from the stored numbers with the same
                // TranslateDateTime call used in BindDataRowToModel, so detail and list results
                // carry matching search fields.
                ABNORMALAUDITModel.CHECK_ENDDATE_SEARCH = GARNETO.Common.Common.Common.TranslateDateTime(_ABNORMALAUDIT.CHECK_ENDDATE.TryParseToString());
                ABNORMALAUDITModel.CHECK_STARTDATE = _ABNORMALAUDIT.CHECK_STARTDATE;
                ABNORMALAUDITModel.CHECK_STARTDATE_SEARCH = GARNETO.Common.Common.Common.TranslateDateTime(_ABNORMALAUDIT.CHECK_STARTDATE.TryParseToString());
                ABNORMALAUDITModel.TIME_INTERVAL = _ABNORMALAUDIT.TIME_INTERVAL;
                ABNORMALAUDITModel.ABNORMALAUDIT_TYPE = _ABNORMALAUDIT.ABNORMALAUDIT_TYPE;
                ABNORMALAUDITModel.ERASE_TYPE = _ABNORMALAUDIT.ERASE_TYPE;
                ABNORMALAUDITModel.TOTALSELLAMOUNT = _ABNORMALAUDIT.TOTALSELLAMOUNT;
                ABNORMALAUDITModel.CASH_PAYMENT = _ABNORMALAUDIT.CASH_PAYMENT;
                ABNORMALAUDITModel.CHECK_CASHPAY = _ABNORMALAUDIT.CHECK_CASHPAY;
                ABNORMALAUDITModel.DIFFERENT_PRICE = _ABNORMALAUDIT.DIFFERENT_PRICE;
                ABNORMALAUDITModel.REPLENISH_AMOUNT = _ABNORMALAUDIT.REPLENISH_AMOUNT;
                ABNORMALAUDITModel.ENDACCOUNT_REVENUE = _ABNORMALAUDIT.ENDACCOUNT_REVENUE;
                ABNORMALAUDITModel.CHECK_TYPE = _ABNORMALAUDIT.CHECK_TYPE;
                ABNORMALAUDITModel.PRINTBILL_STATE = _ABNORMALAUDIT.PRINTBILL_STATE;
                ABNORMALAUDITModel.PUSH_STATE = _ABNORMALAUDIT.PUSH_STATE;
                ABNORMALAUDITModel.WORKER_NAME = _ABNORMALAUDIT.WORKER_NAME;
                ABNORMALAUDITModel.CASHIER_NAME = _ABNORMALAUDIT.CASHIER_NAME;
                ABNORMALAUDITModel.DOWNLOAD_DATE = _ABNORMALAUDIT.DOWNLOAD_DATE;
                ABNORMALAUDITModel.ABNORMALAUDIT_VALID = _ABNORMALAUDIT.ABNORMALAUDIT_VALID;
                ABNORMALAUDITModel.ABNORMALAUDIT_DESC = _ABNORMALAUDIT.ABNORMALAUDIT_DESC;
            }
            return ABNORMALAUDITModel;
        }

        /// <summary>
        /// 同步ABNORMALAUDIT
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="abnormalauditModel"></param>
        public static bool SynchroABNORMALAUDIT(Transaction transaction, ABNORMALAUDITModel abnormalauditModel)
        {
            // flag turns false only when an ID is given but no record with it exists. The results
            // of Update and Insert are not checked.
            bool flag = true;
            ABNORMALAUDIT _ABNORMALAUDIT = new ABNORMALAUDIT(transaction);
            // A model with an ID updates that record after loading it, so fields that
            // SynchroModelToObject does not set keep their stored values. A model without an ID is
            // inserted as new.
            if (abnormalauditModel.ABNORMALAUDIT_ID.HasValue)
            {
                _ABNORMALAUDIT.ABNORMALAUDIT_ID = abnormalauditModel.ABNORMALAUDIT_ID;
                if (_ABNORMALAUDIT.Select())
                {
                    SynchroModelToObject(_ABNORMALAUDIT, abnormalauditModel);
                    _ABNORMALAUDIT.Update();
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                SynchroModelToObject(_ABNORMALAUDIT, abnormalauditModel);
                _ABNORMALAUDIT.Insert();

                //稽核数据匹配
                Task.Factory.StartNew(() =>
                {
                    Transaction _transaction = new Transaction();
                    TranslateCheckaccountData(_transaction, _ABNORMALAUDIT.KeyID);
                    _transaction.Commit();
                    _transaction.Dispose();
                    _transaction.Release();
                });
            }
            return flag;
        }

        /// <summary>
        /// 将Model的值赋值给数据库对象SuperMap.RealEstate.HighWay.SellData.Business.ABNORMALAUDIT
        /// </summary>
        /// <param name="_ABNORMALAUDIT"></param>
        /// <param name="abnormalauditModel"></param>
        public static void SynchroModelToObject(ABNORMALAUDIT _ABNORMALAUDIT, ABNORMALAUDITModel abnormalauditModel)
        {
            // The ID itself is never copied, so a loaded record keeps its key. A zero
            // ENDACCOUNT_ID leaves the object's value, so an update does not clear a link set
            // earlier by TranslateCheckaccountData.
            if (abnormalauditModel.ENDACCOUNT_ID != 0)
                _ABNORMALAUDIT.ENDACCOUNT_ID = abnormalauditModel.ENDACCOUNT_ID;
            _ABNORMALAUDIT.PROVINCE_CODE = abnormalauditModel.PROVINCE_CODE;
            _ABNORMALAUDIT.SERVERPART_ID = abnormalauditModel.SERVERPART_ID;
            _ABNORMALAUDIT.SERVERPARTCODE = abnormalauditModel.SERVERPARTCODE;
            _ABNORMALAUDIT.SERVERPART_NAME = abnormalauditModel.SERVERPART_NAME;
            _ABNORMALAUDIT.SERVERPARTSHOP_ID = abnormalauditModel.SERVERPARTSHOP_ID;
            _ABNORMALAUDIT.SHOPCODE = abnormalauditModel.SHOPCODE;
            _ABNORMALAUDIT.SHOPNAME = abnormalauditModel.SHOPNAME;
            _ABNORMALAUDIT.MACHINECODE = abnormalauditModel.MACHINECODE;
            _ABNORMALAUDIT.ENDACCOUNT_DATE = abnormalauditModel.ENDACCOUNT_DATE;
            _ABNORMALAUDIT.CHECK_ENDDATE = abnormalauditModel.CHECK_ENDDATE;
            _ABNORMALAUDIT.CHECK_STARTDATE = abnormalauditModel.CHECK_STARTDATE;
            _ABNORMALAUDIT.TIME_INTERVAL = abnormalauditModel.TIME_INTERVAL;
            // These model values are converted with TryParseToShort before assignment, as are the
            // two state fields below.
            _ABNORMALAUDIT.ABNORMALAUDIT_TYPE = abnormalauditModel.ABNORMALAUDIT_TYPE.TryParseToShort();
            _ABNORMALAUDIT.ERASE_TYPE = abnormalauditModel.ERASE_TYPE.TryParseToShort();
            _ABNORMALAUDIT.TOTALSELLAMOUNT = abnormalauditModel.TOTALSELLAMOUNT;
            _ABNORMALAUDIT.CASH_PAYMENT = abnormalauditModel.CASH_PAYMENT;
            _ABNORMALAUDIT.CHECK_CASHPAY = abnormalauditModel.CHECK_CASHPAY;
            _ABNORMALAUDIT.DIFFERENT_PRICE = abnormalauditModel.DIFFERENT_PRICE;
            _ABNORMALAUDIT.REPLENISH_AMOUNT = abnormalauditModel.REPLENISH_AMOUNT;
            _ABNORMALAUDIT.ENDACCOUNT_REVENUE = abnormalauditModel.ENDACCOUNT_REVENUE;
            _ABNORMALAUDIT.CHECK_TYPE = abnormalauditModel.CHECK_TYPE;
            _ABNORMALAUDIT.PRINTBILL_STATE = abnormalauditModel.PRINTBILL_STATE.TryParseToShort();
            _ABNORMALAUDIT.PUSH_STATE = abnormalauditModel.PUSH_STATE.TryParseToShort();
            _ABNORMALAUDIT.WORKER_NAME = abnormalauditModel.WORKER_NAME;
            _ABNORMALAUDIT.CASHIER_NAME = abnormalauditModel.CASHIER_NAME;
            // DOWNLOAD_DATE is set to the current time on every insert and update, and the model's
            // value is ignored.
            _ABNORMALAUDIT.DOWNLOAD_DATE = DateTime.Now;
            _ABNORMALAUDIT.ABNORMALAUDIT_VALID = abnormalauditModel.ABNORMALAUDIT_VALID;
            _ABNORMALAUDIT.ABNORMALAUDIT_DESC = abnormalauditModel.ABNORMALAUDIT_DESC;
        }

        /// <summary>
        /// 转换稽核数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="AbnormalAuditID"></param>
        public static void TranslateCheckaccountData(Transaction transaction, string AbnormalAuditID)
        {
            ABNORMALAUDIT _ABNORMALAUDIT = new ABNORMALAUDIT(transaction);
            // The record is looked up by an encrypted form of the given KeyID, set through
            // ABNORMALAUDIT_ID_Encrypt. If the record or its server part is not found, nothing is
            // changed or saved.
            _ABNORMALAUDIT.ABNORMALAUDIT_ID_Encrypt = RealEstate_Extend.ToEncrypt(AbnormalAuditID);
            if (_ABNORMALAUDIT.Select())
            {
                SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART _SERVERPART = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
                // The server part is found by the record's SERVERPARTCODE. Its ID, name and
                // province code replace the record's, and that ID then narrows the shop lookup.
                _SERVERPART.AddSearchParameter("SERVERPART_CODE", _ABNORMALAUDIT.SERVERPARTCODE);
                if (_SERVERPART.Search())
                {
                    _ABNORMALAUDIT.SERVERPART_ID = _SERVERPART.SERVERPART_ID;
                    _ABNORMALAUDIT.SERVERPART_NAME = _SERVERPART.SERVERPART_NAME;
                    _ABNORMALAUDIT.PROVINCE_CODE = _SERVERPART.PROVINCE_CODE;

                    SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP _SERVERPARTSHOP = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction);
                    _SERVERPARTSHOP.AddSearchParameter("SERVERPART_ID", _SERVERPART.SERVERPART_ID);
                    _SERVERPARTSHOP.AddSearchParameter("SHOPCODE", _ABNORMALAUDIT.SHOPCODE);
                    // When no shop matches, the record keeps its SERVERPARTSHOP_ID and SHOPNAME,
                    // but the end-account matching and the update still run.
                    if (_SERVERPARTSHOP.Search())
                    {
                        _ABNORMALAUDIT.SERVERPARTSHOP_ID = _SERVERPARTSHOP.SERVERPARTSHOP_ID;
                        _ABNORMALAUDIT.SHOPNAME = _SERVERPARTSHOP.SHOPNAME;
                    }

                    // The end account is matched on server part, shop code and start time.
                    // CHECK_STARTDATE is written into the query as text and read by TO_DATE with
                    // the YYYY/MM/DD HH24:MI:SS mask, and the shop code has its single quotes
                    // doubled. Only the first matching row's ENDACCOUNT_ID is used, and with no
                    // match the old value stays.
                    var dtENDACCOUNT = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(transaction).FillDataTable(string.Format("WHERE SERVERPART_ID = {0} AND SHOPCODE = '{1}' AND ENDACCOUNT_STARTDATE = TO_DATE('{2}','YYYY/MM/DD HH24:MI:SS')", _ABNORMALAUDIT.SERVERPART_ID, (_ABNORMALAUDIT.SHOPCODE ?? "").Replace("'", "''"), _ABNORMALAUDIT.CHECK_STARTDATE));
                    if (dtENDACCOUNT.Rows.Count > 0)
                        _ABNORMALAUDIT.ENDACCOUNT_ID = dtENDACCOUNT.Rows[0]["ENDACCOUNT_ID"].TryParseToInt();

                    // One Update saves all fields gathered above, and it is reached only when the
                    // server part was found.
                    _ABNORMALAUDIT.Update();
                }
            }
        }

        /// <summary>
        /// 删除ABNORMALAUDIT
        /// </summary>
        /// <param name="ABNORMALAUDITId"></param>
        /// <returns></returns>
        public static bool DeleteABNORMALAUDIT(Transaction transaction, int? ABNORMALAUDITId)
        {
            // Deletion is soft: the record stays and ABNORMALAUDIT_VALID is set to 0. The result
            // is false for a null ID or for an ID with no record, and otherwise whatever Update
            // returns.
            bool returnFlag = false;
            if (ABNORMALAUDITId != null)
            {
                ABNORMALAUDIT _ABNORMALAUDIT = new ABNORMALAUDIT(transaction);
                _ABNORMALAUDIT.ABNORMALAUDIT_ID = ABNORMALAUDITId;
                if (_ABNORMALAUDIT.Select())
                {
                    _ABNORMALAUDIT.ABNORMALAUDIT_VALID = 0;
                    returnFlag = _ABNORMALAUDIT.Update();
                }
            }
            return returnFlag;
        }
    }
}
