/*
 * Carries one business approval step as a flat data object: approval and step ids, the Proinst_ID
 * and Accept_Code values, Serverpart and ServerpartShop identity, staff and approver, start and
 * end dates, reject details and several state values. Most values live in private fields behind
 * properties whose setters write only when the new value differs from the stored one. The four
 * properties at the end are auto-implemented and assign on every set. Dates and the Serverpart_IDS
 * and Serverpart_Codes values are plain strings, so nothing is parsed or checked here and any
 * conversion falls to the code that reads them.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    public class BusinessProcessModel
    {

        /// <summary>
        /// 业务审批ID
        /// </summary>
        private Nullable<int> _BusinessApproval_ID;
        [DataMember]
        public Nullable<int> BusinessApproval_ID
        {
            set
            {
                // This is a lifted Nullable<int> comparison: null versus 12 differs and 12 is
                // written, 12 versus 12 is equal and skipped, and setting null over null does
                // nothing.
                if (_BusinessApproval_ID != value)
                {
                    _BusinessApproval_ID = value;
                }
            }
            get
            {
                return _BusinessApproval_ID;
            }

        }

        /// <summary>
        /// 业务审批环节ID
        /// </summary>
        private Nullable<int> _BusinessProcess_ID;
        [DataMember]
        public Nullable<int> BusinessProcess_ID
        {
            set
            {
                if (_BusinessProcess_ID != value)
                {
                    _BusinessProcess_ID = value;
                }
            }
            get
            {
                return _BusinessProcess_ID;
            }

        }

        /// <summary>
        /// 审批环节名称
        /// </summary>

        private String _BusinessProcess_Name;
        [DataMember]
        public String BusinessProcess_Name
        {
            set
            {
                // String != is a content comparison, so an equal string in a new instance is not
                // stored and the field keeps the first instance; null and "" count as different.
                if (_BusinessProcess_Name != value)
                {
                    _BusinessProcess_Name = value;
                }
            }
            get
            {
                return _BusinessProcess_Name;
            }

        }
        /// <summary>
        /// 项目进展ID
        /// </summary>

        private Nullable<int> _Proinst_ID;
        [DataMember]
        public Nullable<int> Proinst_ID
        {
            set
            {
                if (_Proinst_ID != value)
                {
                    _Proinst_ID = value;
                }
            }
            get
            {
                return _Proinst_ID;
            }

        }

        /// <summary>
        /// 业务类型
        /// </summary>

        private String _Operation_Type;
        /// <summary>
        /// Free text with no list of allowed values; an unknown operation type is stored as given.
        /// </summary>
        [DataMember]
        public String Operation_Type
        {
            set
            {
                if (_Operation_Type != value)
                {
                    _Operation_Type = value;
                }
            }
            get
            {
                return _Operation_Type;
            }

        }
        /// <summary>
        /// 受理单号
        /// </summary>

        private String _Accept_Code;
        /// <summary>
        /// Stored exactly as passed, with no trimming or case folding, so "a1" and "A1 " are two
        /// different codes.
        /// </summary>
        [DataMember]
        public String Accept_Code
        {
            set
            {
                if (_Accept_Code != value)
                {
                    _Accept_Code = value;
                }
            }
            get
            {
                return _Accept_Code;
            }

        }

        /// <summary>
        /// Serverpart_ID is a single nullable int, while Serverpart_IDS further down is text; the
        /// two are independent, and setting one never updates the other.
        /// </summary>
        private Nullable<int> _Serverpart_ID;
        [DataMember]
        public Nullable<int> Serverpart_ID
        {
            set
            {
                if (_Serverpart_ID != value)
                {
                    _Serverpart_ID = value;
                }
            }
            get
            {
                return _Serverpart_ID;
            }

        }


        private String _Serverpart_Name;
        [DataMember]
        public String Serverpart_Name
        {
            set
            {
                if (_Serverpart_Name != value)
                {
                    _Serverpart_Name = value;
                }
            }
            get
            {
                return _Serverpart_Name;
            }

        }

        /// <summary>
        /// Unlike Serverpart_ID, this id is a string, so it is compared and stored as text: "07"
        /// and "7" count as different values, and a non-numeric id is accepted.
        /// </summary>
        private string _ServerpartShop_ID;
        [DataMember]
        public string ServerpartShop_ID
        {
            set
            {
                if (_ServerpartShop_ID != value)
                {
                    _ServerpartShop_ID = value;
                }
            }
            get
            {
                return _ServerpartShop_ID;
            }

        }


        private String _ServerpartShop_Name;
        [DataMember]
        public String ServerpartShop_Name
        {
            set
            {
                if (_ServerpartShop_Name != value)
                {
                    _ServerpartShop_Name = value;
                }
            }
            get
            {
                return _ServerpartShop_Name;
            }

        }

        private Nullable<int> _Staff_ID;
        [DataMember]
        public Nullable<int> Staff_ID
        {
            set
            {
                if (_Staff_ID != value)
                {
                    _Staff_ID = value;
                }
            }
            get
            {
                return _Staff_ID;
            }

        }


        private String _Staff_Name;
        [DataMember]
        public String Staff_Name
        {
            set
            {
                if (_Staff_Name != value)
                {
                    _Staff_Name = value;
                }
            }
            get
            {
                return _Staff_Name;
            }

        }

        /// <summary>
        /// Approver fields are separate from Staff_ID and Staff_Name. Both pairs can hold values at
        /// once, and no rule here stops an id and its name from disagreeing.
        /// </summary>
        private Nullable<int> _ApproveStaff_ID;
        [DataMember]
        public Nullable<int> ApproveStaff_ID
        {
            set
            {
                if (_ApproveStaff_ID != value)
                {
                    _ApproveStaff_ID = value;
                }
            }
            get
            {
                return _ApproveStaff_ID;
            }

        }


         private String _ApproveStaff_Name;
         [DataMember]
         public String ApproveStaff_Name
         {
             set
             {
                 if (_ApproveStaff_Name != value)
                 {
                     _ApproveStaff_Name = value;
                 }
             }
             get
             {
                 return _ApproveStaff_Name;
             }

         }

        /// <summary>
        /// Start and end dates are strings, not DateTime. No parsing happens on set, two spellings
        /// of the same day compare as different, and ordering by these properties sorts text rather
        /// than time; an end before the start is accepted.
        /// </summary>
        private String _BusinessProcess_StartDate;
        [DataMember]
        public String BusinessProcess_StartDate
        {
            set
            {
                if (_BusinessProcess_StartDate != value)
                {
                    _BusinessProcess_StartDate = value;
                }
            }
            get
            {
                return _BusinessProcess_StartDate;
            }

        }

        private String _BusinessProcess_EndDate;
        [DataMember]
        public String BusinessProcess_EndDate
        {
            set
            {
                if (_BusinessProcess_EndDate != value)
                {
                    _BusinessProcess_EndDate = value;
                }
            }
            get
            {
                return _BusinessProcess_EndDate;
            }

        }

        /// <summary>
        /// One string rather than a collection: if it lists several ids, they share a single text
        /// value, and nothing here splits, trims or validates them. Serverpart_Codes below behaves
        /// the same way.
        /// </summary>
        private String _Serverpart_IDS;
        [DataMember]
        public String Serverpart_IDS
        {
            set
            {
                if (_Serverpart_IDS != value)
                {
                    _Serverpart_IDS = value;
                }
            }
            get
            {
                return _Serverpart_IDS;
            }

        }

        private String _Serverpart_Codes;
        [DataMember]
        public String Serverpart_Codes
        {
            set
            {
                if (_Serverpart_Codes != value)
                {
                    _Serverpart_Codes = value;
                }
            }
            get
            {
                return _Serverpart_Codes;
            }

        }

        /// <summary>
        /// Reject details are independent of the approver fields. Setting approver values does not
        /// clear them, so one record can hold both an approver and a reject reason.
        /// </summary>
        private String _RejectStaff_Name;
        [DataMember]
        public String RejectStaff_Name
        {
            set
            {
                if (_RejectStaff_Name != value)
                {
                    _RejectStaff_Name = value;
                }
            }
            get
            {
                return _RejectStaff_Name;
            }

        }

        private String _Reject_Info;
        [DataMember]
        public String Reject_Info
        {
            set
            {
                if (_Reject_Info != value)
                {
                    _Reject_Info = value;
                }
            }
            get
            {
                return _Reject_Info;
            }

        }

        /// <summary>
        /// BusinessProcess_State is one nullable number, while BusinessProcess_StateSearch below is
        /// separate text; neither setter updates the other.
        /// </summary>
        private Nullable<int> _BusinessProcess_State;
        [DataMember]
        public Nullable<int> BusinessProcess_State
        {
            set
            {
                if (_BusinessProcess_State != value)
                {
                    _BusinessProcess_State = value;
                }
            }
            get
            {
                return _BusinessProcess_State;
            }

        }

        private String _BusinessProcess_StateSearch;
        [DataMember]
        public String BusinessProcess_StateSearch
        {
            set
            {
                if (_BusinessProcess_StateSearch != value)
                {
                    _BusinessProcess_StateSearch = value;
                }
            }
            get
            {
                return _BusinessProcess_StateSearch;
            }

        }

        private String _BusinessProcess_Desc;
        [DataMember]
        public String BusinessProcess_Desc
        {
            set
            {
                if (_BusinessProcess_Desc != value)
                {
                    _BusinessProcess_Desc = value;
                }
            }
            get
            {
                return _BusinessProcess_Desc;
            }

        }


        /// <summary>
        /// From here on the properties are auto-implemented, so each set assigns directly without
        /// the equality check used above; for the nullable ints the stored result is the same
        /// either way. ModuleGuid is a plain string and is not checked to be a valid Guid.
        /// </summary>
        [DataMember]
        public Nullable<int> BillState { get; set; }
        [DataMember]
        public Nullable<int> PendState { get; set; }

        /// <summary>
        /// 单据Guid
        /// </summary>
        [DataMember]
        public string ModuleGuid { get; set; }


        /// <summary>
        /// 下环节ID
        /// </summary>
        [DataMember]
        public Nullable<int> NextState { get; set; }
    }
}
