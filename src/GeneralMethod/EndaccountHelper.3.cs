/*
 * Builds read models for a retail settlement (尾款) record from several database tables.
 * GetEndaccountDetail loads one ENDACCOUNT row inside the caller's transaction and copies its
 * fields into an EndaccountDetailModel. Where the row's own data is not enough, it runs further
 * queries: a shop lookup, cashier names, an audit supplement, cigarette type options, audit
 * records and operation logs. The SERVERPARTSHOP object from the early lookup is reused by the
 * later cigarette and transfer-type steps, so that lookup has to run first. GetEndaccountSaleInfo
 * sums commodity sale counts and amounts for one machine at one end time, and gives zeros when the
 * query throws.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 尾款（零售结算）辅助对象类
    /// </summary>
    public partial class EndaccountHelper
    {
        /// <summary>
        /// 查询尾款（零售结算）详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="EndaccountId"></param>
        /// <returns></returns>
        public static EndaccountDetailModel GetEndaccountDetail(Transaction transaction, int EndaccountId)
        {
            // The model is returned even when no row matches, so callers get default field values
            // rather than null.
            EndaccountDetailModel model = new EndaccountDetailModel();
            ENDACCOUNT endAccount = new ENDACCOUNT(transaction);
            endAccount.ENDACCOUNT_ID = EndaccountId;
            // Select loads the row for the id set on the line above. When it returns false, every
            // mapping step is skipped and the empty model is returned.
            if (endAccount.Select())
            {
                model.Endaccount_Id = endAccount.ENDACCOUNT_ID;
                model.Serverpart_Id = endAccount.SERVERPART_ID;
                model.Serverpart_Code = endAccount.SERVERPARTCODE;
                model.Serverpart_Name = endAccount.SERVERPART_NAME;
                model.ServerpartShop_Code = endAccount.SHOPCODE;
                model.ServerpartShop_Name = endAccount.SHOPNAME;

                #region 根据编码查询网点营业厅ID
                // Declared outside the shop-code check because the cigarette and transfer-type
                // blocks read it later. When SHOPCODE is blank, no search runs and those blocks
                // see an object with no search result.
                SERVERPARTSHOP serverPartShop = new SERVERPARTSHOP(transaction);
                if (!string.IsNullOrWhiteSpace(endAccount.SHOPCODE))
                {
                    serverPartShop.AddSearchParameter("SERVERPART_ID", model.Serverpart_Id);
                    serverPartShop.AddSearchParameter("SHOPCODE", model.ServerpartShop_Code);
                    // ServerpartShop_Id is set only when a shop with this serverpart id and shop
                    // code is found.
                    if (serverPartShop.Search())
                    {
                        model.ServerpartShop_Id = serverPartShop.SERVERPARTSHOP_ID;
                    }
                }
                #endregion

                model.Endaccount_StartDate = endAccount.ENDACCOUNT_STARTDATE.ToString();
                model.Endaccount_EndDate = endAccount.ENDACCOUNT_DATE.ToString();
                // Keeps only the text before the first space, dropping the time part of the
                // statistics date.
                model.Statistics_Date = endAccount.STATISTICS_DATE.TryParseToString().Split(' ')[0];
                model.MachineCode = endAccount.MACHINECODE;
                model.Cashier_Name = endAccount.CASHIER_NAME;
                #region 旧数据收银员为空的情况
                // For rows with no stored cashier, collects the distinct cashier names from
                // T_PERSONSELL for the same serverpart, shop and machine whose sell period lies
                // inside the settlement's start and end. Single quotes are doubled before the
                // values are placed in SQL literals. The dates rely on their default ToString text
                // matching the YYYY/MM/DD HH24:MI:SS mask.
                if (string.IsNullOrEmpty(model.Cashier_Name))
                {
                    var sql = string.Format(@"SELECT 
                            WM_CONCAT(DISTINCT CASHIER_NAME) 
                        FROM 
                            HIGHWAY_SELLDATA.T_PERSONSELL 
                        WHERE 
                            SERVERPART_ID = {0} AND SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND 
                            SELL_STARTDATE >= TO_DATE('{3}','YYYY/MM/DD HH24:MI:SS') AND 
                            SELL_ENDDATE <= TO_DATE('{4}','YYYY/MM/DD HH24:MI:SS')", endAccount.SERVERPART_ID, endAccount.SHOPCODE?.Replace("'", "''"), endAccount.MACHINECODE?.Replace("'", "''"), endAccount.ENDACCOUNT_STARTDATE, endAccount.ENDACCOUNT_DATE);
                    var rst = endAccount.ExecuteDataTable(sql);
                    if (rst.Rows.Count > 0)
                    {
                        // WM_CONCAT joins the names with commas. An aggregate with no matching
                        // rows still returns one row holding DB null, which ToString turns into an
                        // empty string.
                        model.Cashier_Name = rst.Rows[0][0].ToString();
                    }
                }
                #endregion
                model.Checkout_Name = endAccount.WORKER_NAME;
                // Every amount below passes 0 as the fallback to TryParseToDecimal.
                model.Ticket_Count = endAccount.TICKETCOUNT.TryParseToDecimal(0);
                model.TotalSell_Amount = endAccount.TOTALSELLAMOUNT.TryParseToDecimal(0);
                model.TotalOff_Amount = endAccount.TOTALOFFAMOUNT.TryParseToDecimal(0);
                model.Revenue_Amount = endAccount.CASHPAY.TryParseToDecimal(0);
                model.Payment_Amount = endAccount.CASHPAY_DOWNLORD.TryParseToDecimal(0);//设备操作员登入的备用金
                model.Difference_Amount = endAccount.DIFFERENT_PRICE.TryParseToDecimal(0);
                model.Cash_Amount = endAccount.CASH.TryParseToDecimal(0);
                // Mobile pay is the sum of the two fields also reported separately as WeChat and
                // Alipay. For example, TICKETBILL 30 and OTHERPAY 20 give 50.
                model.MobilePay_Amount = endAccount.TICKETBILL.TryParseToDecimal(0) + endAccount.OTHERPAY.TryParseToDecimal(0);
                model.WeChat_Amount = endAccount.TICKETBILL.TryParseToDecimal(0);
                model.Alipay_Amount = endAccount.OTHERPAY.TryParseToDecimal(0);
                // Other pay sums the cost bill, VIP card and credit card fields, which are also
                // reported one by one below. For example, 10 + 5 + 0 gives 15.
                model.OtherPay_Amount = endAccount.COSTBILL.TryParseToDecimal(0) + endAccount.VIPPERSON.TryParseToDecimal(0) + endAccount.CREDITCARD.TryParseToDecimal(0);
                model.VIPCard_Amount = endAccount.VIPPERSON.TryParseToDecimal(0);
                model.CreditCard_Amount = endAccount.CREDITCARD.TryParseToDecimal(0);
                model.CostBill_Amount = endAccount.COSTBILL.TryParseToDecimal(0);
                model.Correct_TotalAmount = endAccount.CORRECT_AMOUNT.TryParseToDecimal(0);
                model.Correct_CashAmount = endAccount.CASH_CORRECT.TryParseToDecimal(0);
                model.Correct_MobilePayAmount = endAccount.MOBILE_CORRECT.TryParseToDecimal(0);
                model.Correct_Account = endAccount.SALE_CORRECT.TryParseToDecimal(0);
                model.Description_Staff = endAccount.DESCRIPTION_STAFF;
                model.Description_Info = endAccount.DIFFERENCE_REASON;
                model.Description_Date = endAccount.DESCRIPTION_DATE.TryParseToString();
                model.Approved_Staff = endAccount.APPROVE_STAFF;
                model.Approved_Info = endAccount.APPROVED_INFO;
                model.Approved_Date = endAccount.APPROVE_DATE.TryParseToString();
                // ENDACCOUNT_DESC is read as pipe-separated staff|date|info. Segment 1 is the date
                // and segment 2 is the info, so the text must have at least three segments.
                if (!string.IsNullOrWhiteSpace(endAccount.ENDACCOUNT_DESC))
                {
                    model.Review_Staff = endAccount.ENDACCOUNT_DESC.Split('|')[0];
                    model.Review_Info = endAccount.ENDACCOUNT_DESC.Split('|')[2];
                    model.Review_Date = endAccount.ENDACCOUNT_DESC.Split('|')[1];
                }

                #region 稽核清点补款
                // Finds the supplement by serverpart id, with the encrypted settlement id as
                // TICKETCODE. Only the first row's CHECK_SUPPLEMENT is used. With no match,
                // Check_Replenish keeps its default.
                var strSql = "SELECT * FROM HIGHWAY_SELLDATA.V_SUPPLEMENT WHERE SERVERPART_ID = " + endAccount.SERVERPART_ID + " AND TICKETCODE = '" + endAccount.ENDACCOUNT_ID_Encrypt?.Replace("'", "''") + "'";
                var rstT1 = endAccount.ExecuteDataTable(strSql);
                if (rstT1.Rows.Count > 0)
                {
                    model.Check_Replenish = rstT1.Rows[0]["CHECK_SUPPLEMENT"].TryParseToDecimal(0);
                }
                #endregion

                #region 可选卷烟类型
                COMMODITYTYPE commodityTy = new COMMODITYTYPE(transaction);
                // Returns the comma-joined codes and ids of the province's cigarette commodity
                // types. PROVINCE_CODE is inserted unquoted as a number. An empty first column
                // means the province has none, and the cigarette option is then hidden.
                var TypeSql = "SELECT WM_CONCAT(COMMODITYTYPE_CODE),WM_CONCAT(COMMODITYTYPE_ID) FROM T_COMMODITYTYPE WHERE PROVINCE_ID = " + endAccount.PROVINCE_CODE + " AND CIGARETTE_TYPE = 1";
                var rstT = commodityTy.ExecuteDataTable(TypeSql);
                if (rstT.Rows.Count > 0 && rstT.Rows[0][0].ToString() != "")
                {
                    model.CigaretteType = rstT.Rows[0][0].ToString();
                    model.CigaretteTypeIds = rstT.Rows[0][1].ToString();
                    // A CIGARETTE_STATE of 0 hides cigarettes. Null with a shop code lets the
                    // shop's trade decide. Any other value shows them. Null without a shop code,
                    // or with no shop found, leaves ShowCigarette at its default.
                    if (endAccount.CIGARETTE_STATE == 0)
                    {
                        model.ShowCigarette = false;
                    }
                    else if (endAccount.CIGARETTE_STATE == null && !string.IsNullOrWhiteSpace(endAccount.SHOPCODE))
                    {
                        if (serverPartShop.PropertyObject != null && serverPartShop.SERVERPARTSHOP_ID != null)
                        {
                            // Hidden when the configured trade list is blank, or when the shop has
                            // a trade that the list does not contain. Shown when the shop trade is
                            // blank or appears in the list. Contains is a substring test on the
                            // configured string.
                            if (string.IsNullOrWhiteSpace(AppSettings.CigaretteTrade) || (!string.IsNullOrWhiteSpace(serverPartShop.SHOPTRADE) && !AppSettings.CigaretteTrade.Contains(serverPartShop.SHOPTRADE)))
                            {
                                model.ShowCigarette = false;
                            }
                            else
                            {
                                model.ShowCigarette = true;
                            }
                        }
                    }
                    else
                    {
                        model.ShowCigarette = true;
                    }
                }
                else
                {
                    //全省不可选择卷烟
                    model.ShowCigarette = false;
                }
                #endregion

                // Plain nullable casts: unlike the amounts above, these fields have no 0 fallback,
                // so a missing value stays null.
                model.SaleCorrect_Count = (decimal?)endAccount.SELLCOUNT;
                model.SaleCorrect_Amount = (decimal?)endAccount.FACTAMOUNT;
                model.SellCount_Sale = (decimal?)endAccount.SELLCOUNT_SALE;
                model.FactAmount_Sale = (decimal?)endAccount.FACTAMOUNT_SALE;
                model.SellCount_Cigarette = (decimal?)endAccount.SELLCOUNT_CIGARETTE;
                model.FactAmount_Cigarette = (decimal?)endAccount.FACTAMOUNT_CIGARETTE;
                model.TicketCount_Mobilepayment = (decimal?)endAccount.TICKET_COUNT;
                model.FactAmount_Mobilepayment = (decimal?)endAccount.FACT_AMOUNT;
                #region 尾款状态
                //标记状态(0:待处理 1:已标记 2:待复核 3:复核通过 4:不通过)
                if (endAccount.TREATMENT_MARK < 2)
                {
                    if (string.IsNullOrWhiteSpace(endAccount.CHECK_INFO))
                    {
                        model.Treatment_MarkState = 0;
                    }
                    else
                    {
                        model.Treatment_MarkState = 1;
                    }
                }
                else if (endAccount.REVIEW_STATE == 2)
                {
                    model.Treatment_MarkState = 4;
                }
                else if (endAccount.REVIEW_STATE == 1)
                {
                    model.Treatment_MarkState = 3;
                }
                else
                {
                    model.Treatment_MarkState = 2;
                }
                #endregion

                //尾款状态
                model.Endaccount_State = endAccount.VALID.TryParseToInt(0);
                #region 审计次数
                // An AUDIT_STATE of 0 sets the count to 0 and loads no audit list. Otherwise the
                // list is matched by serverpart, shop and machine codes plus the start date, and
                // 稽核补录 entries are left out.
                if (endAccount.AUDIT_STATE == 0)
                {
                    model.Audit_Count = 0;
                }
                else
                {
                    model.AuditInfoList = Audit.GetAuditList(transaction, endAccount.SERVERPARTCODE, endAccount.SHOPCODE, endAccount.MACHINECODE, endAccount.ENDACCOUNT_STARTDATE.ToString()).Where(o => o.Audit_Type != "稽核补录").ToList();
                    foreach (var item in model.AuditInfoList)
                    {
                        // Builds a de-duplicated, comma-separated auditor list. Wrapping both
                        // sides in commas makes only whole names match. For example, with "A,B"
                        // already present, adding "A" is skipped but "AB" is appended.
                        if (string.IsNullOrWhiteSpace(model.Auditor_Name) || !("," + model.Auditor_Name + ",").Contains("," + item.Check_Staff + ","))
                        {
                            model.Auditor_Name += (string.IsNullOrWhiteSpace(model.Auditor_Name) ? "" : ",") + item.Check_Staff;
                        }
                    }
                    // A stored CHECK_COUNT takes precedence; otherwise the count is the number of
                    // filtered audit records.
                    if (endAccount.CHECK_COUNT == null)
                    {
                        model.Audit_Count = model.AuditInfoList.Count;
                    }
                    else
                    {
                        model.Audit_Count = endAccount.CHECK_COUNT.Value;
                    }
                }
                #endregion

                #region 业务流程类型
                // The same business flow type is set for every settlement detail.
                model.BusinessLogType = 100000;
                #endregion

                #region 从系统配置取码信息传输方式、是否与销售数据关联
                // The transfer and in-sales settings are taken from the shop only when the earlier
                // lookup found one.
                if (serverPartShop.PropertyObject != null && serverPartShop.SERVERPARTSHOP_ID != null)
                {
                    model.Transfer_Type = serverPartShop.TRANSFER_TYPE.TryParseToInt(0);
                    model.InSalesType = serverPartShop.INSALES_TYPE.TryParseToInt(0);
                }
                #endregion
                #region 取码信息传输方式
                // Runs after the shop settings, so a 【扫码】 or 【接口】 marker in the checkout name
                // overrides the shop's transfer type with 1 or 2.
                if (!string.IsNullOrWhiteSpace(model.Checkout_Name))
                {
                    if (model.Checkout_Name.Contains("【扫码】"))
                    {
                        model.Transfer_Type = 1;
                    }
                    else if (model.Checkout_Name.Contains("【接口】"))
                    {
                        model.Transfer_Type = 2;
                    }
                }
                #endregion

                // Fetches this settlement's operation logs of types 3000 to 3004 in one page of up
                // to 9999 entries, ordered by OPERATE_DATE.
                SearchModel<OPERATELOGModel> searchModel = new SearchModel<OPERATELOGModel> { SearchParameter = new OPERATELOGModel { OPERATELOG_TYPES = "3000,3001,3002,3003,3004", MODULE_ID = endAccount.ENDACCOUNT_ID }, PageIndex = 1, PageSize = 9999, SortStr = "OPERATE_DATE" };
                model.OPERATELOGList = OPERATELOGHelper.GetOPERATELOGList(transaction, searchModel);
            }
            return model;
        }

        /// <summary>
        /// 获取尾款销售信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="ShopCode"></param>
        /// <param name="MachineCode"></param>
        /// <param name="EndaccountDate">结款日期（结束的时间）</param>
        /// <returns></returns>
        public static EndaccountSaleModel GetEndaccountSaleInfo(Transaction transaction, string ServerpartCode, string ShopCode, string MachineCode, string EndaccountDate)
        {
            EndaccountSaleModel model = new EndaccountSaleModel();
            try
            {
                // Sums TOTALCOUNT and TOTALSELLAMOUNT over commodity sale rows whose ENDDATE
                // equals the given time exactly. NVL turns an empty match into 0. EndaccountDate
                // must fit the dash-style YYYY-MM-DD HH24:MI:SS mask.
                var sql = string.Format(@"
                    SELECT  
                        NVL(SUM(TOTALCOUNT),0),NVL(SUM(TOTALSELLAMOUNT),0) 
                    FROM 
                        HIGHWAY_EXCHANGE.T_COMMODITYSALE A 
                    WHERE 
                        A.SERVERPARTCODE = '{0}' AND A.SHOPCODE = '{1}' AND A.MACHINECODE = '{2}' AND 
                        A.ENDDATE = TO_DATE('{3}','YYYY-MM-DD HH24:MI:SS')", ServerpartCode?.Replace("'", "''"), ShopCode?.Replace("'", "''"), MachineCode?.Replace("'", "''"), EndaccountDate?.Replace("'", "''"));
                var rst = new ENDACCOUNT(transaction).ExecuteDataTable(sql);
                // An aggregate without GROUP BY returns one row, so the usual path is the first
                // branch.
                if (rst.Rows.Count > 0)
                {
                    model.FactSaleCount = rst.Rows[0][0].TryParseToDecimal(0);
                    model.FactSaleAmount = rst.Rows[0][1].TryParseToDecimal(0);
                }
                else
                {
                    model.FactSaleCount = 0;
                    model.FactSaleAmount = 0;
                }

            }
            catch (System.Exception ex)
            {
                ex = ex ?? ex.InnerException;
                // After logging, zeros are returned, so callers see a failed query the same way as
                // a period with no sales.
                ErrorLogHelper.Write(ex);
                model.FactSaleCount = 0;
                model.FactSaleAmount = 0;
            }

            return model;
        }
    }
}
