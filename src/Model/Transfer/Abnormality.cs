/*
 * Carries one abnormal cashier transaction as a plain set of auto-properties: where it happened
 * (province, sub-site, store, machine), which staff and sale it involved, when it happened, what
 * kind of abnormality it was, and the counts and amounts. It has no attributes or logic, and unset
 * nullable members read null.
 */
using System;

namespace AlsaRen.Common.Model.Transfer
{
    /// <summary>
    /// 收银异常流水 
    /// </summary>
    public class Abnormality
    {
        #region Model成员

        /// <summary>
        /// Non-nullable, so an unset key reads 0 rather than null, unlike the nullable IDs below.
        /// </summary>
        public decimal ABNORMALITY_ID{get;set;}         //主键          
        public string ABNORMALITY_CODE{get;set;}         //编码          
        public string ABNORMALITY_PCODE{get;set;}         //异常父编码          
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
        public string MANAGER_CODE{get;set;}         //员工号          
        public string SELLWORK_CODE{get;set;}         //销售单号          
        public DateTime? ABNORMALITY_TIME{get;set;}         //异常发生时间          
        public DateTime? ABNORMALITY_START{get;set;}         //结账开始          
        /// <summary>
        /// A decimal code, so comparisons need decimal values such as 5m or a cast. The listed
        /// codes skip 3, 4, 6, 22 and 23, and nothing here limits the value to the list.
        /// </summary>
        public decimal? ABNORMALITY_TYPE{get;set;}         //异常类型(0:正常/1:挂单(删除)/2:修改(次/一次)改价/5:退货/7:挂单(不删除)/8:取消订单/9:退款/10:整单修改(改价，折扣)/11:代金券总额大于0/12:代金券/双击延迟/13:当前时间小时大于19小于7/14:保留/15:空单扫描数量/16:不知道/17:结算时间小于3秒/18:未支付/19:预支付/20:预结算退款/21:撤消退单/24:预缴费/25:预缴费退款/26:会员折扣/27:系统功能及错误)          
        public string SERIAL_CODE{get;set;}         //POS流水号          
        public decimal? COMMODITY_ROWCOUNT{get;set;}         //商品种类数量          
        public decimal? COMMOTITY_COUNT{get;set;}         //商品数量          
        public decimal? TOTALAMOUNT{get;set;}         //金额          
        public decimal? ACTUALAMOUNT{get;set;}         //实付金额          
        public string ABNORMALITY_DESC{get;set;}         //报表          
        #endregion
    }
}
