using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Plain class without serialization attributes. Non-nullable int and decimal fields read as 0
    /// when never set.
    /// </summary>
    public class CommodityExModel
    {
        /// <summary>
        /// 商品标识
        /// </summary>
        public int Commodity_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 商品类型
        /// </summary>
        public string Commodity_Type
        {
            get;
            set;
        }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string Commodity_Code
        {
            get;
            set;
        }
        /// <summary>
        ///商品条形码
        /// </summary>
        public string Commodity_Barcode
        {
            get;
            set;
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string Commodity_Name
        {
            get;
            set;
        }

        /// <summary>
        /// 商品规格
        /// </summary>
        public string Commodity_Rule
        {
            get;
            set;
        }

        /// <summary>
        /// 商品单位
        /// </summary>
        public string Commodity_Unit
        {
            get;
            set;
        }

        /// <summary>
        /// 英文缩写
        /// </summary>
        public string Commodity_EN
        {
            get;
            set;
        }


        /// <summary>
        /// 计量方式(0、条;1、称;2、卡纸;3、码;4、克)
        /// </summary>
        public int MeteringMethod
        {
            // An unset MeteringMethod is 0, which the list above maps to 条. A default object
            // therefore never carries "no method".
            get;
            set;
        }

        /// <summary>
        /// 是否可以改价（1：可 0：否）
        /// </summary>
        public int CanchangePrice
        {
            // 0 means the price cannot be changed, so that is the default when the field is not
            // set.
            get;
            set;
        }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal Commodity_RetailPrice
        {
            // decimal keeps prices exact: 0.1 + 0.2 gives exactly 0.3, which double does not.
            get;
            set;
        }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal Commodity_MemberPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 经营类型(0、自营商品1、第三方商品2、服务类商品9、内部兑换卷)
        /// </summary>
        public int Businesstype
        {
            // Codes jump from 2 to 9, and an unset value is 0, the first listed type.
            get;
            set;
        }

        /// <summary>
        /// 符号
        /// </summary>
        public string Commodity_Symbol
        {
            get;
            set;
        }

        /// <summary>
        /// 助记符
        /// </summary>
        public string Commodity_Hotkey
        {
            get;
            set;
        }

        /// <summary>
        /// 自定义类别标识
        /// </summary>
        public int? UserdefinedType_ID
        {
            // Nullable, unlike the other ids, so null leaves the custom category unset.
            get;
            set;
        }

        /// <summary>
        /// 自定义类别代码
        /// </summary>
        public string CommodityType_Code
        {
            get;
            set;
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int Commodity_State
        {
            get;
            set;
        }


        /// <summary>
        /// 录入日期
        /// </summary>
        public DateTime? Operate_Date
        {
            get;
            set;
        }
    }
}
