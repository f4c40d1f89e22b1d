/*
 * Holds one warehouse expense record for a month, alongside string forms of month bounds, id sets
 * and a state set used to describe a group of such records. The total is stored as double? and the
 * used part as decimal?, and the remaining balance is derived from both on each read. Apart from
 * that computed property, every member is a [DataMember] over its own private field, with a setter
 * that stores only a changed value.
 */
using System.Runtime.Serialization; 

namespace AlsaRen.Common.Model
{
    /// <summary>
    ///公司仓库费用
    /// </summary>
    [DataContract]
    public class WAREHOUSEEXPENSEModel
    {
        #region 属性
        /// <summary>
        ///公司仓库费用编号
        /// </summary>
        private int? _WAREHOUSEEXPENSE_ID;
        [DataMember]
        public int? WAREHOUSEEXPENSE_ID
        {
            get { return _WAREHOUSEEXPENSE_ID; }
            set
            {
                if (_WAREHOUSEEXPENSE_ID != value)
                {
                    _WAREHOUSEEXPENSE_ID = value;
                }
            }
        }

        /// <summary>
		/// 仓库费用类型：0仓库仓储费1服务站仓储费
		/// </summary>
        private int? _WAREHOUSEEXPENSE_TYPE;
        [DataMember]
        public int? WAREHOUSEEXPENSE_TYPE
        {
            get { return _WAREHOUSEEXPENSE_TYPE; }
            set
            {
                if (_WAREHOUSEEXPENSE_TYPE != value)
                {
                    _WAREHOUSEEXPENSE_TYPE = value;
                }
            }
        }

        /// <summary>
        /// 统计月份
        /// </summary>
        private int? _STATISTICS_MONTH;
        /// <summary>
        /// STATISTICS_MONTH accepts any integer. It is not derived from or checked against
        /// STATISTICS_MONTH_Start and STATISTICS_MONTH_End, which are strings.
        /// </summary>
        [DataMember]
        public int? STATISTICS_MONTH
        {
            get { return _STATISTICS_MONTH; }
            set
            {
                if (_STATISTICS_MONTH != value)
                {
                    _STATISTICS_MONTH = value;
                }
            }
        }

        /// <summary>
        /// 统计月份范围起始
        /// </summary>
        private string _STATISTICS_MONTH_Start;
        /// <summary>
        /// The range bounds are strings, so ordering between them depends on their text, and no
        /// parsing happens here.
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH_Start
        {
            get { return _STATISTICS_MONTH_Start; }
            set
            {
                if (_STATISTICS_MONTH_Start != value)
                {
                    _STATISTICS_MONTH_Start = value;
                }
            }
        }

        /// <summary>
        /// 统计月份范围结束
        /// </summary>
        private string _STATISTICS_MONTH_End;
        [DataMember]
        public string STATISTICS_MONTH_End
        {
            get { return _STATISTICS_MONTH_End; }
            set
            {
                if (_STATISTICS_MONTH_End != value)
                {
                    _STATISTICS_MONTH_End = value;
                }
            }
        }

        /// <summary>
		/// 仓库编号
		/// </summary>
        private int? _WAREHOUSE_ID;
        [DataMember]
        public int? WAREHOUSE_ID
        {
            get { return _WAREHOUSE_ID; }
            set
            {
                if (_WAREHOUSE_ID != value)
                {
                    _WAREHOUSE_ID = value;
                }
            }
        }

        /// <summary>
        /// 仓库编号集
        /// </summary>
        private string _WAREHOUSE_IDS;
        /// <summary>
        /// WAREHOUSE_IDS is a single string beside the int? WAREHOUSE_ID. The class neither splits
        /// it nor checks that it contains WAREHOUSE_ID.
        /// </summary>
        [DataMember]
        public string WAREHOUSE_IDS
        {
            get { return _WAREHOUSE_IDS; }
            set
            {
                if (_WAREHOUSE_IDS != value)
                {
                    _WAREHOUSE_IDS = value;
                }
            }
        }

        /// <summary>
		/// 仓库名称
		/// </summary>
        private string _WAREHOUSE_NAME;
        [DataMember]
        public string WAREHOUSE_NAME
        {
            get { return _WAREHOUSE_NAME; }
            set
            {
                if (_WAREHOUSE_NAME != value)
                {
                    _WAREHOUSE_NAME = value;
                }
            }
        }

