/*
 * Holds one remote audit's detail row: its timing, its cash and price amounts, an error rate, and
 * the shop and task names they belong to. Every value-type member is nullable, so a missing value
 * reads as null rather than zero, and arithmetic on these members yields null when either side is
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 远程稽核详情
    /// </summary>
    public class RemoteAuditDetailModel
    {
        /// <summary>
        /// 时长
        /// </summary>
        [DataMember]
        public Decimal? StratTime
        {
            get;
            set;
        }

        /// <summary>
        /// 稽核完成时间
        /// </summary>
        [DataMember]
        public DateTime? CheckEndDate
        {
            get;
            set;
        }

        /// <summary>
        /// 现金
        /// </summary>
        [DataMember]
        public Decimal? Cash
        {
            get;
            set;
        }

        /// <summary>
        /// 隐藏价格
        /// </summary>
        [DataMember]
        public Decimal? DifferentPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 差错率
        /// </summary>
        [DataMember]
        public Decimal? ErrorRate
        {
            // Stored as given: nothing here derives it from Cash, DifferentPrice or any other
            // member, so it need not agree with them.
            get;
            set;
        }

        /// <summary>
        /// 开始稽核时间
        /// </summary>
        [DataMember]
        public DateTime? AuditTasksStartDate
        {
            // Both dates are nullable, so an elapsed time taken from CheckEndDate minus this start
            // is null whenever either one is unset.
            get;
            set;
        }

        /// <summary>
        /// 营服名称
        /// </summary>
        [DataMember]
        public string ServerpartName
        {
            get;
            set;
        }

        /// <summary>
        /// 厅店名称
        /// </summary>
        [DataMember]
        public string ShopName
        {
            get;
            set;
        }

        /// <summary>
        /// 稽核描述
        /// </summary>
        [DataMember]
        public string AuditTasksDesc
        {
            get;
            set;
        }

    }
}
