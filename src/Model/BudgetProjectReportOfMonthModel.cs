/*
 * Holds one report row as flat nullable values for data contract serialization: text labels,
 * account codes, twelve separate monthly amounts, and several whole-year and adjustment figures.
 * Each property only stores what it is given, after an equality check against its backing field.
 * None is computed from another, so totals, differences and progress values must be filled in by
 * whoever builds the row. The monthly amounts are separate properties rather than an array, so
 * code that walks the months has to name each one.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 实体类。
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class BudgetProjectReportOfMonthModel
    {
        #region Model
        /// <summary>
        /// Plain text label with no lookup or validation. The names in this row are not tied to any
        /// ID, since the class holds none.
        /// </summary>
        private string _ServerPart_Name;
        /// <summary>
        /// 空间或部门名称
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string ServerPart_Name
        {
            get { return _ServerPart_Name; }
            set
            {
                if (_ServerPart_Name != value)
                {
                    _ServerPart_Name = value;
                }
            }
        }
        private string _SpregionType_Name;
        /// <summary>
        /// 区域名称
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string SpregionType_Name
        {
            get { return _SpregionType_Name; }
            set
            {
                if (_SpregionType_Name != value)
                {
                    _SpregionType_Name = value;
                }
            }
        }
        /// <summary>
        /// Typed as string, unlike the int? BUDGETTPE in BUDGETDETAIL_AHModel. Moving a value
        /// between the two needs a conversion that this class does not provide.
        /// </summary>
        private string _Type;
        /// <summary>
        /// 预算类型
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string Type
        {
            get { return _Type; }
            set
            {
                if (_Type != value)
                {
                    _Type = value;
                }
            }
        }
        /// <summary>
        /// Stored as given. Nothing checks that Account_Code falls under this value or that the two
        /// are set together.
        /// </summary>
        private string _Account_PCode;
        /// <summary>
        /// 科目父编码
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string Account_PCode
        {
            get { return _Account_PCode; }
            set
            {
                if (_Account_PCode != value)
                {
                    _Account_PCode = value;
                }
            }
        }
        private string _Account_Code;
        /// <summary>
        /// 会计科目编码
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string Account_Code
        {
            get { return _Account_Code; }
            set
            {
                if (_Account_Code != value)
                {
                    _Account_Code = value;
                }
            }
        }
        /// <summary>
        /// Independent of Account_Code. Changing the code leaves this name as it was.
        /// </summary>
        private string _Account_Name;
        /// <summary>
        /// 会计科目名称
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public string Account_Name
        {
            get { return _Account_Name; }
            set
            {
                if (_Account_Name != value)
                {
                    _Account_Name = value;
                }
            }
        }
        /// <summary>
        /// Independent of AdjustmentAmount, AdjustmentRange and Budget_Amount. Setting this to 120
        /// while Budget_Amount is 100 leaves AdjustmentAmount and AdjustmentRange unchanged, so any
        /// relation among them holds only if the caller sets them all.
        /// </summary>
        private double? _AdjustedBudget;
        /// <summary>
        /// 调整后预算金额
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? AdjustedBudget
        {
            get { return _AdjustedBudget; }
            set
            {
                if (_AdjustedBudget != value)
                {
                    _AdjustedBudget = value;
                }
            }
        }
        /// <summary>
        /// Not the sum of the monthly properties that follow. Writing 10 into each of the twelve
        /// months leaves this at whatever it held, not 120.
        /// </summary>
        private double? _BudGETDetail_Amount;
        /// <summary>
        /// 预算报表金额
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount
        {
            get { return _BudGETDetail_Amount; }
            set
            {
                if (_BudGETDetail_Amount != value)
                {
                    _BudGETDetail_Amount = value;
                }
            }
        }
        /// <summary>
        /// Declared from month 12 down to 01. The serializer orders members that have no Order
        /// value alphabetically, not by declaration, so these go out from _01 upward. The two-digit
        /// suffix keeps that order numeric; suffixes _1 and _10 would sort as _1, _10, _11, _12,
        /// _2.
        /// </summary>
        private double? _BudGETDetail_Amount_12;
        /// <summary>
        /// 12月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_12
        {
            // The wire name keeps the mixed casing BudGETDetail_Amount_12 exactly, so clients must
            // match it character for character.
            get { return _BudGETDetail_Amount_12; }
            set
            {
                if (_BudGETDetail_Amount_12 != value)
                {
                    _BudGETDetail_Amount_12 = value;
                }
            }
        }
        private double? _BudGETDetail_Amount_11;
        /// <summary>
        /// 11月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_11
        {
            get { return _BudGETDetail_Amount_11; }
            set
            {
                if (_BudGETDetail_Amount_11 != value)
                {
                    _BudGETDetail_Amount_11 = value;
                }
            }
        }
        private double? _BudGETDetail_Amount_10;
        /// <summary>
        /// 10月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_10
        {
            get { return _BudGETDetail_Amount_10; }
            set
            {
                if (_BudGETDetail_Amount_10 != value)
                {
                    _BudGETDetail_Amount_10 = value;
                }
            }
        }
        private double? _BudGETDetail_Amount_09;
        /// <summary>
        /// 09月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_09
        {
            get { return _BudGETDetail_Amount_09; }
            set
            {
                if (_BudGETDetail_Amount_09 != value)
                {
                    _BudGETDetail_Amount_09 = value;
                }
            }
        }
        /// <summary>
        /// Same pattern as the other months: a standalone value with no link to its neighbours or
        /// to the yearly figures.
        /// </summary>
        private double? _BudGETDetail_Amount_08;
        /// <summary>
        /// 08月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_08
        {
            get { return _BudGETDetail_Amount_08; }
            set
            {
                if (_BudGETDetail_Amount_08 != value)
                {
                    _BudGETDetail_Amount_08 = value;
                }
            }
        }
        private double? _BudGETDetail_Amount_07;
        /// <summary>
        /// 07月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_07
        {
            get { return _BudGETDetail_Amount_07; }
            set
            {
                if (_BudGETDetail_Amount_07 != value)
                {
                    _BudGETDetail_Amount_07 = value;
                }
            }
        }
        private double? _BudGETDetail_Amount_06;
        /// <summary>
        /// 06月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_06
        {
            get { return _BudGETDetail_Amount_06; }
            set
            {
                if (_BudGETDetail_Amount_06 != value)
                {
                    _BudGETDetail_Amount_06 = value;
                }
            }
        }
        private double? _BudGETDetail_Amount_05;
        /// <summary>
        /// 05月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_05
        {
            get { return _BudGETDetail_Amount_05; }
            set
            {
                if (_BudGETDetail_Amount_05 != value)
                {
                    _BudGETDetail_Amount_05 = value;
                }
            }
        }
        private double? _BudGETDetail_Amount_04;
        /// <summary>
        /// 04月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_04
        {
            get { return _BudGETDetail_Amount_04; }
            set
            {
                if (_BudGETDetail_Amount_04 != value)
                {
                    _BudGETDetail_Amount_04 = value;
                }
            }
        }
        private double? _BudGETDetail_Amount_03;
        /// <summary>
        /// 03月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_03
        {
            get { return _BudGETDetail_Amount_03; }
            set
            {
                if (_BudGETDetail_Amount_03 != value)
                {
                    _BudGETDetail_Amount_03 = value;
                }
            }
        }
        private double? _BudGETDetail_Amount_02;
        /// <summary>
        /// 02月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_02
        {
            get { return _BudGETDetail_Amount_02; }
            set
            {
                if (_BudGETDetail_Amount_02 != value)
                {
                    _BudGETDetail_Amount_02 = value;
                }
            }
        }
        /// <summary>
        /// Last of the twelve monthly slots. A month left unset stays null, and callers summing
        /// months must decide how to treat null, since adding null to a double? in C# yields null.
        /// </summary>
        private double? _BudGETDetail_Amount_01;
        /// <summary>
        /// 01月预算
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? BudGETDetail_Amount_01
        {
            get { return _BudGETDetail_Amount_01; }
            set
            {
                if (_BudGETDetail_Amount_01 != value)
                {
                    _BudGETDetail_Amount_01 = value;
                }
            }
        }
        /// <summary>
        /// Stored as given, not computed from AdjustedBudget or Budget_Amount.
        /// </summary>
        private double? _AdjustmentAmount;
        /// <summary>
        /// 调整数
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? AdjustmentAmount
        {
            get { return _AdjustmentAmount; }
            set
            {
                if (_AdjustmentAmount != value)
                {
                    _AdjustmentAmount = value;
                }
            }
        }
        /// <summary>
        /// A plain double with no scaling. 0.2 and 20 are kept exactly as written, so any percent
        /// or fraction convention lives with the caller.
        /// </summary>
        private double? _AdjustmentRange;
        /// <summary>
        /// 调整幅度
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? AdjustmentRange
        {
            get { return _AdjustmentRange; }
            set
            {
                if (_AdjustmentRange != value)
                {
                    _AdjustmentRange = value;
                }
            }
        }


        /// <summary>
        /// Held apart from AdjustedBudget and from the monthly amounts. No check ensures that the
        /// months add up to this figure.
        /// </summary>
        private double? _Budget_Amount;
        /// <summary>
        /// 年度预算金额
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? Budget_Amount
		{
			get{ return _Budget_Amount; }
			set
			{
				if (_Budget_Amount != value)
				{
					_Budget_Amount = value;
				}
			}
		}
		/// <summary>
		/// Stored as supplied, with no sign convention enforced. Negative values pass through
		/// unchanged.
		/// </summary>
		private double? _Revenue_Amount;
        /// <summary>
        /// 实际收支金额
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? Revenue_Amount
		{
			get{ return _Revenue_Amount; }
			set
			{
				if (_Revenue_Amount != value)
				{
					_Revenue_Amount = value;
				}
			}
		}
		/// <summary>
		/// Nothing here derives this from the monthly amounts or from Revenue_Amount. It holds only
		/// what the caller assigns.
		/// </summary>
		private double? _Execute1_7;
        /// <summary>
        /// 1-7月执行数
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? Execute1_7
		{
			get{ return _Execute1_7; }
			set
			{
				if (_Execute1_7 != value)
				{
					_Execute1_7 = value;
				}
			}
		}
		/// <summary>
		/// A double? here, while the matching progress field in BUDGETDETAIL_AHModel is a string.
		/// Copying between them needs formatting or parsing that neither class performs.
		/// </summary>
		private double? _CompletionProgress;
        /// <summary>
        /// 完成进度
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        public double? CompletionProgress
        {
            get { return _CompletionProgress; }
            set
            {
                // Final guarded write of the class. The same skip-if-equal rule applies, and null
                // replacing a stored number counts as a change.
                if (_CompletionProgress != value)
                {
                    _CompletionProgress = value;
                }
            }
        }
        #endregion Model
    }
}
