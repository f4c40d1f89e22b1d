/*
 * Holds one summary row of cashier abnormalities for a store and machine over a checkout period:
 * the abnormality type, how many occurred and their total, beside the overall ticket count and
 * total. It has only auto-properties and no logic, and the nullable members read null when unset.
 */
using System;

namespace AlsaRen.Common.Model.Transfer
{
    public class AbnormalityAnalysis
    {
        #region Model成员

        /// <summary>
        /// The key is a non-nullable decimal, so an unset row has ID 0.
        /// </summary>
        public decimal ABNOEMALITYANALYSIS_ID{get;set;}         //主键          
        public string ABNOEMALITYANALYSIS_CODE{get;set;}         //编码          
        public decimal? PROVINCE_ID{get;set;}
        public string PROVINCE_CODE{get;set;}
        public string PROVINCE_NAME{get;set;}
        public decimal? SERVERPART_ID{get;set;}
        public string SERVERPART_CODE{get;set;}
        public string SERVERPART_NAME{get;set;}         //子场名称          
        public string BUSINESSTYPE{get;set;}         //门店类型 1：超市 2：农贸场 3：餐饮          
        public string BUSINESS_NAME{get;set;}
        public decimal? SERVERPARTSHOP_ID{get;set;}
        public string SHOPCODE{get;set;}
        public string SHOPNAME{get;set;}
        public string MACHINECODE{get;set;}         //上传的机器号          
        public DateTime? OPERATEDATE{get;set;}         //日期          
        /// <summary>
        /// Nothing checks that ENDACCOUNT_START is before ENDACCOUNT_END or that either falls on
        /// OPERATEDATE.
        /// </summary>
        public DateTime? ENDACCOUNT_START{get;set;}         //结账开始          
        public DateTime? ENDACCOUNT_END{get;set;}         //结账结束          
        public decimal? ABNOEMALITY_TYPE{get;set;}         //异常类型(0:正常/1:挂单(删除)/2:修改(次/一次)改价/5:退货/7:挂单(不删除)/8:取消订单/9:退款/10:整单修改(改价，折扣)/11:代金券总额大于0/12:代金券/双击延迟/13:当前时间小时大于19小于7/14:保留/15:空单扫描数量/16:不知道/17:结算时间小于3秒/18:未支付/19:预支付/20:预结算退款/21:撤消退单/24:预缴费/25:预缴费退款/26:会员折扣/27:系统功能及错误)          
        /// <summary>
        /// The counts and amounts are decimal?, so a missing figure stays null and has to be
        /// handled before summing.
        /// </summary>
        public decimal? ABNOEMALITY_COUNT{get;set;}         //异常数量          
        public decimal? ABNOEMALITY_TOTALCOUNT{get;set;}         //异常总金额          
        public decimal? TICKETCOUNT{get;set;}         //小票数          
        public decimal? TOTALCOUNT{get;set;}         //总金额          
        public string ABNOEMALITYANALYSIS_DESC{get;set;}         //报表          
        #endregion
    }
}
