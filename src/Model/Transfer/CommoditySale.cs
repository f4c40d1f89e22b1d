/*
 * Holds one row of a commodity sales report: a date range, sub-site, store and machine codes, the
 * product, its ticket count, quantity, sales amount and discount amount, and a fund flag. Each
 * property is a plain get/set over its own private field, with no checks or side effects. All
 * numeric members are non-nullable decimals, so an unset figure reads 0 and cannot be told apart
 * from a real zero. Only the two dates can be null.
 */
using System;

namespace AlsaRen.Common.Model.Transfer
{
    /// <summary>
    /// Model：商品销售报表 视图 
    /// </summary>
    public class CommoditySale
    {
        /// <summary>
        /// The backing fields are written only through their properties. Their defaults are 0 for
        /// the decimals and null for the strings and dates.
        /// </summary>
        private decimal _COMMODITYSALE_ID;
        private DateTime? _STARTDATE;
        private DateTime? _ENDDATE;
        /// <summary>
        /// Named without the underscore used by SERVERPART_CODE in the Abnormality classes, so code
        /// that pairs members by exact name across these models will not pair the two.
        /// </summary>
        private string _SERVERPARTCODE;
        private string _SHOPCODE;
        private string _COMMODITY_TYPE;
        private string _COMMODITY_CODE;
        private string _COMMODITY_NAME;
        private decimal _TICKETCOUNT;
        private decimal _TOTALCOUNT;
        private decimal _TOTALSELLAMOUNT;
        private decimal _TOTALOFFAMOUNT;
        /// <summary>
        /// A decimal holding the codes listed in its summary, so compare it with decimal values
        /// such as 2m. Nothing here rejects other values.
        /// </summary>
        private decimal _FLAG;
        private string _MACHINECODE;


        /// <summary>
        /// 主键
        /// </summary>
        public decimal COMMODITYSALE_ID
        {
            get { return _COMMODITYSALE_ID; }
            set
            {
                _COMMODITYSALE_ID = value;
            }
        }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? STARTDATE
        {
            get { return _STARTDATE; }
            set
            {
                _STARTDATE = value;
            }
        }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? ENDDATE
        {
            get { return _ENDDATE; }
            // Nothing requires ENDDATE to be set when STARTDATE is, or to be later than it.
            set
            {
                _ENDDATE = value;
            }
        }
        /// <summary>
        /// 子场编码
        /// </summary>
        public string SERVERPARTCODE
        {
            get { return _SERVERPARTCODE; }
            set
            {
                _SERVERPARTCODE = value;
            }
        }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string SHOPCODE
        {
            get { return _SHOPCODE; }
            set
            {
                _SHOPCODE = value;
            }
        }
        /// <summary>
        /// 商品类别
        /// </summary>
        public string COMMODITY_TYPE
        {
            get { return _COMMODITY_TYPE; }
            set
            {
                _COMMODITY_TYPE = value;
            }
        }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string COMMODITY_CODE
        {
            get { return _COMMODITY_CODE; }
            set
            {
                _COMMODITY_CODE = value;
            }
        }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string COMMODITY_NAME
        {
            get { return _COMMODITY_NAME; }
            set
            {
                _COMMODITY_NAME = value;
            }
        }
        /// <summary>
        /// 商品销售小票张数
        /// </summary>
        public decimal TICKETCOUNT
        {
            get { return _TICKETCOUNT; }
            set
            {
                _TICKETCOUNT = value;
            }
        }
        /// <summary>
        /// 商品累计销售数量
        /// </summary>
        public decimal TOTALCOUNT
        {
            get { return _TOTALCOUNT; }
            set
            {
                _TOTALCOUNT = value;
            }
        }
        /// <summary>
        /// 商品累计销售金额
        /// </summary>
        public decimal TOTALSELLAMOUNT
        {
            get { return _TOTALSELLAMOUNT; }
            // TOTALSELLAMOUNT and TOTALOFFAMOUNT are independent. The class does not subtract one
            // from the other or compute any net figure.
            set
            {
                _TOTALSELLAMOUNT = value;
            }
        }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal TOTALOFFAMOUNT
        {
            get { return _TOTALOFFAMOUNT; }
            set
            {
                _TOTALOFFAMOUNT = value;
            }
        }
        /// <summary>
        /// 标示门店流水0,主场资金/1:子场资金 2:超市资金 3：餐饮资金
        /// </summary>
        public decimal FLAG
        {
            get { return _FLAG; }
            set
            {
                _FLAG = value;
            }
        }
        /// <summary>
        /// 上传的机器号
        /// </summary>
        public string MACHINECODE
        {
            get { return _MACHINECODE; }
            set
            {
                _MACHINECODE = value;
            }
        }
    }
}
