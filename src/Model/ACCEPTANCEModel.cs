/*
 * Carries one acceptance record between layers as a serializable data contract, together with the
 * start and end bounds used when searching by acceptance date or expected arrival date. Every
 * property wraps a private backing field, and every setter compares the new value with the stored
 * one before assigning it. The comparison has no other side effect, so each setter behaves like a
 * plain assignment. No member derives, validates or links one value to another, so callers must
 * keep related values consistent, such as an identifier and its name or a state code and its text.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    #region 请购单数据模型
    /// <summary>
    /// DataContract makes serialization opt-in: only the members marked DataMember are written and
    /// read, and here those are all public properties. Deserialization therefore goes through these
    /// setters, not the unmarked private fields. No Name is given on any DataMember, so renaming a
    /// property also renames its serialized member.
    /// </summary>
    [DataContract]
    public class ACCEPTANCEModel
    {
        /// <summary>
        /// 付款单编码
        /// </summary>
        private Nullable<int> _ACCEPTANCE_ID;
        /// <summary>
        /// 采购单标识
        /// </summary>
        private Nullable<int> _PURCHASE_ID;
        /// <summary>
        /// 采购单编码
        /// </summary>
        private string _PURCHASE_CODE;
        /// <summary>
        /// 收货单ID
        /// </summary>
        private Nullable<int> _GOODSDELIVER_ID;
        /// <summary>
        ///  收货单编码
        /// </summary>
        private string _GOODSDELIVER_CODE;
        /// <summary>
        /// 验收日期
        /// </summary>
        private string _ACCEPTANCE_DATE;
        /// <summary>
        /// 验收日期开始日期
        /// </summary>
        private string _ACCEPTANCE_DATE_Start;
        /// <summary>
        /// 验收日期结束日期
        /// </summary>
        private string _ACCEPTANCE_DATE_End;
        /// <summary>
        /// 验收人
        /// </summary>
        private string _ACCEPTANCE_PERSON;
        /// <summary>
        ///  验收联系方式
        /// </summary>
        private string _ACCEPTANCE_PERSONTEL;
        /// <summary>
        /// 供应商ID
        /// </summary>
        private Nullable<int> _SUPPLIER_ID;
        /// <summary>
        ///  供应商名称
        /// </summary>
        private string _SUPPLIER_NAME;
        /// <summary>
        /// 配送方式
        /// </summary>
        private Nullable<int> _DELIVER_TYPE;
        /// <summary>
        /// 单据状态
        /// </summary>
        private Nullable<short> _BILL_STATE;
        /// <summary>
        /// 货主
        /// </summary>
        private Nullable<int> _SELLER_ID;
        /// <summary>
        ///  库房ID
        /// </summary>
        private Nullable<int> _WAREHOUSE_ID;
        /// <summary>
        /// 库房名称
        /// </summary>
        private string _WAREHOUSE_NAME;
        /// <summary>
        /// 付款单状态
        /// </summary>
        private Nullable<short> _ACCEPTANCE_STATE;
        /// <summary>
        /// 付款单状态文本
        /// </summary>
        private string _ACCEPTANCE_STATES;
        /// <summary>
        /// 验收人员标识
        /// </summary>
        private Nullable<int> _STAFF_ID;
        /// <summary>
        /// 验收人员名称
        /// </summary>
        private string _STAFF_NAME;
        /// <summary>
        /// 操作时间
        /// </summary>
        private Nullable<System.DateTime> _OPERATE_DATE;
        /// <summary>
        /// 验收说明
        /// </summary>
        private string _ACCEPTANCE_DESC;
        /// <summary>
        /// 要求到货日期
        /// </summary>
        private string _EXPECTED_DATE;
        /// <summary>
        /// 要求到货日期搜索开始日期
        /// </summary>
        private string _EXPECTED_DATE_Start;
        /// <summary>
        /// 要求到货日期搜索结束日期
        /// </summary>
        private string _EXPECTED_DATE_End;
        /// <summary>
        /// 付款单状态
        /// </summary>
        private Nullable<short> _BILLSITE_STATE;
        /// <summary>
        /// 是否核算账目 0:未核算 1:已核算
        /// </summary>
        private Nullable<short> _ACCOUNTED_TYPE;

        /// <summary>
        /// 付款单标识
        /// </summary>
        [DataMember]
        public Nullable<int> ACCEPTANCE_ID
        {
            // No field has an initializer, so on a new instance every getter returns null until a
            // value is set; null is the only "not set" marker here.
            get { return _ACCEPTANCE_ID; }
            set
            {
                // Nullable != is lifted: with the field null and value 5 it is true and 5 is
                // stored; with the field 5 and value null it is true and null is stored; with both
                // null it is false and nothing is written.
                if ((_ACCEPTANCE_ID != value)) _ACCEPTANCE_ID = value;
            }
        }
        /// <summary>
        /// 采购单标识
        /// </summary>
        [DataMember]
        public Nullable<int> PURCHASE_ID
        {
            get { return _PURCHASE_ID; }
            set
            {
                if ((_PURCHASE_ID != value)) _PURCHASE_ID = value;
            }
        }
        /// <summary>
        /// 采购单编码
        /// </summary>
        [DataMember]
        public string PURCHASE_CODE
        {
            get { return _PURCHASE_CODE; }
            set
            {
                // String != compares content, not reference. If the field holds "A" and another
                // string instance "A" arrives, the assignment is skipped and the existing instance
                // is kept.
                if ((_PURCHASE_CODE != value)) _PURCHASE_CODE = value;
            }
        }
        /// <summary>
        /// 收货单ID
        /// </summary>
        [DataMember]
        public Nullable<int> GOODSDELIVER_ID
        {
            get { return _GOODSDELIVER_ID; }
            set
            {
                if ((_GOODSDELIVER_ID != value)) _GOODSDELIVER_ID = value;
            }
        }
        /// <summary>
        ///  收货单编码
        /// </summary>
        [DataMember]
        public string GOODSDELIVER_CODE
        {
            get { return _GOODSDELIVER_CODE; }
            set
            {
                if ((_GOODSDELIVER_CODE != value)) _GOODSDELIVER_CODE = value;
            }
        }
        /// <summary>
        /// 验收日期
        /// </summary>
        [DataMember]
        public string ACCEPTANCE_DATE
        {
            get { return _ACCEPTANCE_DATE; }
            set
            {
                // The date is kept as text and never parsed, so any string, including an empty
                // one, is stored exactly as given and its format is up to the caller.
                if ((_ACCEPTANCE_DATE != value)) _ACCEPTANCE_DATE = value;
            }
        }
        /// <summary>
        /// 验收日期开始日期
        /// </summary>
        [DataMember]
        public string ACCEPTANCE_DATE_Start
        {
            get { return _ACCEPTANCE_DATE_Start; }
            set
            {
                // Start and End are independent: nothing here checks that both are set or that
                // Start comes before End, so a Start with a null End is kept as is.
                if ((_ACCEPTANCE_DATE_Start != value)) _ACCEPTANCE_DATE_Start = value;
            }
        }
        /// <summary>
        /// 验收日期结束日期
        /// </summary>
        [DataMember]
        public string ACCEPTANCE_DATE_End
        {
            get { return _ACCEPTANCE_DATE_End; }
            set
            {
                if ((_ACCEPTANCE_DATE_End != value)) _ACCEPTANCE_DATE_End = value;
            }
        }
        /// <summary>
        /// 验收人
        /// </summary>
        [DataMember]
        public string ACCEPTANCE_PERSON
        {
            get { return _ACCEPTANCE_PERSON; }
            set
            {
                if ((_ACCEPTANCE_PERSON != value)) _ACCEPTANCE_PERSON = value;
            }
        }
        /// <summary>
        ///  验收联系方式
        /// </summary>
        [DataMember]
        public string ACCEPTANCE_PERSONTEL
        {
            get { return _ACCEPTANCE_PERSONTEL; }
            set
            {
                // The contact value is free text with no format or length check.
                if ((_ACCEPTANCE_PERSONTEL != value)) _ACCEPTANCE_PERSONTEL = value;
            }
        }
        /// <summary>
        /// 供应商ID
        /// </summary>
        [DataMember]
        public Nullable<int> SUPPLIER_ID
        {
            get { return _SUPPLIER_ID; }
            set
            {
                // SUPPLIER_ID and SUPPLIER_NAME are separate fields; setting one never updates the
                // other, so the two can disagree unless the caller sets both.
                if ((_SUPPLIER_ID != value)) _SUPPLIER_ID = value;
            }
        }
        /// <summary>
        ///  供应商名称
        /// </summary>
        [DataMember]
        public string SUPPLIER_NAME
        {
            get { return _SUPPLIER_NAME; }
            set
            {
                if ((_SUPPLIER_NAME != value)) _SUPPLIER_NAME = value;
            }
        }
        /// <summary>
        /// 配送方式
        /// </summary>
        [DataMember]
        public Nullable<int> DELIVER_TYPE
        {
            get { return _DELIVER_TYPE; }
            set
            {
                // Any int or null is accepted; the class holds no list of allowed delivery codes.
                if ((_DELIVER_TYPE != value)) _DELIVER_TYPE = value;
            }
        }
        /// <summary>
        /// 单据状态
        /// </summary>
        [DataMember]
        public Nullable<short> BILL_STATE
        {
            get { return _BILL_STATE; }
            set
            {
                // BILL_STATE accepts any short value from -32768 to 32767, or null, with no check
                // against a set of known states.
                if ((_BILL_STATE != value)) _BILL_STATE = value;
            }
        }
        /// <summary>
        /// 货主
        /// </summary>
        [DataMember]
        public Nullable<int> SELLER_ID
        {
            get { return _SELLER_ID; }
            set
            {
                if ((_SELLER_ID != value)) _SELLER_ID = value;
            }
        }
        /// <summary>
        ///  库房ID
        /// </summary>
        [DataMember]
        public Nullable<int> WAREHOUSE_ID
        {
            get { return _WAREHOUSE_ID; }
            set
            {
                // The warehouse identifier and name are stored separately, with no lookup between
                // them.
                if ((_WAREHOUSE_ID != value)) _WAREHOUSE_ID = value;
            }
        }
        /// <summary>
        /// 库房名称
        /// </summary>
        [DataMember]
        public string WAREHOUSE_NAME
        {
            get { return _WAREHOUSE_NAME; }
            set
            {
                if ((_WAREHOUSE_NAME != value)) _WAREHOUSE_NAME = value;
            }
        }
        /// <summary>
        /// 付款单状态
        /// </summary>
        [DataMember]
        public Nullable<short> ACCEPTANCE_STATE
        {
            get { return _ACCEPTANCE_STATE; }
            set
            {
                // The numeric ACCEPTANCE_STATE and the text ACCEPTANCE_STATES have no mapping
                // here; changing the code leaves the text as it was, so both must be set together.
                if ((_ACCEPTANCE_STATE != value)) _ACCEPTANCE_STATE = value;
            }
        }
        /// <summary>
        /// 付款单状态文本
        /// </summary>
        [DataMember]
        public string ACCEPTANCE_STATES
        {
            get { return _ACCEPTANCE_STATES; }
            set
            {
                if ((_ACCEPTANCE_STATES != value)) _ACCEPTANCE_STATES = value;
            }
        }
        /// <summary>
        /// 验收人员标识
        /// </summary>
        [DataMember]
        public Nullable<int> STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                // STAFF_ID and STAFF_NAME, like the supplier pair, are not kept in step by this
                // class.
                if ((_STAFF_ID != value)) _STAFF_ID = value;
            }
        }
        /// <summary>
        /// 验收人员名称
        /// </summary>
        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if ((_STAFF_NAME != value)) _STAFF_NAME = value;
            }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                // OPERATE_DATE is the only real DateTime value. DateTime equality compares ticks
                // and ignores Kind, so a value with the same ticks but a different Kind counts as
                // equal, the write is skipped and the old Kind stays.
                if ((_OPERATE_DATE != value)) _OPERATE_DATE = value;
            }
        }
        /// <summary>
        /// 验收说明
        /// </summary>
        [DataMember]
        public string ACCEPTANCE_DESC
        {
            get { return _ACCEPTANCE_DESC; }
            set
            {
                if ((_ACCEPTANCE_DESC != value)) _ACCEPTANCE_DESC = value;
            }
        }
        /// <summary>
        /// 要求到货日期
        /// </summary>
        [DataMember]
        public string EXPECTED_DATE
        {
            get { return _EXPECTED_DATE; }
            set
            {
                // Unlike OPERATE_DATE, the expected date is a string, so the two date fields
                // cannot be compared without parsing this one first.
                if ((_EXPECTED_DATE != value)) _EXPECTED_DATE = value;
            }
        }
        /// <summary>
        /// 要求到货日期搜索开始日期
        /// </summary>
        [DataMember]
        public string EXPECTED_DATE_Start
        {
            get { return _EXPECTED_DATE_Start; }
            set
            {
                // The expected-date bounds follow the same rules as the acceptance-date bounds:
                // unparsed text, with no ordering check between Start and End.
                if ((_EXPECTED_DATE_Start != value)) _EXPECTED_DATE_Start = value;
            }
        }
        /// <summary>
        /// 要求到货日期搜索结束日期
        /// </summary>
        [DataMember]
        public string EXPECTED_DATE_End
        {
            get { return _EXPECTED_DATE_End; }
            set
            {
                if ((_EXPECTED_DATE_End != value)) _EXPECTED_DATE_End = value;
            }
        }
        /// <summary>
        /// 付款单状态
        /// </summary>
        [DataMember]
        public Nullable<short> BILLSITE_STATE
        {
            get { return _BILLSITE_STATE; }
            set
            {
                // BILLSITE_STATE is a third short state field alongside BILL_STATE and
                // ACCEPTANCE_STATE; none of the three is derived from another.
                if ((_BILLSITE_STATE != value)) _BILLSITE_STATE = value;
            }
        }

        /// <summary>
        /// 是否核算账目 0:未核算 1:已核算
        /// </summary>
        [DataMember]
        public Nullable<short> ACCOUNTED_TYPE
        {
            get { return _ACCOUNTED_TYPE; }
            set
            {
                // The setter does not limit the value to 0 or 1; null, 2 or a negative number is
                // stored just as given.
                if ((_ACCOUNTED_TYPE != value)) _ACCOUNTED_TYPE = value;
            }
        }
    }
    #endregion
}
