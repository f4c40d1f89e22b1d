/*
 * Reduces uploaded records of end accounts, inspections, staff work and commodity sales to one
 * latest time per server part, shop and machine, and hands that list to PostDataVersion under a
 * version key. Each method groups its records by SERVERPARTCODE, SHOPCODE and MACHINECODE, takes
 * the largest date in each group, and joins the groups as "code,code,code,date" entries separated
 * by '|'. The JSON overloads call PostDataVersion inline and return its result. The list overloads
 * start it with Task.Run and return without waiting. Both commodity-sale methods also update
 * HIGHWAY_EXCHANGE.T_DATAVERSION inside the caller's transaction before the post.
 */
using AlsaRen.Common.Model.Transfer;
using Newtonsoft.Json;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.SellData.References;
using SuperMap.RealEstate.HighWay.SellData.Storage;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AlsaRen.Common
{
    /// <summary>
    /// 数据上传帮助类
    /// </summary>
    public partial class DataUploadHelper
    {
        /// <summary>
        /// 上传巡检记录的最大时间
        /// </summary>
        /// <param name="JsonString">json格式</param>
        /// <returns></returns>
        public static string PostInspectionsDate(string JsonString)
        {
          
            // Records are parsed from JSON, then grouped on the three codes together, so a group
            // is one machine of one shop of one server part. For example, two records with codes
            // A, S1, M1 and times t1 < t2 make one group with ENDDATE t2.
            var listinspections = (from t in JsonHelper.JSONStringToListUTC<EndAccount>(JsonString)
                                   group t by new
                                   {
                                       // All three codes form the key; two machines with the same
                                       // MACHINECODE in different shops stay separate groups.
                                       t.SERVERPARTCODE,
                                       t.SHOPCODE,
                                       t.MACHINECODE
                                   } into grp
                                   select
                                       new
                                       {
                                           // The key fields keep their names in the anonymous
                                           // type, so the loop below reads them as
                                           // p.SERVERPARTCODE and so on.
                                           grp.Key.SERVERPARTCODE,
                                           grp.Key.SHOPCODE,
                                           grp.Key.MACHINECODE,
                                           ENDDATE = grp.Max(t => t.ENDACCOUNT_DATE)
                                       }
                 ).ToList();
            // An empty input list leaves this as "", and that empty string is what PostDataVersion
            // receives.
            string inspections = "";
            foreach (var p in listinspections.ToList())
            {
                // Each group adds "SERVERPARTCODE,SHOPCODE,MACHINECODE,ENDDATE|". The date part is
                // the ENDDATE value's default text form. For two groups the result is
                // "A,S1,M1,t2|B,S2,M2,t3|" before trimming.
                inspections = inspections + p.SERVERPARTCODE + "," + p.SHOPCODE + "," + p.MACHINECODE + "," + p.ENDDATE + "|";
            }
            // Removes the separator left after the last entry, giving "A,S1,M1,t2|B,S2,M2,t3".
            inspections = inspections.Trim('|');
            // The inspection times travel under the INSPECTION_VERSION key, and the caller gets
            // back whatever PostDataVersion returns.
            return PostDataVersion(inspections, "INSPECTION_VERSION");
        }
        /// <summary>
        /// 上传市场人员作业时间
        /// </summary>
        /// <param name="JsonString">json格式</param>
        /// <returns></returns>
        public static string PostPersonsellDate(string JsonString)
        {
            // Same grouping as for inspections, but the maximum is taken over the Personsell
            // ENDDATE field.
            var listPersonsells = (from t in JsonHelper.JSONStringToListUTC<Personsell>(JsonString)
                                   group t by new
                                   {
                                       t.SERVERPARTCODE,
                                       t.SHOPCODE,
                                       t.MACHINECODE
                                   } into grp
                                   select
                                       new
                                       {
                                           grp.Key.SERVERPARTCODE,
                                           grp.Key.SHOPCODE,
                                           grp.Key.MACHINECODE,
                                           ENDDATE = grp.Max(t => t.ENDDATE)
                                       }
                 ).ToList();
            string listPersonsell = "";
            foreach (var p in listPersonsells.ToList())
            {
                listPersonsell = listPersonsell + p.SERVERPARTCODE + "," + p.SHOPCODE + "," + p.MACHINECODE + "," + p.ENDDATE + "|";
            }
            listPersonsell = listPersonsell.Trim('|');
            // Posts under PERSONSELL_VERSION and returns the post's result to the caller.
            return PostDataVersion(listPersonsell, "PERSONSELL_VERSION");
        }
        /// <summary>
        /// 上传销售记录的最大时间
        /// </summary>
        /// <param name="JsonString">json格式</param>
        /// <returns></returns>
        public static string PostCommoditySaleDate(Transaction _Transaction, string JsonString)
        {
            // The records are parsed once into a list, because the grouping below needs them and
            // the version rows are written from the same groups.
            List<CommoditySale> _DataCommoditySale = JsonHelper.JSONStringToListUTC<CommoditySale>(JsonString);
            // The ENDACCOUNT object is built on the caller's Transaction, so the reads and writes
            // below run through it. This method neither commits nor rolls back.
            SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT _ENDACCOUNT = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(_Transaction);
            var listCommoditySales = (from t in _DataCommoditySale
                                      group t by new
                                      {
                                          t.SERVERPARTCODE,
                                          t.SHOPCODE,
                                          t.MACHINECODE
                                      } into grp
                                      select
                                          new
                                          {
                                              grp.Key.SERVERPARTCODE,
                                              grp.Key.SHOPCODE,
                                              grp.Key.MACHINECODE,
                                              ENDDATE = grp.Max(t => t.ENDDATE)
                                          }
                 ).ToList();
            // The string for the post is built in the same loop that writes the database, so every
            // group that is posted has also been checked against T_DATAVERSION.
            string listCommoditySale = "";
            foreach (var p in listCommoditySales.ToList())
            {
                listCommoditySale = listCommoditySale + p.SERVERPARTCODE + "," + p.SHOPCODE + "," + p.MACHINECODE + "," + p.ENDDATE + "|";
                // Looks up the stored version row for this machine and table T_COMMODITYSALE. Code
                // values pass through QuoteSqlValue so that an apostrophe in a code stays inside
                // the quoted literal.
                string sql = "select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + QuoteSqlValue(p.SERVERPARTCODE) + "' and SHOPCODE='" + QuoteSqlValue(p.SHOPCODE) + "' and MACHINECODE='" + QuoteSqlValue(p.MACHINECODE) + "' and TABLENAME='T_COMMODITYSALE'";
                // Column 0 of the result is DATAVERSION_ID and column 1 is DATAVERSION. The update
                // branch reads both by position, so the select list must keep this order.
                System.Data.DataTable dt = _ENDACCOUNT.ExecuteDataTable(sql, null, 0, 0);
                // The value 1 means a write statement has been prepared in sql; 0 means the stored
                // version stays as it is.
                int status = 0;
                if (dt == null || dt.Rows.Count == 0)
                {
                    status = 1;
                    // When no row exists, a new one is inserted with an id from SEQ_DATAVERSION.
                    // The TO_DATE pattern 'YYYY-MM-DD HH24:MI:SS' expects ENDDATE's text in that
                    // layout.
                    sql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION (
                            DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                        VALUES (HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,
                            '{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))", QuoteSqlValue(p.SERVERPARTCODE), QuoteSqlValue(p.SHOPCODE), QuoteSqlValue(p.MACHINECODE), "T_COMMODITYSALE", p.ENDDATE);
                }
                else if (p.ENDDATE != null && Convert.ToDateTime(dt.Rows[0][1].ToString()) < p.ENDDATE)
                {
                    // Reached only when a row exists and the new ENDDATE is later than the stored
                    // DATAVERSION. With a stored time t1 and a new t2 > t1, the row moves to t2.
                    // An equal or earlier time writes nothing, so the stored version never moves
                    // backwards. Only the first returned row is compared and updated.
                    status = 1;
                    sql = string.Format(@"update HIGHWAY_EXCHANGE.T_DATAVERSION 
                            set DATAVERSION = TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') 
                            WHERE DATAVERSION_ID = '{1}'", p.ENDDATE, dt.Rows[0][0].ToString());
                }

                // One statement at most runs per group: the insert or the update prepared above.
                if (status == 1)
                {
                    _ENDACCOUNT.ExecuteNonQuery(sql, null);
                }
                // The null check matters because the insert branch is also taken when the query
                // returns no table.
                if (dt != null)
                {
                    // The table is cleared and released on every pass, so tables do not pile up
                    // across many groups.
                    dt.Clear();
                    dt.Dispose();
                }
               
            }
            // Trimming comes after the loop, so only the final separator is removed.
            listCommoditySale = listCommoditySale.Trim('|');
            // The database writes have already been sent through the transaction by this point.
            // The post under COMMODITYSALE_VERSION comes last, and its result is returned.
            return PostDataVersion(listCommoditySale, "COMMODITYSALE_VERSION");
        }
        /// <summary>
        /// 上传采集系统的日结数据版本时间
        /// </summary>
        /// <param name="list_EndAccounts"></param>
        public static void PostEndAccountDate(List<EndAccount> list_EndAccounts)
        {
            // Takes already-parsed EndAccount records and groups them like the JSON inspection
            // method, using ENDACCOUNT_DATE as the time.
            var listinspections = (from t in list_EndAccounts
                                   group t by new
                                   {
                                       t.SERVERPARTCODE,
                                       t.SHOPCODE,
                                       t.MACHINECODE
                                   } into grp
                                   select
                                       new
                                       {
                                           grp.Key.SERVERPARTCODE,
                                           grp.Key.SHOPCODE,
                                           grp.Key.MACHINECODE,
                                           ENDDATE = grp.Max(t => t.ENDACCOUNT_DATE)
                                       }
                 ).ToList();
            // Builds the same '|'-separated "codes,date" list as the other methods.
            string endAccounts = "";
            foreach (var p in listinspections.ToList())
            {
                endAccounts = endAccounts + p.SERVERPARTCODE + "," + p.SHOPCODE + "," + p.MACHINECODE + "," + p.ENDDATE + "|";
            }
            endAccounts = endAccounts.Trim('|');
            // PostDataVersion runs on a pool thread and the method returns right away. The caller
            // neither sees its result nor waits for it. The lambda captures endAccounts after
            // trimming.
            Task.Run(() =>
            {
                return PostDataVersion(endAccounts, "ENDACCOUNT_VERSION");
            }
          );
        }
        /// <summary>
        /// 上传采集系统的inspection数据版本时间
        /// </summary>
        /// <param name="list_Inspection"></param>
        public static void PostInspectionsDate(List<EndAccount> list_Inspection)
        {
            // Takes the same EndAccount type as PostEndAccountDate and builds the same list, but
            // sends it under INSPECTION_VERSION.
            var listinspections = (from t in list_Inspection
                                   group t by new
                                   {
                                       t.SERVERPARTCODE,
                                       t.SHOPCODE,
                                       t.MACHINECODE
                                   } into grp
                                   select
                                       new
                                       {
                                           grp.Key.SERVERPARTCODE,
                                           grp.Key.SHOPCODE,
                                           grp.Key.MACHINECODE,
                                           ENDDATE = grp.Max(t => t.ENDACCOUNT_DATE)
                                       }
                 ).ToList();
            string inspections = "";
            foreach (var p in listinspections.ToList())
            {
                inspections = inspections + p.SERVERPARTCODE + "," + p.SHOPCODE + "," + p.MACHINECODE + "," + p.ENDDATE + "|";
            }
            inspections = inspections.Trim('|');
            // Started in the background with Task.Run; the returned task is not kept.
            Task.Run(() =>
            {
                return PostDataVersion(inspections, "INSPECTION_VERSION");
            }
            );
        }
        /// <summary>
        /// 上传市场人员市场的数据版本时间
        /// </summary>
        /// <param name="_DataPersonsell"></param>
        public static void PostPersonsellDate(List<Personsell> _DataPersonsell)
        {
            // Groups Personsell records by the three codes and keeps the largest ENDDATE per
            // group, as the JSON overload does.
            var listPersonsells = (from t in _DataPersonsell
                                   group t by new
                                   {
                                       t.SERVERPARTCODE,
                                       t.SHOPCODE,
                                       t.MACHINECODE
                                   } into grp
                                   select
                                       new
                                       {
                                           grp.Key.SERVERPARTCODE,
                                           grp.Key.SHOPCODE,
                                           grp.Key.MACHINECODE,
                                           ENDDATE = grp.Max(t => t.ENDDATE)
                                       }
                 ).ToList();
            string listPersonsell = "";
            foreach (var p in listPersonsells.ToList())
            {
                listPersonsell = listPersonsell + p.SERVERPARTCODE + "," + p.SHOPCODE + "," + p.MACHINECODE + "," + p.ENDDATE + "|";
            }
            listPersonsell = listPersonsell.Trim('|');
            // The post under PERSONSELL_VERSION is started without waiting, so this method returns
            // before it finishes.
            Task.Run(() =>
            {
                return PostDataVersion(listPersonsell, "PERSONSELL_VERSION");
            }
            );
        }
        /// <summary>
        /// 上传市场销售数据版本的时间
        /// </summary>
        /// <param name="_DataCommoditySale"></param>
        public static void PostCommoditySaleDate(Transaction _Transaction, List<CommoditySale> _DataCommoditySale)
        {
            // The version rows are read and written through the caller's Transaction, as in the
            // JSON commodity-sale method.
            SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT _ENDACCOUNT = new SuperMap.RealEstate.HighWay.SellData.Business.ENDACCOUNT(_Transaction);
            var listCommoditySales = (from t in _DataCommoditySale
                                      group t by new
                                      {
                                          t.SERVERPARTCODE,
                                          t.SHOPCODE,
                                          t.MACHINECODE
                                      } into grp
                                      select
                                          new
                                          {
                                              grp.Key.SERVERPARTCODE,
                                              grp.Key.SHOPCODE,
                                              grp.Key.MACHINECODE,
                                              ENDDATE = grp.Max(t => t.ENDDATE)
                                          }
                 ).ToList();
            string listCommoditySale = "";
            foreach (var p in listCommoditySales.ToList())
            {
                listCommoditySale = listCommoditySale + p.SERVERPARTCODE + "," + p.SHOPCODE + "," + p.MACHINECODE + "," + p.ENDDATE + "|";
                // Same per-group check of T_DATAVERSION as the JSON overload: look up the row for
                // the three codes and table T_COMMODITYSALE.
                string sql = "select DATAVERSION_ID,DATAVERSION  from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + QuoteSqlValue(p.SERVERPARTCODE) + "' and SHOPCODE='" + QuoteSqlValue(p.SHOPCODE) + "' and MACHINECODE='" + QuoteSqlValue(p.MACHINECODE) + "' and TABLENAME='T_COMMODITYSALE'";
                System.Data.DataTable dt = _ENDACCOUNT.ExecuteDataTable(sql, null, 0, 0);
                int status = 0;
                // No table or no row for this machine means a new version row is inserted.
                if (dt == null || dt.Rows.Count == 0)
                {
                    status = 1;
                    sql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION(DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                    VALUES(HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))", QuoteSqlValue(p.SERVERPARTCODE), QuoteSqlValue(p.SHOPCODE), QuoteSqlValue(p.MACHINECODE), "T_COMMODITYSALE", p.ENDDATE);
                }
                else if (p.ENDDATE != null && Convert.ToDateTime(dt.Rows[0][1].ToString()) < p.ENDDATE)
                {
                    status = 1;
                    // Moves the stored DATAVERSION forward to the newer ENDDATE, targeting the row
                    // by the DATAVERSION_ID read from column 0.
                    sql = string.Format(@"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') WHERE 
                    DATAVERSION_ID='{1}'", p.ENDDATE, dt.Rows[0][0].ToString());
                }

                // Nothing runs when the stored version is already equal to or later than ENDDATE.
                if (status == 1)
                {
                    _ENDACCOUNT.ExecuteNonQuery(sql, null);
                }
                if (dt != null)
                {
                    dt.Clear();
                    dt.Dispose();
                }

            }
            listCommoditySale = listCommoditySale.Trim('|');
            // The version table writes finish on the calling thread before the background post is
            // started.
            Task.Run(() =>
            {
                return PostDataVersion(listCommoditySale, "COMMODITYSALE_VERSION");
            }
               );
        }

        /// <summary>
        /// Handles EndAccountNew records, which carry their time in ENDDATE, and sends the grouped
        /// list under ENDACCOUNT_VERSION.
        /// </summary>
        public static void PostEndAccountNewDate(List<EndAccountNew> list_EndAccounts)
        {
            // Groups by the three codes and keeps the latest ENDDATE per machine.
            var listinspections = (from t in list_EndAccounts
                                   group t by new
                                   {
                                       t.SERVERPARTCODE,
                                       t.SHOPCODE,
                                       t.MACHINECODE
                                   } into grp
                                   select
                                       new
                                       {
                                           grp.Key.SERVERPARTCODE,
                                           grp.Key.SHOPCODE,
                                           grp.Key.MACHINECODE,
                                           ENDDATE = grp.Max(t => t.ENDDATE)
                                       }
                 ).ToList();
            string endAccounts = "";
            foreach (var p in listinspections.ToList())
            {
                endAccounts = endAccounts + p.SERVERPARTCODE + "," + p.SHOPCODE + "," + p.MACHINECODE + "," + p.ENDDATE + "|";
            }
            endAccounts = endAccounts.Trim('|');
            // Runs in the background like the other list overloads; the method returns without
            // waiting.
            Task.Run(() =>
            {
                return PostDataVersion(endAccounts, "ENDACCOUNT_VERSION");
            }
          );
        }

        /// <summary>
        /// Same grouping over EndAccountNew records as PostEndAccountNewDate, but the result is
        /// sent under INSPECTION_VERSION.
        /// </summary>
        public static void PostInspectionsNewDate(List<EndAccountNew> list_Inspection)
        {
            // Groups by the three codes and keeps the latest ENDDATE per machine.
            var listinspections = (from t in list_Inspection
                                   group t by new
                                   {
                                       t.SERVERPARTCODE,
                                       t.SHOPCODE,
                                       t.MACHINECODE
                                   } into grp
                                   select
                                       new
                                       {
                                           grp.Key.SERVERPARTCODE,
                                           grp.Key.SHOPCODE,
                                           grp.Key.MACHINECODE,
                                           ENDDATE = grp.Max(t => t.ENDDATE)
                                       }
                 ).ToList();
            string inspections = "";
            foreach (var p in listinspections.ToList())
            {
                inspections = inspections + p.SERVERPARTCODE + "," + p.SHOPCODE + "," + p.MACHINECODE + "," + p.ENDDATE + "|";
            }
            inspections = inspections.Trim('|');
            // The post is started in the background and its result is discarded.
            Task.Run(() =>
            {
                return PostDataVersion(inspections, "INSPECTION_VERSION");
            }
            );
        }

        /// <summary>
        /// Prepares a code for placing between single quotes in the SQL text built by the
        /// commodity-sale methods.
        /// </summary>
        private static string QuoteSqlValue(string value)
        {
            // Each apostrophe is doubled, so O'K becomes O''K. A null input stays null, and
            // concatenation then adds nothing between the quotes.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
