/*
 * Holds one revenue comparison between the Project* figures and the Push* figures, each split into
 * four parts plus a total. The fields are non-nullable decimals, so a new instance reads 0
 * everywhere and an unset figure cannot be told from a real zero. Nothing sums the parts, so
 * ProjectRevenue and PushRevenue hold whatever the caller assigns. The class has no
 * [DataContract], so every public read/write property is serialized.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 流水对比统计模型
    /// </summary>
    public class RevenueCompareModel
    {
        /// <summary>
        /// 项目中转定案-合作
        /// </summary>
        private decimal _ProjectCoopRevenue;
        [DataMember]
        public decimal ProjectCoopRevenue
        {
            get { return _ProjectCoopRevenue; }
            // decimal != ignores scale, so assigning 5.00m over a stored 5.0m is skipped and the
            // old scale is kept.
            set { if (_ProjectCoopRevenue != value) { _ProjectCoopRevenue = value; } }
        }

        /// <summary>
        /// 项目中转定案-租赁
        /// </summary>
        private decimal _ProjectRentRevenue;
        [DataMember]
        public decimal ProjectRentRevenue
        {
            get { return _ProjectRentRevenue; }
            set { if (_ProjectRentRevenue != value) { _ProjectRentRevenue = value; } }
        }

        /// <summary>
        /// 项目中转定案-自营合作
        /// </summary>
        private decimal _ProjectSelfCoopRevenue;
        [DataMember]
        public decimal ProjectSelfCoopRevenue
        {
            get { return _ProjectSelfCoopRevenue; }
            set { if (_ProjectSelfCoopRevenue != value) { _ProjectSelfCoopRevenue = value; } }
        }

        /// <summary>
        /// 项目中转定案-自运营
        /// </summary>
        private decimal _ProjectSelfRevenue;
        [DataMember]
        public decimal ProjectSelfRevenue
        {
            get { return _ProjectSelfRevenue; }
            set { if (_ProjectSelfRevenue != value) { _ProjectSelfRevenue = value; } }
        }

        /// <summary>
        /// 项目中转定案-合计
        /// </summary>
        private decimal _ProjectRevenue;
        [DataMember]
        public decimal ProjectRevenue
        {
            get { return _ProjectRevenue; }
            // The total is not derived. For example, parts set to 10, 20, 30 and 40 leave this at
            // 0 until it is assigned 100 directly.
            set { if (_ProjectRevenue != value) { _ProjectRevenue = value; } }
        }

        /// <summary>
        /// 推送流水-合作
        /// </summary>
        private decimal _PushCoopRevenue;
        [DataMember]
        public decimal PushCoopRevenue
        {
            get { return _PushCoopRevenue; }
            set { if (_PushCoopRevenue != value) { _PushCoopRevenue = value; } }
        }

        /// <summary>
        /// 推送流水-租赁
        /// </summary>
        private decimal _PushRentRevenue;
        [DataMember]
        public decimal PushRentRevenue
        {
            get { return _PushRentRevenue; }
            set { if (_PushRentRevenue != value) { _PushRentRevenue = value; } }
        }

        /// <summary>
        /// 推送流水-自营合作
        /// </summary>
        private decimal _PushSelfCoopRevenue;
        [DataMember]
        public decimal PushSelfCoopRevenue
        {
            get { return _PushSelfCoopRevenue; }
            set { if (_PushSelfCoopRevenue != value) { _PushSelfCoopRevenue = value; } }
        }

        /// <summary>
        /// 推送流水-行业自运营
        /// </summary>
        private decimal _PushSelfRevenue;
        [DataMember]
        public decimal PushSelfRevenue
        {
            get { return _PushSelfRevenue; }
            set { if (_PushSelfRevenue != value) { _PushSelfRevenue = value; } }
        }

        /// <summary>
        /// 推送流水-合计
        /// </summary>
        private decimal _PushRevenue;
        [DataMember]
        public decimal PushRevenue
        {
            get { return _PushRevenue; }
            // This total is likewise independent of the four Push* parts, so a caller that changes
            // a part must also update it.
            set { if (_PushRevenue != value) { _PushRevenue = value; } }
        }

        /// <summary>
        /// 统计次数（拼接点位不需传递）
        /// </summary>
        [DataMember]
        public int ProjectCount { get; set; }
    }
}
