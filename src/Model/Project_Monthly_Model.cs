/*
 * Defines two data shapes for monthly project completion. The first is a summary for one business
 * year and month, with account, paid and unpaid totals and a completion degree. The second is a
 * per-account detail row with the same kind of figures, split into due and not-yet-due amounts,
 * and the summary holds these rows in ProjectCompleteDetailList. Both classes only store values
 * through change-checked setters. No total is computed from the rows and no amount is derived from
 * another, so whoever fills them must keep the figures consistent.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace AlsaRen.Common.Model
{
    public class ProjectMonthlyCompleteModel
    {
        /// <summary>
        /// Year and month are separate int? values with no range check, so a month of 0 or 13 is
        /// stored as given.
        /// </summary>
        private int? _Business_Year;
        /// <summary>
        /// 业务年份
        /// </summary>
        [DataMember]
        public int? Business_Year
        {
            get { return _Business_Year; }
            set
            {
                if (_Business_Year != value)
                {
                    _Business_Year = value;
                }
            }
        }

        private int? _Business_Month;
        /// <summary>
        /// 业务月份
        /// </summary>
        [DataMember]
        public int? Business_Month
        {
            get { return _Business_Month; }
            set
            {
                if (_Business_Month != value)
                {
                    _Business_Month = value;
                }
            }
        }

        private decimal? _Account_Amount;
        /// <summary>
        /// 当前账户金额
        /// </summary>
        [DataMember]
        public decimal? Account_Amount
        {
            get { return _Account_Amount; }
            set
            {
                if (_Account_Amount != value)
                {
                    _Account_Amount = value;
                }
            }
        }

        private decimal? _Payment_Amount;
        /// <summary>
        /// 账户已交金额
        /// </summary>
        [DataMember]
        public decimal? Payment_Amount
        {
            get { return _Payment_Amount; }
            set
            {
                if (_Payment_Amount != value)
                {
                    _Payment_Amount = value;
                }
            }
        }

        /// <summary>
        /// Not computed from Account_Amount minus Payment_Amount. For example, Account_Amount 1000
        /// and Payment_Amount 400 leave Unpaid_Amount null until it is explicitly set to 600.
        /// </summary>
        private decimal? _Unpaid_Amount;
        /// <summary>
        /// 账户未交金额
        /// </summary>
        [DataMember]
        public decimal? Unpaid_Amount
        {
            get { return _Unpaid_Amount; }
            set
            {
                if (_Unpaid_Amount != value)
                {
                    _Unpaid_Amount = value;
                }
            }
        }

        /// <summary>
        /// A double? while the amounts are decimal?, so a degree derived from them needs an
        /// explicit decimal-to-double conversion. The class fixes neither whether it is a fraction
        /// or a percentage nor any bound on it.
        /// </summary>
        private double? _Complete_Degree;
        /// <summary>
        /// 账户完成度
        /// </summary>
        [DataMember]
        public double? Complete_Degree
        {
            get { return _Complete_Degree; }
            set
            {
                if (_Complete_Degree != value)
                {
                    _Complete_Degree = value;
                }
            }
        }

        /// <summary>
        /// 项目完成度费用明细
        /// </summary>
        public List<ProjectCompleteDetailModel> ProjectCompleteDetailList { get; set; }

    }

    /// <summary>
    /// One row per account inside ProjectMonthlyCompleteModel.ProjectCompleteDetailList. That list
    /// is an auto-property with no initializer, so it is null on a new summary until assigned, and
    /// its rows are not summed into the summary's totals.
    /// </summary>
    public class ProjectCompleteDetailModel
    {
        /// <summary>
        /// Any integer is stored; no set of account types is checked here, and Account_Name is not
        /// looked up from it.
        /// </summary>
        private int? _Account_Type;
        /// <summary>
        /// 账户类型
        /// </summary>
        [DataMember]
        public int? Account_Type
        {
            get { return _Account_Type; }
            set
            {
                if (_Account_Type != value)
                {
                    _Account_Type = value;
                }
            }
        }

        private string _Account_Name;
        /// <summary>
        /// 账户名称
        /// </summary>
        [DataMember]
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

        private decimal? _Account_Amount;
        /// <summary>
        /// 当前账户金额
        /// </summary>
        [DataMember]
        public decimal? Account_Amount
        {
            get { return _Account_Amount; }
            set
            {
                if (_Account_Amount != value)
                {
                    _Account_Amount = value;
                }
            }
        }

        private decimal? _Payment_Amount;
        /// <summary>
        /// 账户已交金额
        /// </summary>
        [DataMember]
        public decimal? Payment_Amount
        {
            get { return _Payment_Amount; }
            set
            {
                if (_Payment_Amount != value)
                {
                    _Payment_Amount = value;
                }
            }
        }

        /// <summary>
        /// Expired_Amount and UnExpired_Amount are set independently; nothing checks that together
        /// they match Account_Amount or relate to Payment_Amount.
        /// </summary>
        private decimal? _Expired_Amount;
        /// <summary>
        /// 到期应交
        /// </summary>
        [DataMember]
        public decimal? Expired_Amount
        {
            get { return _Expired_Amount; }
            set
            {
                if (_Expired_Amount != value)
                {
                    _Expired_Amount = value;
                }
            }
        }

        private decimal? _UnExpired_Amount;
        /// <summary>
        /// 未到期应交
        /// </summary>
        [DataMember]
        public decimal? UnExpired_Amount
        {
            get { return _UnExpired_Amount; }
            set
            {
                if (_UnExpired_Amount != value)
                {
                    _UnExpired_Amount = value;
                }
            }
        }

        /// <summary>
        /// Same double?/decimal? split as in the summary: the row's degree is stored as given,
        /// never computed from the row's amounts.
        /// </summary>
        private double? _Complete_Degree;
        /// <summary>
        /// 账户完成度
        /// </summary>
        [DataMember]
        public double? Complete_Degree
        {
            get { return _Complete_Degree; }
            set
            {
                if (_Complete_Degree != value)
                {
                    _Complete_Degree = value;
                }
            }
        }
    }
}
