/*
 * Reduces a batch of sale, end-account or inspection records to one row per
 * SERVERPARTCODE/SHOPCODE/MACHINECODE key with the latest date. It joins those rows into one
 * string of comma-separated fields separated by '|' and hands it, with a version key, to
 * PostDataVersion. The string overloads parse JSON and return PostDataVersion's result directly.
 * The list overloads start PostDataVersion on Task.Run without awaiting it, so they return before
 * the post finishes and the caller gets neither its result nor its exceptions. Both commodity-sale
 * overloads also upsert the key's T_COMMODITYSALE row in HIGHWAY_EXCHANGE.T_DATAVERSION through
 * the caller's Transaction before posting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model.Transfer;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {
        /// <summary>
        /// 上传修改的日结账户数据
        /// </summary>
        /// <param name="JsonString"></param>
        public static string PostEndAccountDate(string JsonString)
        {
            // Grouping uses the anonymous-type key, so two records fall in one group only when all
            // three codes are equal. LINQ Max over DateTime? skips nulls and yields null only if
            // every date in the group is null. For example, (A,S1,M1,10:00), (A,S1,M1,12:00) and
            // (A,S2,M1,null) give two tuples: (A,S1,M1,12:00) and (A,S2,M1,null).
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> Query =
           JsonHelper.JSONStringToListUTC<AlsaRen.Common.Model.Transfer.EndAccount>(JsonString).GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDACCOUNT_DATE))).ToList();

            // Each tuple becomes "code,code,code,date|". A null ENDDATE prints as an empty field
            // because Nullable ToString returns "" when there is no value. The example above
            // yields "A,S1,M1,<12:00 text>|A,S2,M1,|".
            string endAccounts = "";
            foreach (var t in Query)
            {
                endAccounts += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
            }
            // Trim removes only the trailing separator; separators between rows stay. With no
            // input records the string stays empty and PostDataVersion still gets called with "".
            endAccounts = endAccounts.Trim(new char[] { '|' });
            // ENDACCOUNT_VERSION is the key shared with the list overload PostEndAccountDate and
            // with PostEndAccountNewDate.
            return PostDataVersion(endAccounts, "ENDACCOUNT_VERSION");
        }

        /// <summary>
        /// 上传修改的稽查数据Json
        /// </summary>
        /// <param name="JsonString"></param>
        public static string PostInspectionsDate(string JsonString)
        {
            // Parses the JSON as EndAccount, the same model the end-account upload uses, and takes
            // the latest ENDACCOUNT_DATE per key.
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> Query =
           JsonHelper.JSONStringToListUTC<AlsaRen.Common.Model.Transfer.EndAccount>(JsonString).GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDACCOUNT_DATE))).ToList();

            string inspections = "";
            foreach (var t in Query)
            {
                inspections += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
            }
            inspections = inspections.Trim(new char[] { '|' });
            // Only the version key differs from PostEndAccountDate; the payload is built the same
            // way.
            return PostDataVersion(inspections, "INSPECTION_VERSION");
        }

        /// <summary>
        /// 上传修改的添加出售数据
        /// </summary>
        /// <param name="JsonString"></param>
        public static string PostPersonsellDate(string JsonString)
        {
            // Personsell records carry ENDDATE directly, so Max reads that field instead of
            // ENDACCOUNT_DATE.
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> Query =
          JsonHelper.JSONStringToListUTC<AlsaRen.Common.Model.Transfer.Personsell>(JsonString).GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDDATE))).ToList();

            string listPersonsells = "";
            foreach (var t in Query)
            {
                listPersonsells += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
            }
            listPersonsells = listPersonsells.Trim(new char[] { '|' });
            return PostDataVersion(listPersonsells, "PERSONSELL_VERSION");
        }

        /// <summary>
        /// 上传修改的商品销售数据，并记录数据版本
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="JsonString"></param>
        public static string PostCommoditySaleDate(Transaction _Transaction, string JsonString)
        {
            // Parsing happens before the service is created, so a JSON failure stops the method
            // before any database work.
            List<CommoditySale> _DataCommoditySale = JsonHelper.JSONStringToListUTC<CommoditySale>(JsonString);
            // The service runs on the caller's Transaction, so every select, insert and update
            // below belongs to that transaction; committing or rolling back is left to the caller.
            SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT _EndAccountService = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(_Transaction);
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> list_TempCommoditySale =
           _DataCommoditySale.GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDDATE))).ToList();

            string listCommoditySales = "";
            foreach (var t in list_TempCommoditySale)
            {
                listCommoditySales += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
                // Doubling single quotes keeps a code containing an apostrophe inside its SQL
                // string literal. A null code stays null and concatenates as an empty literal.
                string serverpartCode = t.SERVERPARTCODE?.Replace("'", "''");
                string shopCode = t.SHOPCODE?.Replace("'", "''");
                string machineCode = t.MACHINECODE?.Replace("'", "''");
                // Looks up this key's existing version row for table T_COMMODITYSALE: column 0 is
                // DATAVERSION_ID and column 1 is DATAVERSION.
                var sql = "select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + serverpartCode + "' and SHOPCODE='" + shopCode + "' and MACHINECODE='" + machineCode + "' and TABLENAME='T_COMMODITYSALE'"; ;
                var dt = _EndAccountService.ExecuteDataTable(sql);
                int flag = 0;
                // No row, or a null table, means this key has never been versioned, so an insert
                // is always prepared regardless of the date. The new id comes from
                // SEQ_DATAVERSION.NEXTVAL.
                if (dt == null || dt.Rows.Count == 0)
                {
                    flag = 1;
                    sql = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                            DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                        VALUES (HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,
                            '{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                    // TO_DATE parses with the mask 'YYYY-MM-DD HH24:MI:SS', so DateTime.ToString()
                    // under the current culture must produce that layout. A null ENDDATE formats
                    // as '' and reaches TO_DATE empty.
                    sql = string.Format(sql, serverpartCode, shopCode, machineCode, "T_COMMODITYSALE", t.ENDDATE.ToString());
                }
                else
                {
                    // The stored version only moves forward. The row is updated only when the new
                    // date is non-null and strictly later than the stored one, so 12:00 replaces
                    // 10:00 but an equal or earlier date leaves flag at 0 and nothing runs. Only
                    // the first returned row is compared.
                    if (t.ENDDATE != null && t.ENDDATE > Convert.ToDateTime(dt.Rows[0][1].ToString()))
                    {
                        flag = 1;
                        sql = @"update HIGHWAY_EXCHANGE.T_DATAVERSION 
                            set DATAVERSION = TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') 
                            WHERE DATAVERSION_ID = '{1}'";
                        sql = string.Format(sql, t.ENDDATE.ToString(), dt.Rows[0][0].ToString());
                    }
                }
                // flag is 1 only when an insert or update string was built; otherwise sql still
                // holds the select and must not be executed again.
                if (flag == 1)
                {
                    _EndAccountService.ExecuteNonQuery(sql);
                }
                if (dt != null)
                {
                    // The DataTable is released on every iteration, so each key's lookup table is
                    // disposed before the next key's query.
                    dt.Clear();
                    dt.Dispose();
                }
            }
            // Each key was added to the payload before its database step, so the payload lists
            // every key whether or not its version row changed.
            listCommoditySales = listCommoditySales.Trim(new char[] { '|' });
            return PostDataVersion(listCommoditySales, "COMMODITYSALE_VERSION");
        }

        /// <summary>
        /// 上传修改的日结账户数据
        /// </summary>
        /// <param name="list_EndAccounts"></param>
        public static void PostEndAccountDate(List<EndAccount> list_EndAccounts)
        {
            // Same reduction as the JSON overload, applied to an already-built list. A null list
            // throws here, in the caller's thread.
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> Query =
           list_EndAccounts.GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDACCOUNT_DATE))).ToList();

            string endAccounts = "";
            foreach (var t in Query)
            {
                endAccounts += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
            }
            endAccounts = endAccounts.Trim(new char[] { '|' });

            // The payload is built before the task starts, so the lambda captures only the
            // finished string. The task returned by Task.Run is discarded, so any value or
            // exception from PostDataVersion stays unseen.
            Task.Run(() =>
            {
                return PostDataVersion(endAccounts, "ENDACCOUNT_VERSION");
            });
        }

        /// <summary>
        /// 上传修改的稽查数据
        /// </summary>
        /// <param name="list_Inspection"></param>
        public static void PostInspectionsDate(List<EndAccount> list_Inspection)
        {
            // Inspections use the EndAccount model and its ENDACCOUNT_DATE, like the JSON
            // inspection overload.
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> Query =
             list_Inspection.GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDACCOUNT_DATE))).ToList();

            string inspections = "";
            foreach (var t in Query)
            {
                inspections += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
            }
            inspections = inspections.Trim(new char[] { '|' });

            Task.Run(() =>
            {
                return PostDataVersion(inspections, "INSPECTION_VERSION");
            });
        }

        /// <summary>
        /// 上传修改的添加出售数据
        /// </summary>
        /// <param name="_DataPersonsell"></param>
        public static void PostPersonsellDate(List<Personsell> _DataPersonsell)
        {

            // Personsell groups take the latest ENDDATE per key, matching
            // PostPersonsellDate(string).
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> Query =
            _DataPersonsell.GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDDATE))).ToList();

            string listPersonsells = "";
            foreach (var t in Query)
            {
                listPersonsells += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
            }
            listPersonsells = listPersonsells.Trim(new char[] { '|' });

            Task.Run(() =>
            {
                return PostDataVersion(listPersonsells, "PERSONSELL_VERSION");
            });

        }

        /// <summary>
        /// 上传修改的商品销售数据，并记录数据版本
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="_DataCommoditySale"></param>
        public static void PostCommoditySaleDate(Transaction _Transaction, List<CommoditySale> _DataCommoditySale)
        {
            // The T_DATAVERSION steps below run synchronously on the caller's Transaction before
            // the background post starts. This means the caller's transaction work is finished
            // once the method returns.
            SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT _EndAccountService = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(_Transaction);
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> list_TempCommoditySale =
          _DataCommoditySale.GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDDATE))).ToList();

            string listCommoditySales = "";
            foreach (var t in list_TempCommoditySale)
            {
                listCommoditySales += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
                string serverpartCode = t.SERVERPARTCODE?.Replace("'", "''");
                string shopCode = t.SHOPCODE?.Replace("'", "''");
                string machineCode = t.MACHINECODE?.Replace("'", "''");
                // Same key lookup as the JSON overload, using the quote-doubled codes.
                var sql = "select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION where " +
                    "SERVERPARTCODE='" + serverpartCode + "' and SHOPCODE='" + shopCode + "' and MACHINECODE='" + machineCode + "' and TABLENAME='T_COMMODITYSALE'";
                var dt = _EndAccountService.ExecuteDataTable(sql);
                int flag = 0;
                if (dt == null || dt.Rows.Count == 0)
                {
                    flag = 1;
                    sql = @"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION(DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                    VALUES(HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))";
                    sql = string.Format(sql, serverpartCode, shopCode, machineCode, "T_COMMODITYSALE", t.ENDDATE.ToString());
                }
                else
                {
                    // Same forward-only rule: a null or not-later ENDDATE leaves the stored
                    // DATAVERSION unchanged.
                    if (t.ENDDATE != null && t.ENDDATE > Convert.ToDateTime(dt.Rows[0][1].ToString()))
                    {
                        flag = 1;
                        sql = @"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') WHERE 
                    DATAVERSION_ID='{1}'";
                        sql = string.Format(sql, t.ENDDATE.ToString(), dt.Rows[0][0].ToString());
                    }
                }
                if (flag == 1)
                {
                    _EndAccountService.ExecuteNonQuery(sql);
                }
                if (dt != null)
                {
                    dt.Clear();
                    dt.Dispose();
                }
            }
            listCommoditySales = listCommoditySales.Trim(new char[] { '|' });

            // Only the post runs in the background; database writes already happened above on the
            // caller's thread.
            Task.Run(() =>
            {
                return PostDataVersion(listCommoditySales, "COMMODITYSALE_VERSION");
            });
        }

        /// <summary>
        /// 上传修改的日结账户数据
        /// </summary>
        /// <param name="list_EndAccounts"></param>
        public static void PostEndAccountNewDate(List<EndAccountNew> list_EndAccounts)
        {
            // EndAccountNew exposes ENDDATE, which replaces ENDACCOUNT_DATE in the Max. The result
            // is still posted under ENDACCOUNT_VERSION.
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> Query =
            list_EndAccounts.GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDDATE))).ToList();

            string endAccounts = "";
            foreach (var t in Query)
            {
                endAccounts += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
            }
            endAccounts = endAccounts.Trim(new char[] { '|' });

            Task.Run(() =>
            {
                return PostDataVersion(endAccounts, "ENDACCOUNT_VERSION");
            });
        }

        /// <summary>
        /// 上传修改的稽查数据
        /// </summary>
        /// <param name="list_Inspection"></param>
        public static void PostInspectionsNewDate(List<EndAccountNew> list_Inspection)
        {
            // Inspection records in the EndAccountNew model are reduced by their ENDDATE per key.
            List<(string SERVERPARTCODE, string SHOPCODE, string MACHINECODE, DateTime? ENDDATE)> Query =
          list_Inspection.GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE }).Select(grp => (grp.Key.SERVERPARTCODE, grp.Key.SHOPCODE, grp.Key.MACHINECODE, grp.Max(t => t.ENDDATE))).ToList();

            string inspections = "";
            foreach (var t in Query)
            {
                inspections += t.SERVERPARTCODE + "," + t.SHOPCODE + "," + t.MACHINECODE + "," + t.ENDDATE.ToString() + "|";
            }
            inspections = inspections.Trim(new char[] { '|' });

            Task.Run(() =>
            {
                // The post is not awaited, so PostInspectionsNewDate returns as soon as the task
                // is queued.
                return PostDataVersion(inspections, "INSPECTION_VERSION");
            });
        }
    }
}
