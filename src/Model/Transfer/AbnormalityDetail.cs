/*
 * Holds one line item of an abnormal cashier transaction: location fields as in Abnormality, the
 * product with its quantity, price, discount and amount, a line number, a date and a revocation
 * state. ABNORMALITY_CODE has the same name and type as the code in Abnormality, but this class
 * does no lookup of its own. It is a plain set of auto-properties.
 */
using System;

namespace AlsaRen.Common.Model.Transfer
{
    public class AbnormalityDetail
    {
        #region Model成员

        public decimal ABNORMALITYDETIL_ID{get;set;}         //主键          
        public string ABNORMALITYDETIL_CODE{get;set;}         //编码          
        public string ABNORMALITY_CODE{get;set;}         //异常编码           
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
        /// <summary>
        /// COMMODITY_CODE and COMMODITY_BARCODE share the same comment but are separate strings,
        /// and the class does not fill one from the other.
        /// </summary>
        public string COMMODITY_CODE{get;set;}         //商品编码          
        public string COMMODITY_BARCODE{get;set;}         //商品编码          
        public string COMMODITY_TYPE{get;set;}         //商品类别          
        public string COMMODITY_NAME{get;set;}         //商品名称          
        public decimal? COMMODITY_COUNT{get;set;}         //商品数量          
        public decimal? COMMODITY_PRICE{get;set;}         //零售价          
        public decimal? TOTALDISCOUNT{get;set;}         //折扣          
        public decimal? TOTALAMOUNT{get;set;}         //金额          
        public decimal? LINENUM{get;set;}         //序号          
        public DateTime? OPERATEDATE{get;set;}         //日期          
        /// <summary>
        /// Uses its own 0 to 3 scale, separate from the ABNORMALITY_TYPE codes of Abnormality. It
        /// is a decimal? and is not range-checked.
        /// </summary>
        public decimal? ABNORMALITY_STATE{get;set;}         //撤销状态(0:正常/1:退货/2:价格修改/3:折扣修改)          
        public string ABNORMALITYDETILS_DESC{get;set;}         //报表          
        #endregion
    }
}
