using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 通用Model名称值
    /// </summary>
    public partial class CommonModel
    {

        /// <summary>
        /// 名称
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public string value { get; set; }

    }

    /// <summary>
    /// 地区专用
    /// </summary>
    public class CommonPidModel
    {

        /// <summary>
        /// 名称
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public int? value { get; set; }

        /// <summary>
        /// 父ID
        /// </summary>
        public int? pid { get; set; }

        /// <summary>
        /// 当前级别
        /// </summary>
        public int? level { get; set; }

    }

    /// <summary>
    /// 类型专用
    /// </summary>
    public class CommonTypeModel
    {

        /// <summary>
        /// 名称
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public int? value { get; set; }

        /// <summary>
        /// 键
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public int? type { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string ico { get; set; }
    }

    /// <summary>
    /// 类型树
    /// </summary>
    public class CommonTypeTreeModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public int? value { get; set; }

        /// <summary>
        /// 键
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public int? type { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string ico { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 子节点 
        /// </summary>
        public List<CommonTypeModel> children { get; set; }
    }

    /// <summary>
    /// 名称根节点对象
    /// </summary>
    public partial class LabelValueModel
    {
        /// <summary>
        /// 图标
        /// </summary>
        public string ico { get; set; }

    }

    /// <summary>
    /// 通用对象
    /// </summary>
    public class CountAmountModel
    {
        /// <summary>
        /// 次数
        /// </summary>
        public decimal count { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal amount { get; set; }
    }

    /// <summary>
    /// 通用对比对象
    /// </summary>
    public class CommonCompareModel
    {

        /// <summary>
        /// 当前数据
        /// </summary>
        public decimal? curData { get; set; }
        /// <summary>
        /// 对比数据
        /// </summary>
        public decimal? compareData { get; set; }
        /// <summary>
        /// 增长数据
        /// </summary>
        public decimal? increaseData { get; set; }
        /// <summary>
        /// 增长比例
        /// </summary>
        public decimal? increaseRate { get; set; }

        /// <summary>
        /// 当前数据介绍
        /// </summary>
        public string curIntro { get; set; }
        /// <summary>
        /// 对比数据介绍
        /// </summary>
        public string compareIntro { get; set; }

    }

    /// <summary>
    /// 通用计算对象
    /// </summary>
    public class CommonCalcModel
    {

        /// <summary>
        /// 总数据
        /// </summary>
        public decimal? summaryData { get; set; }
        /// <summary>
        /// 最大数据
        /// </summary>
        public decimal? maxData { get; set; }
        /// <summary>
        /// 最小数据
        /// </summary>
        public decimal? minData { get; set; }
        /// <summary>
        /// 平均数据
        /// </summary>
        public decimal? avgData { get; set; }

    }

    /// <summary>
    /// 查询基础Model
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SearchModel<T>
    {
        /// <summary>
        /// 查询类型
        /// </summary>
        public Nullable<int> QueryType { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public T SearchParameter { get; set; }

        /// <summary>
        /// 关键搜索字段
        /// </summary>
        public KeyWord keyWord { get; set; }

        /// <summary>
        /// 页码
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// 页条数
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// 排序字符
        /// </summary>
        public string SortStr { get; set; }

        /// <summary>
        /// 是否显示全部权限内景区数据默认否
        /// </summary>
        public Nullable<bool> ShowWholePower { get; set; }

        /// <summary>
        /// Like the rest of SearchModel&lt;T&gt;, this takes no default and no check. PageIndex and
        /// PageSize are plain int, so an omitted value reads as 0 and cannot be told apart from an
        /// explicit 0. ShowWholePower stays null rather than false unless set, and this code stays
        /// null until assigned.
        /// </summary>
        public string Province_Code { get; set; }
    }

    /// <summary>
    /// 关键字
    /// </summary>
    public class KeyWord
    {
        /// <summary>
        /// 关键字
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 关键词
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// 景区身份-管理员统计
    /// </summary>
    [DataContract]
    public class PatternCountModel
    {
        /// <summary>
        /// Only the [DataMember] properties are serialized, under their own names, and the private
        /// fields are not. Null means no count was supplied, which stays distinct from a count of
        /// 0.
        /// </summary>
        private Nullable<int> _OwnerUnitCount;
        /// <summary>
        /// 业主单位数
        /// </summary>
        [DataMember]
        public Nullable<int> OwnerUnitCount
        {
            get { return _OwnerUnitCount; }
            set
            {
                // This is a lifted comparison, so null and 0 differ and assigning 0 over null
                // stores it. The test only skips storing an equal value, and nothing else runs on
                // set.
                if (_OwnerUnitCount != value)
                {
                    _OwnerUnitCount = value;
                }
            }
        }

        private Nullable<int> _SupplierCount;
        /// <summary>
        /// 供应商数
        /// </summary>
        [DataMember]
        public Nullable<int> SupplierCount
        {
            get { return _SupplierCount; }
            set
            {
                if (_SupplierCount != value)
                {
                    _SupplierCount = value;
                }
            }
        }

        private Nullable<int> _MerchantCount;
        /// <summary>
        /// 商户数
        /// </summary>
        [DataMember]
        public Nullable<int> MerchantCount
        {
            get { return _MerchantCount; }
            set
            {
                if (_MerchantCount != value)
                {
                    _MerchantCount = value;
                }
            }
        }

        /// <summary>
        /// The count is held as int?, so its largest value is 2,147,483,647. A total summed in int
        /// past that wraps to a negative number under the default unchecked arithmetic before it is
        /// stored here.
        /// </summary>
        private Nullable<int> _TouristCount;
        /// <summary>
        /// 游客数量
        /// </summary>
        [DataMember]
        public Nullable<int> TouristCount
        {
            get { return _TouristCount; }
            set
            {
                if (_TouristCount != value)
                {
                    _TouristCount = value;
                }
            }
        }

        /// <summary>
        /// The counts are independent of each other. Nothing here checks AdminCount against the
        /// other totals or rejects negative values.
        /// </summary>
        private Nullable<int> _AdminCount;
        /// <summary>
        /// 管理员数量
        /// </summary>
        [DataMember]
        public Nullable<int> AdminCount
        {
            get { return _AdminCount; }
            set
            {
                if (_AdminCount != value)
                {
                    _AdminCount = value;
                }
            }
        }

    }
}
