/*
 * Describes one menu entry as a data-contract object: nullable ID, PID, name, order index, level,
 * icon, status, staff, operate date and description, plus a list of SYSTEMMODULEModel entries. The
 * scalar setters store a value only when it differs from the current one, while the list is an
 * auto-property with no such check. The module list starts as null because neither the constructor
 * nor the property initializes it, so readers must handle null as well as empty. Serialization
 * covers every DataMember property, including the nested module list.
 */
using System;

namespace AlsaRen.Common.Model
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class SYSTEMMENUModel
    {
        /// <summary>
        /// The constructor initializes nothing, so every scalar is null and the module list is null
        /// rather than empty until a caller or the serializer assigns it.
        /// </summary>
        public SYSTEMMENUModel()
        {
        }

        private int? _SYSTEMMENU_ID;
        /// <summary>
        /// SYSTEMMENU_PID has the same type as SYSTEMMENU_ID; nothing here checks its value against
        /// any other menu or rejects null.
        /// </summary>
        private int? _SYSTEMMENU_PID;
        private string _SYSTEMMENU_NAME;
        private int? _SYSTEMMENU_INDEX;
        private short? _SYSTEMMENU_LEVEL;
        private string _SYSTEMMENU_ICO;
        private short? _SYSTEMMENU_STATUS;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// OPERATE_DATE is a nullable DateTime rather than a string, unlike the time fields of the
        /// behavior record model.
        /// </summary>
        private DateTime? _OPERATE_DATE;
        private string _SYSTEMMENU_DESC;

        [System.Runtime.Serialization.DataMember()]
        public int? SYSTEMMENU_ID
        {
            get { return this._SYSTEMMENU_ID; }
            set
            {
                if ((this._SYSTEMMENU_ID != value))
                {
                    this._SYSTEMMENU_ID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? SYSTEMMENU_PID
        {
            get { return this._SYSTEMMENU_PID; }
            set
            {
                if ((this._SYSTEMMENU_PID != value))
                {
                    this._SYSTEMMENU_PID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SYSTEMMENU_NAME
        {
            get { return this._SYSTEMMENU_NAME; }
            set
            {
                if ((this._SYSTEMMENU_NAME != value))
                {
                    this._SYSTEMMENU_NAME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? SYSTEMMENU_INDEX
        {
            get { return this._SYSTEMMENU_INDEX; }
            set
            {
                if ((this._SYSTEMMENU_INDEX != value))
                {
                    this._SYSTEMMENU_INDEX = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public Int16? SYSTEMMENU_LEVEL
        {
            get { return this._SYSTEMMENU_LEVEL; }
            set
            {
                // Spells out what lifted != does for short?: it assigns when both sides have
                // values that differ, or when exactly one side is null. For example, stored 2 and
                // incoming 3 assigns; stored 2 and incoming null assigns through the HasValue
                // mismatch; two nulls skip the write.
                if (((this._SYSTEMMENU_LEVEL.HasValue
                            && (value.HasValue && (this._SYSTEMMENU_LEVEL.Value != value.Value)))
                            || (this._SYSTEMMENU_LEVEL.HasValue != value.HasValue)))
                {
                    this._SYSTEMMENU_LEVEL = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SYSTEMMENU_ICO
        {
            get { return this._SYSTEMMENU_ICO; }
            set
            {
                if ((this._SYSTEMMENU_ICO != value))
                {
                    this._SYSTEMMENU_ICO = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public Int16? SYSTEMMENU_STATUS
        {
            get { return this._SYSTEMMENU_STATUS; }
            set
            {
                if (((this._SYSTEMMENU_STATUS.HasValue
                            && (value.HasValue && (this._SYSTEMMENU_STATUS.Value != value.Value)))
                            || (this._SYSTEMMENU_STATUS.HasValue != value.HasValue)))
                {
                    this._SYSTEMMENU_STATUS = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? STAFF_ID
        {
            get { return this._STAFF_ID; }
            set
            {
                if ((this._STAFF_ID != value))
                {
                    this._STAFF_ID = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string STAFF_NAME
        {
            get { return this._STAFF_NAME; }
            set
            {
                if ((this._STAFF_NAME != value))
                {
                    this._STAFF_NAME = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public DateTime? OPERATE_DATE
        {
            get { return this._OPERATE_DATE; }
            set
            {
                // The DateTime Value comparison uses only ticks and ignores Kind, so the same
                // reading marked Utc and Local counts as equal, and the Kind of the stored value
                // is kept.
                if (((this._OPERATE_DATE.HasValue
                            && (value.HasValue && (this._OPERATE_DATE.Value != value.Value)))
                            || (this._OPERATE_DATE.HasValue != value.HasValue)))
                {
                    this._OPERATE_DATE = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string SYSTEMMENU_DESC
        {
            get { return this._SYSTEMMENU_DESC; }
            set
            {
                if ((this._SYSTEMMENU_DESC != value))
                {
                    this._SYSTEMMENU_DESC = value;
                }
            }
        }

        #region

        /// <summary>
        /// 二级菜单列表
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public System.Collections.Generic.List<SYSTEMMODULEModel> SystemModuleList { get; set; }

        #endregion
    }
}
