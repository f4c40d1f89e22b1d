using System;

namespace AlsaRen.Common.Model
{
    public class CommodityTypeExModel
    {
        /// <summary>
        /// 商品分类标识 
        /// </summary>
        public int CommodityType_ID
        {
            get;
            set;
        }
        /// <summary>
        /// 父级标识
        /// </summary>
        public int CommodityType_PID
        {
            // Not nullable, so a type whose parent was never set has PID 0.
            get;
            set;
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string CommodityType_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 编码
        /// </summary>
        public string CommodityType_Code
        {
            get;
            set;
        }
        /// <summary>
        /// 序号
        /// </summary>
        public int CommodityType_Index
        {
            get;
            set;
        }
        /// <summary>
        /// 状态 
        /// </summary>
        public int CommodityType_State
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

        /// <summary>
        /// Type(01:商品分类页面 02：休闲小食页面 03：吃常用页面 04：经济实惠页面 09：服务)
        /// </summary>
        public int DataType
        {
            // Stored as int, so the listed codes lose their leading zero: 01 arrives as 1 and 09
            // as 9.
            get;
            set;
        }
    }
}
