/*
 * Data-contract record for one content item, holding ids, title, links, an ordering index, scope
 * fields, audit stamps and a start and end window. Each member is a property backed by a private
 * nullable or string field. Only members marked DataMember are serialized by
 * DataContractSerializer, so the private fields travel only through their properties. Every setter
 * follows the same compare-then-assign pattern and has no other side effect.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Without explicit Order values, DataContractSerializer writes these members alphabetically by
    /// name, not in declaration order; renaming a property also renames its serialized element.
    /// </summary>
    [DataContract]
	public class RCMCONTENTModel
	{

		/// <summary>
		/// All backing fields start as null, so an unset member is serialized as a nil element by
		/// default rather than omitted.
		/// </summary>
		private int? _RCMCONTENT_ID;
		private int? _RCMTAG_ID;
		private string _TITLE;
		private int? _ITEM_ID;
		private string _ITEM_NAME;
		private string _IMAGE_URL;
		private string _LINK_URL;
		private string _CONTENT;
		private string _RCMCONTENT_DESC;
		private int? _RCMCONTENT_INDEX;
		private string _PROVINCE_CODE;
		private int? _SERVERPART_ID;
		private int? _SELLER_ID;
		private int? _ISVALID;
		private int? _CREATE_STAFF_ID;
		private string _CREATE_STAFF_NAME;
		private DateTime? _CREATE_DATE;
		private int? _UPDATE_STAFF_ID;
		private string _UPDATE_STAFF_NAME;
		private DateTime? _UPDATE_DATE;
		private int? _WECHATAPPSIGN_ID;
		private string _WECHATAPPSIGN_NAME;
		private string _WECHATAPP_APPID;
		private int? _OWNERUNIT_ID;
		private string _OWNERUNIT_NAME;
		private DateTime? _START_TIME;
		private DateTime? _END_TIME;

		/// <summary>
		/// The serialized name comes from the property, so RCMCONTENT_ID appears on the wire
		/// exactly as spelled here.
		/// </summary>
		[DataMember]
		public int? RCMCONTENT_ID
		{
			get
			{
				return _RCMCONTENT_ID;
			}
			set
			{
				// The inequality is the lifted nullable comparison: null against 5 differs and
				// writes, null against null does not, and 5 against 5 leaves the field untouched,
				// which yields the same state as writing it.
				if (_RCMCONTENT_ID != value)
				{
					_RCMCONTENT_ID = value;
				}
			}
		}

		[DataMember]
		public int? RCMTAG_ID
		{
			get
			{
				return _RCMTAG_ID;
			}
			set
			{
				if (_RCMTAG_ID != value)
				{
					_RCMTAG_ID = value;
				}
			}
		}

		[DataMember]
		public string TITLE
		{
			get
			{
				return _TITLE;
			}
			set
			{
				// String != compares contents ordinally, so assigning an equal string from another
				// instance skips the write, and the field keeps the earlier reference.
				if (_TITLE != value)
				{
					_TITLE = value;
				}
			}
		}

		[DataMember]
		public int? ITEM_ID
		{
			get
			{
				return _ITEM_ID;
			}
			set
			{
				if (_ITEM_ID != value)
				{
					_ITEM_ID = value;
				}
			}
		}

		[DataMember]
		public string ITEM_NAME
		{
			get
			{
				return _ITEM_NAME;
			}
			set
			{
				if (_ITEM_NAME != value)
				{
					_ITEM_NAME = value;
				}
			}
		}

		[DataMember]
		public string IMAGE_URL
		{
			get
			{
				return _IMAGE_URL;
			}
			set
			{
				if (_IMAGE_URL != value)
				{
					_IMAGE_URL = value;
				}
			}
		}

		[DataMember]
		public string LINK_URL
		{
			get
			{
				return _LINK_URL;
			}
			set
			{
				if (_LINK_URL != value)
				{
					_LINK_URL = value;
				}
			}
		}

		[DataMember]
		public string CONTENT
		{
			get
			{
				return _CONTENT;
			}
			set
			{
				if (_CONTENT != value)
				{
					_CONTENT = value;
				}
			}
		}

		[DataMember]
		public string RCMCONTENT_DESC
		{
			get
			{
				return _RCMCONTENT_DESC;
			}
			set
			{
				if (_RCMCONTENT_DESC != value)
				{
					_RCMCONTENT_DESC = value;
				}
			}
		}

		/// <summary>
		/// RCMCONTENT_INDEX is nullable, and nothing here enforces uniqueness or a range, so
		/// ordering by it must handle null and ties.
		/// </summary>
		[DataMember]
		public int? RCMCONTENT_INDEX
		{
			get
			{
				return _RCMCONTENT_INDEX;
			}
			set
			{
				if (_RCMCONTENT_INDEX != value)
				{
					_RCMCONTENT_INDEX = value;
				}
			}
		}

		[DataMember]
		public string PROVINCE_CODE
		{
			get
			{
				return _PROVINCE_CODE;
			}
			set
			{
				if (_PROVINCE_CODE != value)
				{
					_PROVINCE_CODE = value;
				}
			}
		}

		[DataMember]
		public int? SERVERPART_ID
		{
			get
			{
				return _SERVERPART_ID;
			}
			set
			{
				if (_SERVERPART_ID != value)
				{
					_SERVERPART_ID = value;
				}
			}
		}

		[DataMember]
		public int? SELLER_ID
		{
			get
			{
				return _SELLER_ID;
			}
			set
			{
				if (_SELLER_ID != value)
				{
					_SELLER_ID = value;
				}
			}
		}

		/// <summary>
		/// ISVALID is a nullable int rather than a bool, so it can hold null or any integer, not
		/// only two states.
		/// </summary>
		[DataMember]
		public int? ISVALID
		{
			get
			{
				return _ISVALID;
			}
			set
			{
				if (_ISVALID != value)
				{
					_ISVALID = value;
				}
			}
		}

		[DataMember]
		public int? CREATE_STAFF_ID
		{
			get
			{
				return _CREATE_STAFF_ID;
			}
			set
			{
				if (_CREATE_STAFF_ID != value)
				{
					_CREATE_STAFF_ID = value;
				}
			}
		}

		[DataMember]
		public string CREATE_STAFF_NAME
		{
			get
			{
				return _CREATE_STAFF_NAME;
			}
			set
			{
				if (_CREATE_STAFF_NAME != value)
				{
					_CREATE_STAFF_NAME = value;
				}
			}
		}

		[DataMember]
		public DateTime? CREATE_DATE
		{
			get
			{
				return _CREATE_DATE;
			}
			set
			{
				// DateTime? comparison checks ticks only, not Kind, so a UTC value and a local
				// value with equal ticks count as equal, and the later one is not written.
				if (_CREATE_DATE != value)
				{
					_CREATE_DATE = value;
				}
			}
		}

		[DataMember]
		public int? UPDATE_STAFF_ID
		{
			get
			{
				return _UPDATE_STAFF_ID;
			}
			set
			{
				if (_UPDATE_STAFF_ID != value)
				{
					_UPDATE_STAFF_ID = value;
				}
			}
		}

		[DataMember]
		public string UPDATE_STAFF_NAME
		{
			get
			{
				return _UPDATE_STAFF_NAME;
			}
			set
			{
				if (_UPDATE_STAFF_NAME != value)
				{
					_UPDATE_STAFF_NAME = value;
				}
			}
		}

		[DataMember]
		public DateTime? UPDATE_DATE
		{
			get
			{
				return _UPDATE_DATE;
			}
			set
			{
				if (_UPDATE_DATE != value)
				{
					_UPDATE_DATE = value;
				}
			}
		}

		[DataMember]
		public int? WECHATAPPSIGN_ID
		{
			get
			{
				return _WECHATAPPSIGN_ID;
			}
			set
			{
				if (_WECHATAPPSIGN_ID != value)
				{
					_WECHATAPPSIGN_ID = value;
				}
			}
		}

		[DataMember]
		public string WECHATAPPSIGN_NAME
		{
			get
			{
				return _WECHATAPPSIGN_NAME;
			}
			set
			{
				if (_WECHATAPPSIGN_NAME != value)
				{
					_WECHATAPPSIGN_NAME = value;
				}
			}
		}

		[DataMember]
		public string WECHATAPP_APPID
		{
			get
			{
				return _WECHATAPP_APPID;
			}
			set
			{
				if (_WECHATAPP_APPID != value)
				{
					_WECHATAPP_APPID = value;
				}
			}
		}

		[DataMember]
		public int? OWNERUNIT_ID
		{
			get
			{
				return _OWNERUNIT_ID;
			}
			set
			{
				if (_OWNERUNIT_ID != value)
				{
					_OWNERUNIT_ID = value;
				}
			}
		}

		[DataMember]
		public string OWNERUNIT_NAME
		{
			get
			{
				return _OWNERUNIT_NAME;
			}
			set
			{
				if (_OWNERUNIT_NAME != value)
				{
					_OWNERUNIT_NAME = value;
				}
			}
		}

		/// <summary>
		/// Nothing links START_TIME to END_TIME: either may be null, and no check keeps the start
		/// before the end.
		/// </summary>
		[DataMember]
		public DateTime? START_TIME
		{
			get
			{
				return _START_TIME;
			}
			set
			{
				if (_START_TIME != value)
				{
					_START_TIME = value;
				}
			}
		}

		[DataMember]
		public DateTime? END_TIME
		{
			get
			{
				return _END_TIME;
			}
			set
			{
				if (_END_TIME != value)
				{
					_END_TIME = value;
				}
			}
		}
	}
}
