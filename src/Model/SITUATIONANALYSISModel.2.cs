/*
 * Holds one row of a service-area business analysis as a serialization data contract. It carries
 * identity, revenue by category, rank positions, lease amounts, shop counts, traffic with
 * last-year counterparts, project notes and a record date. Each value sits in a private nullable
 * field behind a public property whose setter stores the value only when it differs from the
 * current one. There is no validation or cross-field calculation, so every total, rate and rank is
 * exactly what the caller supplies.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// With [DataContract], DataContractSerializer writes only the [DataMember] properties below,
    /// under their own names. With no Order given, it writes them in alphabetical order. The
    /// private backing fields are not members and are never written directly, so renaming a
    /// property changes its serialized name, and a property added without [DataMember] stays out of
    /// the output.
    /// </summary>
    [DataContract]
    public class SITUATIONANALYSISModel
    {

        /// <summary>
        /// 表主键
        /// </summary>
        private Nullable<int> _SITUATIONANALYSIS_ID;
        /// <summary>
        /// 服务区ID
        /// </summary>
        private Nullable<int> _SERVERPART_ID;
        /// <summary>
        /// 服务区多选IDs   逗号分隔
        /// </summary>
        private String _SERVERPART_IDS;
        /// <summary>
        /// 服务区名称
        /// </summary>
        private String _SERVERPART_NAME;
        /// <summary>
        /// 服务区类型  1-省检中心  2- 省检中心车队 3- 地市检查中心 4- 地市检查中心车队 5- 省际出口 6- 收费站 7- 加油站 8- 养护点 9- 服务区 10- 宿舍楼 11- 其它 12- 无 100-高速公路营运分公司，101-复合式服务区，102-客车站点，103-车辆段，104-停车场经营业态 
        /// </summary>
        private Nullable<int> _SERVERPART_TYPE;
        /// <summary>
        /// 总收入金额
        /// </summary>
        private Nullable<double> _REVENUE_AMOUNT;
        /// <summary>
        /// 月销售收入,数据存储为万元
        /// </summary>
        private Nullable<decimal> _MONTHLY_REVENUE;
        /// <summary>
        /// 清明节总收入金额
        /// </summary>
        private Nullable<double> _HOLIDAY_AMOUNT;
        /// <summary>
        /// 占营运收入比率
        /// </summary>
        private Nullable<double> _HOLIDAY_RATE;
        /// <summary>
        /// 清明节排名
        /// </summary>
        private Nullable<short> _HOLIDAY_RANK;
        /// <summary>
        /// 月销售排名
        /// </summary>
        private Nullable<short> _MONTHLY_RANK;
        /// <summary>
        /// 自营（多种经营    加油站的收入和油款）
        /// </summary>
        private Nullable<decimal> _SELF_REVENUE;
        /// <summary>
        /// 便利店
        /// </summary>
        private Nullable<decimal> _MINIMART_REVENUE;
        /// <summary>
        /// 餐厅
        /// </summary>
        private Nullable<decimal> _RESTUARANT_REVENUE;
        /// <summary>
        /// 总收入排名
        /// </summary>
        private Nullable<short> _REVENUE_RANK;
        /// <summary>
        /// 便利店排名
        /// </summary>
        private Nullable<short> _MINIMART_RANK;
        /// <summary>
        /// 餐厅排名
        /// </summary>
        private Nullable<short> _RESTUARANT_RANK;
        /// <summary>
        /// 营位租赁金额
        /// </summary>
        private Nullable<double> _ACCOUNT_AMOUNT;
        /// <summary>
        /// 营位租赁金额（不含增值税
        /// </summary>
        private Nullable<double> _ACCOUNT_AMOUNTNOTAX;
        /// <summary>
        /// 营位租赁金额排名
        /// </summary>
        private Nullable<short> _ACCOUNT_TYPERANK;
        private Nullable<short> _ACCOUNT_RANK;
        /// <summary>
        /// 总商铺数
        /// </summary>
        private Nullable<int> _BUSINESS_SHOPCOUNT;
        /// <summary>
        /// 去年总商铺数
        /// </summary>
        private Nullable<int> _BUSINESS_SHOPCOUNT_LY;
        /// <summary>
        /// 客流量
        /// </summary>
        private Nullable<int> _SERVERPART_FLOW;
        /// <summary>
        /// 去年客流量
        /// </summary>
        private Nullable<int> _SERVERPART_FLOW_LY;
        /// <summary>
        /// 去年总收入金额
        /// </summary>
        private Nullable<double> _REVENUE_AMOUNT_LY;
        /// <summary>
        /// 去年营位租赁金额
        /// </summary>
        private Nullable<double> _ACCOUNT_AMOUNT_LY;
        /// <summary>
        /// 去年营位租赁金额（不含增值税）
        /// </summary>
        private Nullable<double> _ACCOUNT_AMOUNTNOTAX_LY;
        /// <summary>
        /// 本月新增经营项目
        /// </summary>
        private String _ADDED_PROJECT;
        /// <summary>
        /// 本月到期经营项目
        /// </summary>
        private String _DUE_PROJECT;
        /// <summary>
        /// 记录日期
        /// </summary>
        private Nullable<DateTime> _RECORD_DATE;
        /// <summary>
        /// 表主键
        /// </summary>
        [DataMember()]
        public Nullable<int> SITUATIONANALYSIS_ID
        {
            // Returns the stored value unchanged, and null means nothing was supplied. Since
            // EmitDefaultValue defaults to true, DataContractSerializer still writes a null as a
            // nil element rather than omitting it.
            get
            {
                return this._SITUATIONANALYSIS_ID;
            }

            set
            {
                // Lifted != on int? is false when both sides are null or both hold the same
                // number, so assigning null again or an equal ID leaves the field untouched.
                // Because nothing else runs on change, the result matches a plain assignment.
                if ((this._SITUATIONANALYSIS_ID != value))
                {
                    this._SITUATIONANALYSIS_ID = value;
                }
            }
        }
        /// <summary>
        /// 服务区ID
        /// </summary>
        [DataMember()]
        public Nullable<int> SERVERPART_ID
        {
            get
            {
                return this._SERVERPART_ID;
            }

            set
            {
                if ((this._SERVERPART_ID != value))
                {
                    this._SERVERPART_ID = value;
                }
            }
        }
        /// <summary>
        /// 服务区多选IDs   逗号分隔
        /// </summary>
        [DataMember()]
        public String SERVERPART_IDS
        {
            get
            {
                return this._SERVERPART_IDS;
            }

            set
            {
                // String != compares contents ordinally: "1,2" replacing "1,2" is skipped, while
                // "1, 2" counts as different and is stored. The list stays one raw string that is
                // never split or checked here, so spacing and empty entries pass through as given.
                if ((this._SERVERPART_IDS != value))
                {
                    this._SERVERPART_IDS = value;
                }
            }
        }
        /// <summary>
        /// 服务区名称
        /// </summary>
        [DataMember()]
        public String SERVERPART_NAME
        {
            get
            {
                return this._SERVERPART_NAME;
            }

            set
            {
                // Null and "" compare as different, so assigning "" over a null name stores the
                // empty string.
                if ((this._SERVERPART_NAME != value))
                {
                    this._SERVERPART_NAME = value;
                }
            }
        }
        /// <summary>
        /// 服务区类型  1-省检中心  2- 省检中心车队 3- 地市检查中心 4- 地市检查中心车队 5- 省际出口 6- 收费站 7- 加油站 8- 养护点 9- 服务区 10- 宿舍楼 11- 其它 12- 无 100-高速公路营运分公司，101-复合式服务区，102-客车站点，103-车辆段，104-停车场经营业态 
        /// </summary>
        [DataMember()]
        public Nullable<int> SERVERPART_TYPE
        {
            get
            {
                return this._SERVERPART_TYPE;
            }

            set
            {
                // Any int is accepted because nothing checks it against the listed codes. A value
                // such as 13 or -1 is stored as is.
                if ((this._SERVERPART_TYPE != value))
                {
                    this._SERVERPART_TYPE = value;
                }
            }
        }
        /// <summary>
        /// 总收入金额
        /// </summary>
        [DataMember()]
        public Nullable<double> REVENUE_AMOUNT
        {
            get
            {
                return this._REVENUE_AMOUNT;
            }

            set
            {
                // Because double.NaN != double.NaN is true, assigning NaN always writes the field.
                // By contrast, 0.0 and -0.0 compare equal, so assigning -0.0 over a stored 0.0
                // keeps the positive zero.
                if ((this._REVENUE_AMOUNT != value))
                {
                    this._REVENUE_AMOUNT = value;
                }
            }
        }
        /// <summary>
        /// 月销售收入,数据存储为万元
        /// </summary>
        [DataMember()]
        public Nullable<decimal> MONTHLY_REVENUE
        {
            // This is decimal while the amount fields are double, so arithmetic or comparison with
            // REVENUE_AMOUNT needs an explicit conversion. No conversion or unit scaling between
            // the fields happens here.
            get
            {
                return this._MONTHLY_REVENUE;
            }

            set
            {
                // Decimal equality ignores scale. With 12.0m stored, assigning 12.00m is skipped,
                // so the field keeps scale 1 and 12.0m.ToString() still gives "12.0".
                if ((this._MONTHLY_REVENUE != value))
                {
                    this._MONTHLY_REVENUE = value;
                }
            }
        }
        /// <summary>
        /// 清明节总收入金额
        /// </summary>
        [DataMember()]
        public Nullable<double> HOLIDAY_AMOUNT
        {
            get
            {
                return this._HOLIDAY_AMOUNT;
            }

            set
            {
                if ((this._HOLIDAY_AMOUNT != value))
                {
                    this._HOLIDAY_AMOUNT = value;
                }
            }
        }
        /// <summary>
        /// 占营运收入比率
        /// </summary>
        [DataMember()]
        public Nullable<double> HOLIDAY_RATE
        {
            get
            {
                return this._HOLIDAY_RATE;
            }

            set
            {
                // There is no range check: a fraction such as 0.25 and a percentage such as 25 are
                // both stored unchanged. Nothing here derives this rate from HOLIDAY_AMOUNT and
                // REVENUE_AMOUNT.
                if ((this._HOLIDAY_RATE != value))
                {
                    this._HOLIDAY_RATE = value;
                }
            }
        }
        /// <summary>
        /// 清明节排名
        /// </summary>
        [DataMember()]
        public Nullable<short> HOLIDAY_RANK
        {
            get
            {
                return this._HOLIDAY_RANK;
            }

            set
            {
                // Short holds ranks only up to 32767, so an int rank must be cast on assignment.
                // An unchecked cast of 40000 wraps to -25536, and that negative value would be
                // stored.
                if ((this._HOLIDAY_RANK != value))
                {
                    this._HOLIDAY_RANK = value;
                }
            }
        }
        /// <summary>
        /// 月销售排名
        /// </summary>
        [DataMember()]
        public Nullable<short> MONTHLY_RANK
        {
            get
            {
                return this._MONTHLY_RANK;
            }

            set
            {
                if ((this._MONTHLY_RANK != value))
                {
                    this._MONTHLY_RANK = value;
                }
            }
        }
        /// <summary>
        /// 自营（多种经营    加油站的收入和油款）
        /// </summary>
        [DataMember()]
        public Nullable<decimal> SELF_REVENUE
        {
            get
            {
                return this._SELF_REVENUE;
            }

            set
            {
                // Stored independently of MINIMART_REVENUE and RESTUARANT_REVENUE. The class never
                // sums or reconciles these category figures with each other or with
                // REVENUE_AMOUNT.
                if ((this._SELF_REVENUE != value))
                {
                    this._SELF_REVENUE = value;
                }
            }
        }
        /// <summary>
        /// 便利店
        /// </summary>
        [DataMember()]
        public Nullable<decimal> MINIMART_REVENUE
        {
            get
            {
                return this._MINIMART_REVENUE;
            }

            set
            {
                if ((this._MINIMART_REVENUE != value))
                {
                    this._MINIMART_REVENUE = value;
                }
            }
        }
        /// <summary>
        /// 餐厅
        /// </summary>
        [DataMember()]
        public Nullable<decimal> RESTUARANT_REVENUE
        {
            get
            {
                return this._RESTUARANT_REVENUE;
            }

            set
            {
                if ((this._RESTUARANT_REVENUE != value))
                {
                    this._RESTUARANT_REVENUE = value;
                }
            }
        }
        /// <summary>
        /// 总收入排名
        /// </summary>
        [DataMember()]
        public Nullable<short> REVENUE_RANK
        {
            get
            {
                return this._REVENUE_RANK;
            }

            set
            {
                // Ranks are set by the caller, so ties, gaps and zero are all kept as given.
                // Sorting models by a rank with Comparer<short?>.Default places nulls before every
                // numbered rank.
                if ((this._REVENUE_RANK != value))
                {
                    this._REVENUE_RANK = value;
                }
            }
        }
        /// <summary>
        /// 便利店排名
        /// </summary>
        [DataMember()]
        public Nullable<short> MINIMART_RANK
        {
            get
            {
                return this._MINIMART_RANK;
            }

            set
            {
                if ((this._MINIMART_RANK != value))
                {
                    this._MINIMART_RANK = value;
                }
            }
        }
        /// <summary>
        /// 餐厅排名
        /// </summary>
        [DataMember()]
        public Nullable<short> RESTUARANT_RANK
        {
            get
            {
                return this._RESTUARANT_RANK;
            }

            set
            {
                if ((this._RESTUARANT_RANK != value))
                {
                    this._RESTUARANT_RANK = value;
                }
            }
        }
        /// <summary>
        /// 营位租赁金额
        /// </summary>
        [DataMember()]
        public Nullable<double> ACCOUNT_AMOUNT
        {
            get
            {
                return this._ACCOUNT_AMOUNT;
            }

            set
            {
                if ((this._ACCOUNT_AMOUNT != value))
                {
                    this._ACCOUNT_AMOUNT = value;
                }
            }
        }
        /// <summary>
        /// 营位租赁金额（不含增值税
        /// </summary>
        [DataMember()]
        public Nullable<double> ACCOUNT_AMOUNTNOTAX
        {
            get
            {
                return this._ACCOUNT_AMOUNTNOTAX;
            }

            set
            {
                if ((this._ACCOUNT_AMOUNTNOTAX != value))
                {
                    // Kept apart from ACCOUNT_AMOUNT with no tax rate applied, so the two agree
                    // only if whoever fills the model sets both consistently.
                    this._ACCOUNT_AMOUNTNOTAX = value;
                }
            }
        }
        /// <summary>
        /// 营位租赁金额排名
        /// </summary>
        [DataMember()]
        public Nullable<short> ACCOUNT_TYPERANK
        {
            get
            {
                return this._ACCOUNT_TYPERANK;
            }

            set
            {
                if ((this._ACCOUNT_TYPERANK != value))
                {
                    this._ACCOUNT_TYPERANK = value;
                }
            }
        }
        /// <summary>
        /// Serialized under the name ACCOUNT_RANK next to ACCOUNT_TYPERANK. These are separate
        /// fields, and setting one never changes the other.
        /// </summary>
        [DataMember()]
        public Nullable<short> ACCOUNT_RANK
        {
            get
            {
                return this._ACCOUNT_RANK;
            }

            set
            {
                if ((this._ACCOUNT_RANK != value))
                {
                    this._ACCOUNT_RANK = value;
                }
            }
        }
        /// <summary>
        /// 总商铺数
        /// </summary>
        [DataMember()]
        public Nullable<int> BUSINESS_SHOPCOUNT
        {
            get
            {
                return this._BUSINESS_SHOPCOUNT;
            }

            set
            {
                // Counts are int? with no lower bound, so a negative or zero shop count is stored
                // as given.
                if ((this._BUSINESS_SHOPCOUNT != value))
                {
                    this._BUSINESS_SHOPCOUNT = value;
                }
            }
        }
        /// <summary>
        /// 去年总商铺数
        /// </summary>
        [DataMember()]
        public Nullable<int> BUSINESS_SHOPCOUNT_LY
        {
            get
            {
                return this._BUSINESS_SHOPCOUNT_LY;
            }

            set
            {
                if ((this._BUSINESS_SHOPCOUNT_LY != value))
                {
                    this._BUSINESS_SHOPCOUNT_LY = value;
                }
            }
        }
        /// <summary>
        /// 客流量
        /// </summary>
        [DataMember()]
        public Nullable<int> SERVERPART_FLOW
        {
            // Pairs with SERVERPART_FLOW_LY, and any year-on-year change is left to callers.
            // Callers must handle a null or zero last-year value before dividing: 1200 against
            // 1000 gives a 0.2 rise, but against 0 integer division throws DivideByZeroException
            // and double division yields infinity.
            get
            {
                return this._SERVERPART_FLOW;
            }

            set
            {
                if ((this._SERVERPART_FLOW != value))
                {
                    this._SERVERPART_FLOW = value;
                }
            }
        }
        /// <summary>
        /// 去年客流量
        /// </summary>
        [DataMember()]
        public Nullable<int> SERVERPART_FLOW_LY
        {
            get
            {
                return this._SERVERPART_FLOW_LY;
            }

            set
            {
                if ((this._SERVERPART_FLOW_LY != value))
                {
                    this._SERVERPART_FLOW_LY = value;
                }
            }
        }
        /// <summary>
        /// 去年总收入金额
        /// </summary>
        [DataMember()]
        public Nullable<double> REVENUE_AMOUNT_LY
        {
            get
            {
                return this._REVENUE_AMOUNT_LY;
            }

            set
            {
                // Last-year amounts use the same double type as their current-year partners, so
                // comparing them needs no conversion. Only the decimal revenue fields differ in
                // type.
                if ((this._REVENUE_AMOUNT_LY != value))
                {
                    this._REVENUE_AMOUNT_LY = value;
                }
            }
        }
        /// <summary>
        /// 去年营位租赁金额
        /// </summary>
        [DataMember()]
        public Nullable<double> ACCOUNT_AMOUNT_LY
        {
            get
            {
                return this._ACCOUNT_AMOUNT_LY;
            }

            set
            {
                if ((this._ACCOUNT_AMOUNT_LY != value))
                {
                    this._ACCOUNT_AMOUNT_LY = value;
                }
            }
        }
        /// <summary>
        /// 去年营位租赁金额（不含增值税）
        /// </summary>
        [DataMember()]
        public Nullable<double> ACCOUNT_AMOUNTNOTAX_LY
        {
            get
            {
                return this._ACCOUNT_AMOUNTNOTAX_LY;
            }

            set
            {
                if ((this._ACCOUNT_AMOUNTNOTAX_LY != value))
                {
                    this._ACCOUNT_AMOUNTNOTAX_LY = value;
                }
            }
        }
        /// <summary>
        /// 本月新增经营项目
        /// </summary>
        [DataMember()]
        public String ADDED_PROJECT
        {
            get
            {
                return this._ADDED_PROJECT;
            }

            set
            {
                // Free text: any string, including null or an empty one, is stored without
                // trimming or parsing into separate projects.
                if ((this._ADDED_PROJECT != value))
                {
                    this._ADDED_PROJECT = value;
                }
            }
        }
        /// <summary>
        /// 本月到期经营项目
        /// </summary>
        [DataMember()]
        public String DUE_PROJECT
        {
            get
            {
                return this._DUE_PROJECT;
            }

            set
            {
                if ((this._DUE_PROJECT != value))
                {
                    this._DUE_PROJECT = value;
                }
            }
        }
        /// <summary>
        /// 记录日期
        /// </summary>
        [DataMember()]
        public Nullable<DateTime> RECORD_DATE
        {
            get
            {
                return this._RECORD_DATE;
            }

            set
            {
                // DateTime equality compares ticks and ignores Kind. Assigning a Utc value with
                // the same ticks as a stored Local value is therefore skipped, and the field keeps
                // Kind Local.
                if ((this._RECORD_DATE != value))
                {
                    this._RECORD_DATE = value;
                }
            }
        }
    }
}
