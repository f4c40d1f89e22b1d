/*
 * Reconciles a shop's daily till takings against the totals reported by its payment channels, and
 * builds a bank-account settlement report from those channels. BankAccountCompare works on one
 * shop, one machine and one date. It compares the till's daily closing amount with the channel
 * total, then writes or updates a business log entry keyed by a composite unique code. For the
 * report, GetBankAccountList queries each distinct merchant credential set of the chosen shops
 * through a channel-specific MobilePayHelper call and turns every returned daily figure into an
 * enriched row. GetBankAccountReport then nests those rows into a three-level tree. Every query
 * runs on the caller's Transaction, with caller values passed through SqlText or SqlIdList before
 * being placed into SQL text.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using HighWay = SuperMap.RealEstate.HighWay;
using SellData = SuperMap.RealEstate.HighWay.SellData;
using Coop = SuperMap.RealEstate.Coop;
using FrameWork = SuperMap.RealEstate.FrameWork;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helpers; every method receives the Transaction it should read and write
    /// through, so the caller owns commit and rollback.
    /// </summary>
    public class BankAccountHelper
    {
        #region  余额对账
        /// <summary>
        /// Does nothing when the shop isn't found, or when its merchant rows include channel 1010
        /// or 1012. Otherwise it fetches the channel total for AccountDate and compares it with the
        /// till's TICKETBILL plus OTHERPAY for that machine and date, logging the result under a
        /// unique code.
        /// </summary>
        public static void BankAccountCompare(Transaction transaction, string AccountDate, string ServerpartCode, string ShopCode, string MachineCode)
        {
            string sql;
            string desc;
            #region 读取商户信息
            HighWay.Storage.Business.SERVERPARTSHOP serverpartshop = new HighWay.Storage.Business.SERVERPARTSHOP(transaction);
            serverpartshop.AddSearchParameter("SERVERPART_CODE", ServerpartCode);
            serverpartshop.AddSearchParameter("SHOPCODE", ShopCode);
            // Search loads the matching shop into this object; its SERVERPART_NAME, SHOPNAME and
            // SHOPTRADE are read later when building log text.
            if (serverpartshop.Search())
            {
                string ids = "";
                // All merchant-code rows for this service area and shop, in any state, are read
                // here and narrowed below.
                DataTable dt = new Coop.Merchant.Business.BUSINESSSHOPCODE(transaction).FillDataTable("WHERE SERVERPART_CODE = '" + SqlText(ServerpartCode) + "' AND SERVERPARTSHOP_CODE = '" + SqlText(ShopCode) + "'");
                foreach (DataRow dr in dt.Rows)
                {
                    // Rows in state "0" count only if their OPERATE_DATE is later than
                    // AccountDate; rows in any other state always count.
                    if (dr["BUSINESSSHOPCODE_STATE"].ToString() == "0")
                    {
                        if (dr["OPERATE_DATE"].TryParseToDateTime() > AccountDate.TryParseToDateTime())
                        {
                            ids += (ids == "" ? "" : ",") + dr["BUSINESSSHOPCODE_ID"]?.ToString();
                        }
                    }
                    else
                    {
                        ids += (ids == "" ? "" : ",") + dr["BUSINESSSHOPCODE_ID"]?.ToString();
                    }

                }
                // When no row qualifies, ids stays empty and no filter is applied, so every row
                // read above goes on to the channel query.
                if (ids != "")
                {
                    // RowFilter plus ToTable yields a new table holding only the selected
                    // BUSINESSSHOPCODE_ID values, e.g. ids "5,9" keeps rows 5 and 9.
                    dt.DefaultView.RowFilter = "BUSINESSSHOPCODE_ID in (" + ids + ")";
                    dt = dt.DefaultView.ToTable();
                }

                #region  中行企业账户不参与自然日结账对账
                // A single row with channel 1010 or 1012 anywhere in the filtered set skips the
                // whole comparison, so no log is written for this shop and date.
                if (dt.Select("PAYMENT_CHANNEL in (1010,1012)").Length == 0)
                {
                    #region  读取通道返回金额
                    // Start and end are both AccountDate, so this is the one-day channel total
                    // summed over every statistics entry returned for the merchant rows in dt.
                    decimal amount = MobilePayHelper.GetTradeStatistics(transaction, AccountDate, AccountDate, dt).Sum(o => o.amount);
                    #endregion

                    #region 读取自然日结账数据库
                    // Reads the daily closing row whose ENDACCOUNT_STARTDATE equals AccountDate
                    // exactly; AccountDate must parse under the YYYY/MM/DD mask.
                    sql = String.Format(@"SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT_DAILY 
                        WHERE SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND 
                            ENDACCOUNT_STARTDATE = TO_DATE('{3}','YYYY/MM/DD')", SqlText(ServerpartCode), SqlText(ShopCode), SqlText(MachineCode), SqlText(AccountDate));
                    DataTable dt1 = new SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql, null);
                    // Key that ties a log entry to this shop, date and machine, e.g.
                    // ServerpartCode "A", ShopCode "B", machine "M" gives "A|B|<AccountDate>|M".
                    // It is matched textually later, so the same AccountDate spelling must be used
                    // on every run.
                    string uniquecode = ServerpartCode + "|" + ShopCode + "|" + AccountDate + "|" + MachineCode;
                    #region  自然日结账不存在
                    // With no daily row, a log is written only when the channel reports a non-zero
                    // amount; a zero amount leaves nothing to reconcile and nothing is recorded.
                    if (dt1.Rows.Count == 0)
                    {
                        if (amount != 0)
                        {
                            desc = serverpartshop.SERVERPART_NAME + serverpartshop.SHOPNAME + "【" + AccountDate + "】" + MachineCode + "：无自然日结账数据，通道返回金额：" + amount.ToString();
                            #region 对比记录保存
                            // DAILY_AMOUNT is left unset here because no till figure exists;
                            // BUSINESS_ID is 0 for the same reason.
                            var b = new HZQR.Common.Models.BusinessLogModel()
                            {
                                BUSINESSLOG_TYPE = 1,
                                BUSINESS_ID = 0,
                                TABLE_NAME = "T_ENDACCOUNT_DAILY",
                                OWNER_NAME = "HIGHWAY_SELLDATA",
                                BUSINESSLOG_CONTENT = desc,
                                DATA_CONSISTENCY = 0,
                                CHECK_STATE = 0,
                                UNIQUECODE = uniquecode,
                                CHECK_COUNT = 0,
                                SERVERPARTCODE = ServerpartCode,
                                SHOPCODE = ShopCode,
                                MACHINECODE = MachineCode,
                                BUSINESSTYPE = serverpartshop.SHOPTRADE.TryParseToInt(0),
                                CHANNEL_AMOUNT = (double)amount,
                                STATISTICS_DATE = DateTime.Parse(AccountDate).ToString("yyyyMMdd").TryParseToLong(0)
                            };
                            // Oracle date arithmetic makes "+ 1" the next midnight, so this picks
                            // closing records whose ENDACCOUNT_DATE falls anywhere within
                            // AccountDate's calendar day.
                            sql = String.Format(@"SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT 
                                WHERE SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND 
                                    ENDACCOUNT_DATE >= TO_DATE('{3}','YYYY/MM/DD') AND 
                                    ENDACCOUNT_DATE < TO_DATE('{3}','YYYY/MM/DD') + 1",
                                        SqlText(ServerpartCode), SqlText(ShopCode), SqlText(MachineCode), SqlText(AccountDate));
                            DataTable dt2 = new SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql, null);
                            if (dt2.Rows.Count > 0)
                            {
                                // Only the first returned row is linked; when several closings
                                // exist on that day, which one comes first depends on the
                                // database's unordered result.
                                b.ENDACCOUNT_ID = dt2.Rows[0]["ENDACCOUNT_ID"].TryParseToInt(0);
                            }
                            // The log is written in the caller's transaction, so it is kept or
                            // discarded together with the caller's other work.
                            BusinessHelper.RecordBusinessLog(transaction, b);
                            #endregion

                            return;
                        }
                    }
                    #endregion
                    #region  自然日结账存在
                    else
                    {
                        // Only the first daily row is compared, even if several match the key.
                        DataRow dr1 = dt1.Rows[0];
                        // Finds earlier comparison logs for the same unique code, so repeated runs
                        // update them rather than adding duplicates.
                        DataTable dt3 = new FrameWork.Business.User(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_FRAMEWORK.T_BUSINESSLOG WHERE BUSINESSLOG_TYPE = 1 AND UNIQUECODE = '" + SqlText(uniquecode) + "'");
                        // The description shows both figures, e.g. TICKETBILL 800 plus OTHERPAY
                        // 200 gives a till amount of 1000, against a channel amount of 990.
                        desc = serverpartshop.SERVERPART_NAME + serverpartshop.SHOPNAME + "【" + AccountDate + "】" + MachineCode + "：收银机自然日金额："
                            + (dr1["TICKETBILL"].TryParseToDecimal() + dr1["OTHERPAY"].TryParseToDecimal()).ToString()
                            + "，通道返回金额：" + amount.ToString();

                        #region  金额不一致
                        // Exact decimal comparison, so any difference, even 0.01, counts as a
                        // mismatch; continuing the example, 1000 versus 990 takes this branch.
                        if (dr1["TICKETBILL"].TryParseToDecimal() + dr1["OTHERPAY"].TryParseToDecimal() != amount)
                        {
                            #region  无对比记录，生成新记录
                            // The first mismatch for this key creates a log with both amounts and
                            // the daily row's ENDACCOUNT_ID as BUSINESS_ID, then stops.
                            if (dt3.Rows.Count == 0)
                            {
                                var b = new HZQR.Common.Models.BusinessLogModel()
                                {
                                    BUSINESSLOG_TYPE = 1,
                                    BUSINESS_ID = dr1["ENDACCOUNT_ID"].TryParseToInt(0),
                                    TABLE_NAME = "T_ENDACCOUNT_DAILY",
                                    OWNER_NAME = "HIGHWAY_SELLDATA",
                                    BUSINESSLOG_CONTENT = desc,
                                    DATA_CONSISTENCY = 0,
                                    CHECK_STATE = 0,
                                    UNIQUECODE = uniquecode,
                                    CHECK_COUNT = 0,
                                    SERVERPARTCODE = ServerpartCode,
                                    SHOPCODE = ShopCode,
                                    MACHINECODE = MachineCode,
                                    BUSINESSTYPE = serverpartshop.SHOPTRADE.TryParseToInt(0),
                                    DAILY_AMOUNT = (double)(dr1["TICKETBILL"].TryParseToDecimal() + dr1["OTHERPAY"].TryParseToDecimal()),
                                    CHANNEL_AMOUNT = (double)amount,
                                    STATISTICS_DATE = DateTime.Parse(AccountDate).ToString("yyyyMMdd").TryParseToLong(0)
                                };
                                sql = String.Format(@"SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT 
                                    WHERE SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND 
                                        ENDACCOUNT_DATE >= TO_DATE('{3}','YYYY/MM/DD') AND 
                                        ENDACCOUNT_DATE < TO_DATE('{3}','YYYY/MM/DD') + 1",
                                    SqlText(ServerpartCode), SqlText(ShopCode), SqlText(MachineCode), SqlText(AccountDate));
                                DataTable dt2 = new SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql, null);
                                if (dt2.Rows.Count > 0)
                                {
                                    b.ENDACCOUNT_ID = dt2.Rows[0]["ENDACCOUNT_ID"].TryParseToInt(0);
                                }
                                BusinessHelper.RecordBusinessLog(transaction, b);
                                return;
                            }
                            #endregion

                            #region   有对比记录，更新对比记录
                            // In the mismatch case only logs still in CHECK_STATE "0" are
                            // refreshed; logs already in another state are left as they are.
                            foreach (DataRow dr3 in dt3.Rows)
                            {
                                if (dr3["CHECK_STATE"].ToString() == "0")
                                {
                                    #region  处理已自动生成，但没有结账流水ID的对账记录
                                    // An empty ENDACCOUNT_ID means the log was created before any
                                    // closing record existed for that day; the lookup below tries
                                    // to attach one now.
                                    if (string.IsNullOrWhiteSpace(dr3["ENDACCOUNT_ID"].ToString()))
                                    {
                                        sql = String.Format(@"SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT 
                                                WHERE SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND 
                                                    ENDACCOUNT_DATE >= TO_DATE('{3}','YYYY/MM/DD') AND 
                                                    ENDACCOUNT_DATE < TO_DATE('{3}','YYYY/MM/DD') + 1",
                                            SqlText(ServerpartCode), SqlText(ShopCode), SqlText(MachineCode), SqlText(AccountDate));
                                        DataTable dt2 = new SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql, null);
                                        if (dt2.Rows.Count > 0)
                                        {
                                            // Only the in-memory DataRow is changed; the value
                                            // reaches the database solely through the update call
                                            // that follows.
                                            dr3["ENDACCOUNT_ID"] = dt2.Rows[0]["ENDACCOUNT_ID"].TryParseToInt(0);
                                        }
                                    }
                                    #endregion

                                    // Rewrites the log's text, keeps both state flags at 0, and
                                    // stores the current till amount and any ENDACCOUNT_ID found.
                                    BusinessHelper.UpdateBusinessLogCheckState(transaction,
                                        dr3["BUSINESSLOG_ID"].TryParseToInt(0), desc, 0, 0,
                                        dr1["TICKETBILL"].TryParseToDecimal() + dr1["OTHERPAY"].TryParseToDecimal(), dr3["ENDACCOUNT_ID"].TryParseToInt(0));
                                }
                            }
                            #endregion
                        }
                        #endregion

                        #region  金额一致
                        else
                        {
                            // Amounts now agree; existing logs are closed, and when no log exists
                            // nothing is written, so a first run that matches leaves no trace.
                            if (dt3.Rows.Count > 0)
                            {
                                foreach (DataRow dr3 in dt3.Rows)
                                {
                                    #region  处理已自动生成，但没有结账流水ID的对账记录
                                    if (string.IsNullOrWhiteSpace(dr3["ENDACCOUNT_ID"].ToString()))
                                    {
                                        sql = String.Format(@"SELECT * FROM HIGHWAY_SELLDATA.T_ENDACCOUNT 
                                            WHERE SERVERPARTCODE = '{0}' AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND 
                                                ENDACCOUNT_DATE >= TO_DATE('{3}','YYYY/MM/DD') AND 
                                                ENDACCOUNT_DATE < TO_DATE('{3}','YYYY/MM/DD') + 1",
                                        SqlText(ServerpartCode), SqlText(ShopCode), SqlText(MachineCode), SqlText(AccountDate));
                                        DataTable dt2 = new SellData.Business.ENDACCOUNT(transaction).ExecuteDataTable(sql, null);
                                        if (dt2.Rows.Count > 0)
                                        {
                                            dr3["ENDACCOUNT_ID"] = dt2.Rows[0]["ENDACCOUNT_ID"].TryParseToInt(0);
                                        }
                                    }
                                    #endregion

                                    // Unlike the mismatch branch, every log for the key is updated
                                    // regardless of its current CHECK_STATE, with both flags set
                                    // to 1.
                                    BusinessHelper.UpdateBusinessLogCheckState(transaction,
                                        dr3["BUSINESSLOG_ID"].TryParseToInt(0), desc, 1, 1,
                                        dr1["TICKETBILL"].TryParseToDecimal() + dr1["OTHERPAY"].TryParseToDecimal(), dr3["ENDACCOUNT_ID"].TryParseToInt(0));
                                }
                            }
                        }
                        #endregion

                    }
                    #endregion
                    #endregion

                }
                #endregion

            }
            #endregion
        }
        #endregion

        #region 财务银行账户报表
        /// <summary>
        /// Builds a three-level tree from GetBankAccountList rows: service-area ids plus short shop
        /// name, then date newest first, then shop id list. Each node carries the summed amounts of
        /// its subtree and descriptive fields copied from the group's first row.
        /// </summary>
        public static List<NestingModel<BankAccountModel>> GetBankAccountReport(Transaction transaction, string StartDate, string EndDate, string ServerpartShopIds, string Payment_Channel)
        {
            List<NestingModel<BankAccountModel>> list = new List<NestingModel<BankAccountModel>>();
            List<BankAccountModel> alllist = GetBankAccountList(transaction, StartDate, EndDate, ServerpartShopIds, Payment_Channel);
            if (alllist.Count > 0)
            {
                // The top-level key joins Serverpart_IDS with ShopShort_Name, so rows from
                // different credential sets that share both values merge into one node.
                foreach (var shopGroup in alllist.GroupBy(o => new { Serverpart_IDS = o.Serverpart_IDS, ShopShort_Name = o.ShopShort_Name }))
                {
                    var l1 = new NestingModel<BankAccountModel>
                    {
                        node = new BankAccountModel()
                        {
                            Serverpart_IDS = shopGroup.Key.Serverpart_IDS,
                            Serverpart_Name = shopGroup.ToList()[0].Serverpart_Name,
                            ServerpartShop_Name = shopGroup.Key.ShopShort_Name,
                            Payment_Channel = shopGroup.ToList()[0].Payment_Channel,
                            Payment_Channel_Text = String.Join(",", shopGroup.Select(o => o.Payment_Channel_Text).Distinct()),
                            Bank_Name = shopGroup.ToList()[0].Bank_Name,
                            Bank_Account = shopGroup.ToList()[0].Bank_Account,
                            Bank_ICO = shopGroup.ToList()[0].Bank_ICO,
                            Reckoner_Name = shopGroup.ToList()[0].Reckoner_Name,
                            BusinessProject_Id = shopGroup.ToList()[0].BusinessProject_Id,
                            Daily_Amount = shopGroup.Sum(o => o.Daily_Amount),
                            Channel_Amount = shopGroup.Sum(o => o.Channel_Amount),
                            Variance_Amount = shopGroup.Sum(o => o.Variance_Amount),
                            Service_Charge = shopGroup.Sum(o => o.Service_Charge),
                            Account_Amount = shopGroup.Sum(o => o.Account_Amount),
                            Royalty_Amount = shopGroup.Sum(o => o.Royalty_Amount)
                        },
                        children = new List<NestingModel<BankAccountModel>>()
                    };
                    // Name fields are blanked when the group's first row has channel 1012; a group
                    // mixing channels is judged by that first row alone.
                    if (l1.node.Payment_Channel == 1012)
                    {
                        l1.node.Serverpart_Name = "";
                        l1.node.ServerpartShop_Name = "";
                        l1.node.ShopShort_Name = "";
                    }

                    #region  第二层
                    // Statistics_Date is a string, so ordering is by text; this is newest first
                    // only while every date uses the same year-first format.
                    foreach (var dateGroup in shopGroup.GroupBy(o => o.Statistics_Date).OrderByDescending(o => o.Key))
                    {
                        var l2 = new NestingModel<BankAccountModel>
                        {
                            node = new BankAccountModel()
                            {
                                Statistics_Date = dateGroup.Key,
                                Serverpart_IDS = dateGroup.ToList()[0].Serverpart_IDS,
                                Serverpart_Name = dateGroup.ToList()[0].Serverpart_Name,
                                ServerpartShop_IDS = String.Join(",", dateGroup.ToList().Select(o => o.ServerpartShop_IDS).Distinct()),
                                ServerpartShop_Name = shopGroup.Key.ShopShort_Name,
                                Payment_Channel = dateGroup.ToList()[0].Payment_Channel,
                                Payment_Channel_Text = dateGroup.ToList()[0].Payment_Channel_Text,
                                Bank_Name = dateGroup.ToList()[0].Bank_Name,
                                Bank_Account = dateGroup.ToList()[0].Bank_Account,
                                Bank_ICO = dateGroup.ToList()[0].Bank_ICO,
                                Reckoner_Name = dateGroup.ToList()[0].Reckoner_Name,
                                BusinessProject_Id = dateGroup.ToList()[0].BusinessProject_Id,
                                Daily_Amount = dateGroup.Sum(o => o.Daily_Amount),
                                Channel_Amount = dateGroup.Sum(o => o.Channel_Amount),
                                Variance_Amount = dateGroup.Sum(o => o.Variance_Amount),
                                Service_Charge = dateGroup.Sum(o => o.Service_Charge),
                                Account_Amount = dateGroup.Sum(o => o.Account_Amount),
                                Royalty_Amount = dateGroup.Sum(o => o.Royalty_Amount)
                            },
                            children = new List<NestingModel<BankAccountModel>>()
                        };
                        if (l2.node.Payment_Channel == 1012)
                        {
                            l2.node.Serverpart_Name = "";
                            l2.node.ServerpartShop_Name = "";
                            l2.node.ShopShort_Name = "";
                        }

                        #region  第三层
                        // Level three splits one date by the exact ServerpartShop_IDS string,
                        // which is the credential set's shop list, so each child is one credential
                        // set on that date.
                        foreach (var shopIdGroup in dateGroup.GroupBy(o => o.ServerpartShop_IDS))
                        {
                            var l3 = new NestingModel<BankAccountModel>
                            {
                                node = new BankAccountModel()
                                {
                                    Statistics_Date = dateGroup.Key,
                                    Serverpart_IDS = shopIdGroup.ToList()[0].Serverpart_IDS,
                                    Serverpart_Name = shopIdGroup.ToList()[0].Serverpart_Name,
                                    ServerpartShop_IDS = shopIdGroup.Key,
                                    ServerpartShop_Name = shopIdGroup.ToList()[0].ServerpartShop_Name,
                                    Payment_Channel = shopIdGroup.ToList()[0].Payment_Channel,
                                    Payment_Channel_Text = shopIdGroup.ToList()[0].Payment_Channel_Text,
                                    Bank_Name = shopIdGroup.ToList()[0].Bank_Name,
                                    Bank_Account = shopIdGroup.ToList()[0].Bank_Account,
                                    Bank_ICO = shopIdGroup.ToList()[0].Bank_ICO,
                                    Reckoner_Name = shopIdGroup.ToList()[0].Reckoner_Name,
                                    BusinessProject_Id = shopIdGroup.ToList()[0].BusinessProject_Id,
                                    Daily_Amount = shopIdGroup.Sum(o => o.Daily_Amount),
                                    Channel_Amount = shopIdGroup.Sum(o => o.Channel_Amount),
                                    Variance_Amount = shopIdGroup.Sum(o => o.Variance_Amount),
                                    Service_Charge = shopIdGroup.Sum(o => o.Service_Charge),
                                    Account_Amount = shopIdGroup.Sum(o => o.Account_Amount),
                                    Royalty_Amount = shopIdGroup.Sum(o => o.Royalty_Amount)
                                },
                                children = new List<NestingModel<BankAccountModel>>()
                            };
                            if (l3.node.Payment_Channel == 1012)
                            {
                                l3.node.Serverpart_Name = "";
                                l3.node.ServerpartShop_Name = "";
                                l3.node.ShopShort_Name = "";
                                // At this level channel 1012 also drops the business project link,
                                // in addition to the names.
                                l3.node.BusinessProject_Id = null;
                            }

                            l2.children.Add(l3);
                        }
                        #endregion
                        l1.children.Add(l2);
                    }
                    #endregion

                    list.Add(l1);
                }
            }

            return list;
        }
        /// <summary>
        /// Returns one row per credential set per day reported by its channel. Each row carries
        /// service-area and shop names, bank details and logo, the royalty already deducted from
        /// Account_Amount, and a business project id. An empty list comes back when no shop or
        /// merchant-code row matches.
        /// </summary>
        public static List<BankAccountModel> GetBankAccountList(Transaction transaction, string StartDate, string EndDate, string ServerpartShopIds, string Payment_Channel)
        {
            List<BankAccountModel> list = new List<BankAccountModel>();
            string sql;

            #region  读取商户店铺
            // SqlIdList keeps only digits and commas, e.g. "12, 34" becomes "12,34", so the id
            // list can sit inside IN ( ).
            DataTable ServerpartShopTable = new HighWay.Storage.Business.SERVERPARTSHOP(transaction).FillDataTable("WHERE SERVERPARTSHOP_ID IN (" + SqlIdList(ServerpartShopIds) + ")");


            #endregion
            if (ServerpartShopTable.Rows.Count > 0)
            {
                #region  KF商户订单点位分账备案表
                // Royalty totals per shop and yyyyMMdd date. The NULL STATISTICS_STATE column
                // gives each row a marker that is set later, once the royalty has been applied.
                sql = string.Format(@"SELECT 
                        SERVERPARTSHOP_ID,STATISTICS_DATE,SUM(ROYALTY_PRICE) AS ROYALTY_PRICE,
                        NULL AS STATISTICS_STATE 
                    FROM 
                        PLATFORM_DASHBOARD.T_MOBILEPAYSHARE 
                    WHERE 
                        MOBILEPAYSHARE_STATE = 1 AND 
                        SERVERPARTSHOP_ID IN ({0}) AND 
                        STATISTICS_DATE BETWEEN {1} AND {2} 
                    GROUP BY 
                        SERVERPARTSHOP_ID,STATISTICS_DATE", SqlIdList(ServerpartShopIds), DateTime.Parse(StartDate).ToString("yyyyMMdd"), DateTime.Parse(EndDate).ToString("yyyyMMdd"));
                DataTable MobilePayShareTable = new HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sql);

                #endregion

                #region  项目经营权
                // The LIKE wraps both sides in commas so whole ids match inside A's
                // comma-separated list, e.g. ",12,34," matches "%,34,%" but not "%,3,%".
                sql = string.Format(@"SELECT 
                        A.BUSINESSPROJECT_ID,B.SERVERPARTSHOP_ID,
                        CASE WHEN A.PROJECT_STARTDATE <= TO_DATE('{0}','YYYY/MM/DD') AND 
                            A.PROJECT_ENDDATE >= TO_DATE('{1}','YYYY/MM/DD') THEN 1 END AS CUR_STATE 
                    FROM 
                        CONTRACT_STORAGE.T_BUSINESSPROJECT A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    WHERE 
                        ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || B.SERVERPARTSHOP_ID || ',%' AND 
                        A.PROJECT_VALID = 1 AND B.SERVERPARTSHOP_ID IN ({2})",
                               SqlText(EndDate.Split(' ')[0]), SqlText(StartDate.Split(' ')[0]), SqlIdList(ServerpartShopIds));
                DataTable BusinessProjectTable = new HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
                #endregion

                #region  读取商户店铺缩写
                string businessshopcodes = "";
                foreach (DataRow dr in ServerpartShopTable.Rows)
                {
                    // Builds the concatenated service-area and shop codes, e.g. "A1,B2". The
                    // Replace below turns this into A1','B2, which inside ('{0}') becomes
                    // ('A1','B2').
                    businessshopcodes += (businessshopcodes == "" ? "" : ",") + dr["SERVERPART_CODE"]?.ToString() + dr["SHOPCODE"]?.ToString();
                }
                // Grouping with MAX(OPERATE_DATE) collapses repeated rows with identical
                // credentials, bank fields and state into one row per distinct combination.
                sql = string.Format(@"SELECT 
                        SERVERPART_CODE || SERVERPARTSHOP_CODE AS SERVERPARTSHOP_CODE,
                        SERVERPART_ID,SERVERPARTSHOP_ID,
                        BUSINESS_CODE,BUSINESS_KEY,BUSINESS_APPID,PAYMENT_CHANNEL,
                        BANK_NAME,BANK_ACCOUNT,RECKONER_NAME,BUSINESSSHOPCODE_STATE,
                        MAX(OPERATE_DATE) AS OPERATE_DATE 
                    FROM 
                        COOP_MERCHANT.T_BUSINESSSHOPCODE 
                    WHERE 
                        SERVERPART_CODE || SERVERPARTSHOP_CODE IN ('{0}'){1} 
                    GROUP BY 
                        SERVERPART_CODE || SERVERPARTSHOP_CODE,SERVERPART_ID,SERVERPARTSHOP_ID,
                        BUSINESS_CODE,BUSINESS_KEY,BUSINESS_APPID,PAYMENT_CHANNEL,BUSINESSSHOPCODE_STATE,
                        BANK_NAME,BANK_ACCOUNT,RECKONER_NAME",
                    businessshopcodes.Replace(",", "','"),
                    string.IsNullOrWhiteSpace(Payment_Channel) ? "" : " AND PAYMENT_CHANNEL IN (" + SqlIdList(Payment_Channel) + ")");

                DataTable dt = new Coop.Merchant.Business.BUSINESSSHOPCODE(transaction).ExecuteDataTable(sql);
                // The whole bank table is loaded once and used for logo lookups by bank name.
                DataTable dt2 = new Coop.Merchant.Business.BANK(transaction).FillDataTable("");
                #endregion

                if (dt.Rows.Count > 0)
                {
                    #region  统计汇总商户
                    // Distinct credential-plus-channel combinations, so each merchant account is
                    // queried from its channel once, however many shops share it.
                    DataTable dt1 = dt.DefaultView.ToTable(true, "BUSINESS_CODE", "BUSINESS_KEY", "BUSINESS_APPID", "PAYMENT_CHANNEL");
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        var statistics = new StatisticsData();
                        string business_code = dr1["BUSINESS_CODE"].ToString().Trim();
                        string business_key = dr1["BUSINESS_KEY"].ToString().Trim();
                        string business_appid = dr1["BUSINESS_APPID"].ToString().Trim();
                        string payment_channel = dr1["PAYMENT_CHANNEL"].ToString();
                        // Empty key, appid or channel values add no condition, so a blank
                        // BUSINESS_KEY matches rows with any key.
                        string search = "BUSINESS_CODE = '" + business_code + "'";
                        if (business_key != "")
                        {
                            search += " and BUSINESS_KEY = '" + business_key + "'";
                        }
                        if (business_appid != "")
                        {
                            search += " and BUSINESS_APPID = '" + business_appid + "'";
                        }
                        if (payment_channel != "")
                        {
                            search += " and PAYMENT_CHANNEL = '" + payment_channel + "'";
                        }
                        // The sort puts the highest BUSINESSSHOPCODE_STATE first, then the latest
                        // OPERATE_DATE, so dt3.Rows[0] supplies the bank name, account and
                        // reckoner for every row this combination produces.
                        DataRow[] dr2s = dt.Select(search, "BUSINESSSHOPCODE_STATE desc,OPERATE_DATE desc");
                        DataTable dt3 = dr2s.CopyToDataTable();
                        // Comma-joined concatenated shop codes of the combination, used by the
                        // query-based channel helpers.
                        string businessshopcode = CommonHelper.JoinStrFromDataTable(dt3, "SERVERPARTSHOP_CODE", ",", "");
                        // A failure in one combination is logged and the loop moves on; rows
                        // already added from earlier combinations stay in the list.
                        try
                        {
                            switch (payment_channel)
                            {
                                case "1007": //银联钱包
                                    statistics = MobilePayHelper.GetYLStatistics(statistics, StartDate, EndDate, business_code, business_key);
                                    break;
                                case "1005": //快外云
                                    {
                                        // The range is queried in windows of at most 31 days, with
                                        // both ends inclusive. Days 0 to 74 give windows 0–30,
                                        // 31–61 and 62–74; the loop stops once the start passes
                                        // EndDate.
                                        var periodStart = DateTime.Parse(StartDate);
                                        while (periodStart <= DateTime.Parse(EndDate))
                                        {
                                            var periodEnd = periodStart.AddDays(30) > DateTime.Parse(EndDate) ? DateTime.Parse(EndDate) : periodStart.AddDays(30);
                                            // A code may list several ids separated by ASCII or
                                            // full-width commas; each id is queried for every
                                            // window.
                                            if (business_code.Replace("，", ",").Contains(","))
                                            {
                                                foreach (string id in business_code.Replace("，", ",").Split(','))
                                                {
                                                    // The same statistics object is passed in and
                                                    // replaced by the return value, so each call
                                                    // receives the result of the previous one.
                                                    statistics = MobilePayHelper.GetLORSALIAStatistics(periodStart.ToShortDateString(), periodEnd.ToShortDateString(), id.Trim(), statistics);
                                                }
                                            }
                                            else
                                            {
                                                statistics = MobilePayHelper.GetLORSALIAStatistics(periodStart.ToShortDateString(), periodEnd.ToShortDateString(), business_code, statistics);
                                            }
                                            periodStart = periodStart.AddDays(31);
                                        }
                                    }
                                    break;
                                case "1009":
                                    // The helper receives the shop codes in quoted-list form; the
                                    // caller supplies the outer quotes, the same way as for
                                    // businessshopcodes above.
                                    statistics = MobilePayHelper.GetJHStatistics(transaction, statistics, StartDate, EndDate, businessshopcode.Replace(",", "','"), "");
                                    break;
                                case "1011":
                                    statistics = MobilePayHelper.GetGHStatistics(transaction, statistics, StartDate, EndDate, businessshopcode.Replace(",", "','"), "");
                                    break;
                                case "1012": //UPHICOO
                                    {
                                        // The merchant's appid, key and code from the row become
                                        // the client configuration for this channel's statistics
                                        // call.
                                        UphicooConfig config = new UphicooConfig(business_appid, business_key, business_code,
                                            "https://openapi.uphicoo.com", 5);
                                        statistics = MobilePayHelper.GetHKStatistics(business_code, config, statistics, StartDate, EndDate);
                                    }
                                    break;
                            }
                            // If a helper returns null, nothing is added for this combination;
                            // channel codes with no case keep the freshly created StatisticsData.
                            if (statistics != null)
                            {
                                foreach (TradeStatisticsData row1 in statistics.list)
                                {
                                    var model = new BankAccountModel()
                                    {
                                        Serverpart_IDS = CommonHelper.JoinStrFromDataTable(dt3, "SERVERPART_ID", ",", ""),
                                        ServerpartShop_IDS = CommonHelper.JoinStrFromDataTable(dt3, "SERVERPARTSHOP_ID", ",", ""),
                                        Statistics_Date = row1.date,
                                        Channel_Amount = row1.amount,
                                        Service_Charge = row1.fee,
                                        Account_Amount = row1.account_amount,
                                        Payment_Channel = short.Parse(payment_channel),
                                        Bank_Name = dt3.Rows[0]["BANK_NAME"].ToString(),
                                        Bank_Account = dt3.Rows[0]["BANK_ACCOUNT"].ToString(),
                                        Reckoner_Name = dt3.Rows[0]["RECKONER_NAME"].ToString(),
                                        Bank_ICO = AppSettings.BankICO,
                                        Serverpart_Name = "",
                                        ServerpartShop_Name = ""
                                    };
                                    // Service-area names are de-duplicated by the distinct view
                                    // and appended in SERVERPART_CODE order, comma-separated.
                                    foreach (var dr4 in ServerpartShopTable.DefaultView.ToTable(true, "SERVERPART_ID", "SERVERPART_NAME", "SERVERPART_CODE")
                                        .Select("SERVERPART_ID in (" + model.Serverpart_IDS + ")", "SERVERPART_CODE"))
                                    {
                                        model.Serverpart_Name += (model.Serverpart_Name == "" ? "" : ",") + dr4["SERVERPART_NAME"]?.ToString();
                                    }
                                    foreach (var dr5 in ServerpartShopTable.Select("SERVERPARTSHOP_ID in (" + model.ServerpartShop_IDS + ")",
                                        "SHOPREGION,SHOPTRADE,SHOPSHORTNAME,SHOPCODE"))
                                    {
                                        // Shop names are appended in region, trade, short-name and
                                        // code order.
                                        model.ServerpartShop_Name += (model.ServerpartShop_Name == "" ? "" : ",") + dr5["SHOPNAME"]?.ToString();

                                        if (dr5["SHOPSHORTNAME"].ToString() != "")
                                        {
                                            if (string.IsNullOrWhiteSpace(model.ShopShort_Name))
                                            {
                                                model.ShopShort_Name = dr5["SHOPSHORTNAME"].ToString();
                                            }
                                            else
                                            {
                                                // Wrapping both sides in commas checks for whole
                                                // entries, so "AB" is still added when only "A" is
                                                // present.
                                                if (!("," + model.ShopShort_Name + ",").Contains("," + dr5["SHOPSHORTNAME"]?.ToString() + ","))
                                                {
                                                    model.ShopShort_Name += "," + dr5["SHOPSHORTNAME"].ToString();
                                                }
                                            }
                                        }
                                    }
                                    #region  sheet2请款来源渠道 银行信息
                                    // Enum.GetName yields null when the channel value isn't a
                                    // defined PaymentChannelTypeEnum member.
                                    model.Payment_Channel_Text = Enum.GetName(typeof(PaymentChannelTypeEnum), model.Payment_Channel);
                                    if (!string.IsNullOrWhiteSpace(model.Bank_Name))
                                    {
                                        // A bank whose BANK_LOG is filled overrides the default
                                        // AppSettings.BankICO with the CoopMerchantUrls base plus
                                        // that path; otherwise the default stays.
                                        if (dt2.Select("BANK_NAME = '" + model.Bank_Name + "'").Length > 0)
                                        {
                                            var dr3 = dt2.Select("BANK_NAME = '" + model.Bank_Name + "'")[0];
                                            if (!string.IsNullOrWhiteSpace(dr3["BANK_LOG"].ToString()))
                                            {
                                                model.Bank_ICO = AppSettings.CoopMerchantUrls + dr3["BANK_LOG"].ToString();
                                            }
                                        }
                                    }
                                    #endregion
                                    #region  订单分账
                                    // Removing dashes turns a yyyy-MM-dd date into the numeric
                                    // yyyyMMdd form used in STATISTICS_DATE; only share rows not
                                    // yet applied are matched.
                                    search = "STATISTICS_STATE is null and SERVERPARTSHOP_ID in (" + model.ServerpartShop_IDS + ") and STATISTICS_DATE = " + model.Statistics_Date.Replace("-", "");
                                    // Compute returns DBNull when nothing matches, which
                                    // TryParseToDecimal turns into 0, so no deduction follows.
                                    model.Royalty_Amount = MobilePayShareTable.Compute("sum(ROYALTY_PRICE)", search).TryParseToDecimal();
                                    if (model.Royalty_Amount != 0)
                                    {
                                        foreach (DataRow dr2 in MobilePayShareTable.Select(search))
                                        {
                                            // Marking the rows stops another combination that
                                            // covers the same shop and date from deducting the
                                            // same royalty a second time.
                                            dr2["STATISTICS_STATE"] = 1;
                                        }
                                        // The net amount excludes the royalty, e.g. Account_Amount
                                        // 1000 with royalty 50 becomes 950.
                                        model.Account_Amount = model.Account_Amount - model.Royalty_Amount;
                                    }
                                    #endregion

                                    #region  商户当日所属项目经营权
                                    if (BusinessProjectTable.Rows.Count > 0)
                                    {
                                        search = "SERVERPARTSHOP_ID in (" + model.ServerpartShop_IDS + ")";
                                        // A project overlapping the report range is preferred;
                                        // otherwise any valid project of the shops is used; with
                                        // neither, BusinessProject_Id stays unset.
                                        if (BusinessProjectTable.Select(search + " and CUR_STATE = 1").Length > 0)
                                        {
                                            model.BusinessProject_Id = BusinessProjectTable.Select(search + " and CUR_STATE = 1")[0]["BUSINESSPROJECT_ID"].TryParseToInt(0);
                                        }
                                        else
                                        {
                                            if (BusinessProjectTable.Select(search).Length > 0)
                                            {
                                                model.BusinessProject_Id = BusinessProjectTable.Select(search)[0]["BUSINESSPROJECT_ID"].TryParseToInt(0);
                                            }

                                        }
                                    }
                                    #endregion

                                    list.Add(model);

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.WriteLog(ex);
                        }
                    }
                    #endregion


                }
            }


            return list;
        }
        #endregion

        #region 查询记录
        /// <summary>
        /// Reads the selected shops and their distinct merchant credential combinations, using the
        /// same code list and channel filter as GetBankAccountList.
        /// </summary>
        public static List<TradeDetailModel> GetTradeDetailList(Transaction transaction, string StartDate, string EndDate, string ServerpartShopIds, string Payment_Channel)
        {
            List<TradeDetailModel> list = new List<TradeDetailModel>();

            #region  读取商户店铺
            DataTable ServerpartShopTable = new HighWay.Storage.Business.SERVERPARTSHOP(transaction).FillDataTable("WHERE SERVERPARTSHOP_ID IN (" + SqlIdList(ServerpartShopIds) + ")");
            #endregion
            if (ServerpartShopTable.Rows.Count > 0)
            {
                #region  读取商户店铺缩写
                string businessshopcodes = "";
                foreach (DataRow dr in ServerpartShopTable.Rows)
                {
                    businessshopcodes += (businessshopcodes == "" ? "" : ",") + dr["SERVERPART_CODE"]?.ToString() + dr["SHOPCODE"]?.ToString();
                }
                // Only the credential columns are grouped, so each account and channel pair
                // appears once.
                string sql = string.Format(@"SELECT 
                        BUSINESS_CODE,BUSINESS_KEY,BUSINESS_APPID,PAYMENT_CHANNEL 
                    FROM 
                        COOP_MERCHANT.T_BUSINESSSHOPCODE 
                    WHERE 
                        SERVERPART_CODE || SERVERPARTSHOP_CODE IN ('{0}'){1} 
                    GROUP BY 
                        BUSINESS_CODE,BUSINESS_KEY,BUSINESS_APPID,PAYMENT_CHANNEL",
                    businessshopcodes.Replace(",", "','"),
                    string.IsNullOrWhiteSpace(Payment_Channel) ? "" : " AND PAYMENT_CHANNEL IN (" + SqlIdList(Payment_Channel) + ")");

                DataTable dt = new Coop.Merchant.Business.BUSINESSSHOPCODE(transaction).ExecuteDataTable(sql);
                #endregion

            }



            return list;
        }
        #endregion

        #region SQL取值
        /// <summary>
        /// Doubles single quotes so a value stays inside a quoted SQL literal, e.g. O'Neil becomes
        /// O''Neil; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Strips everything except digits and commas, e.g. "12, 34;x" becomes "12,34"; null stays
        /// null, and a string with no digits becomes empty.
        /// </summary>
        private static string SqlIdList(string value)
        {
            return value == null ? null : Regex.Replace(value, "[^0-9,]", "");
        }
        #endregion
    }
}