        /// <summary>
		/// 服务商网点编号
		/// </summary>
        private int? _SERVERPARTSHOP_ID;
        /// <summary>
        /// SERVERPARTSHOP_ID, SERVERPARTSHOP_IDS and SHOPNAME follow the same pattern as the
        /// warehouse trio: a single id, a string set and a display name, none derived from another.
        /// </summary>
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        /// <summary>
        /// 服务商网点编号集
        /// </summary>
        private string _SERVERPARTSHOP_IDS;
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            get { return _SERVERPARTSHOP_IDS; }
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
        }

        /// <summary>
		/// 服务商网点名称
		/// </summary>
        private string _SHOPNAME;
        [DataMember]
        public string SHOPNAME
        {
            get { return _SHOPNAME; }
            set
            {
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
        }

        /// <summary>
		/// 费用总额
		/// </summary>
        private double? _EXPENSE_AMOUNT;
        /// <summary>
        /// EXPENSE_AMOUNT is double? while UsedEXPENSE_AMOUNT is decimal?, so the balance has to
        /// convert between the two types.
        /// </summary>
        [DataMember]
        public double? EXPENSE_AMOUNT
        {
            get { return _EXPENSE_AMOUNT; }
            set
            {
                if (_EXPENSE_AMOUNT != value)
                {
                    _EXPENSE_AMOUNT = value;
                }
            }
        }

        /// <summary>
        /// 仓库费用状态：-1，删除，0保存，1使用
        /// </summary>
		private int? _WAREHOUSEEXPENSE_STATE;
        /// <summary>
        /// WAREHOUSEEXPENSE_STATE is int? here, not short? as the states are in the other models,
        /// and no value is validated.
        /// </summary>
        [DataMember]
        public int? WAREHOUSEEXPENSE_STATE
        {
            get { return _WAREHOUSEEXPENSE_STATE; }
            set
            {
                if (_WAREHOUSEEXPENSE_STATE != value)
                {
                    _WAREHOUSEEXPENSE_STATE = value;
                }
            }
        }

        /// <summary>
        /// 仓库费用状态：-1，删除，0保存，1使用
        /// </summary>
        private string _WAREHOUSEEXPENSE_STATES;
        /// <summary>
        /// WAREHOUSEEXPENSE_STATES is a free string kept separately from WAREHOUSEEXPENSE_STATE;
        /// setting one does not change the other.
        /// </summary>
        [DataMember]
        public string WAREHOUSEEXPENSE_STATES
        {
            get { return _WAREHOUSEEXPENSE_STATES; }
            set
            {
                if (_WAREHOUSEEXPENSE_STATES != value)
                {
                    _WAREHOUSEEXPENSE_STATES = value;
                }
            }
        }

        /// <summary>
		/// 登记人编号
		/// </summary>
        private int? _STAFF_ID;
        /// <summary>
        /// STAFF_ID and STAFF_NAME are independent; the name is not looked up from the id.
        /// </summary>
        [DataMember]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
        }

        /// <summary>
		/// 登记人
		/// </summary>
        private string _STAFF_NAME;
        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
        }

        /// <summary>
		/// 登记时间
		/// </summary>
        private string _OPERATE_DATE;
        /// <summary>
        /// OPERATE_DATE is a string in this model, so any text is accepted and no date parsing or
        /// time zone handling happens here.
        /// </summary>
        [DataMember]
        public string OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        /// <summary>
		/// 备注
		/// </summary>
        private string _WAREHOUSEEXPENSE_DESC;
        [DataMember]
        public string WAREHOUSEEXPENSE_DESC
        {
            get { return _WAREHOUSEEXPENSE_DESC; }
            set
            {
                if (_WAREHOUSEEXPENSE_DESC != value)
                {
                    _WAREHOUSEEXPENSE_DESC = value;
                }
            }
        }

        /// <summary>
		/// 已用
		/// </summary>
        [DataMember]
        public decimal? UsedEXPENSE_AMOUNT { get; set; }

        /// <summary>
		/// 待用
		/// </summary>
        [DataMember]
        public decimal? BalanceEXPENSE_AMOUNT
        {
            // The total is cast from double to decimal, which throws OverflowException for NaN,
            // infinity or values beyond decimal's range. Subtracting a null UsedEXPENSE_AMOUNT
            // gives null, which ?? turns into 0. For example, a total of 1000.5 with 200 used
            // gives 800.5, a total of 1000.5 with used null gives 0, and a null total with 50 used
            // gives -50. There is no setter, so the value is recomputed on every read and never
            // stored.
            get { return ((decimal)(this.EXPENSE_AMOUNT ?? 0) - this.UsedEXPENSE_AMOUNT) ?? 0; }
        }
        #endregion
    }
}
