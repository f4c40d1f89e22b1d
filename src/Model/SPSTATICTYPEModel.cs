/*
 * Holds three nullable ids under a data contract. Nothing links or validates them, and each
 * setter's equality check only skips reassigning an equal value.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
/// <summary>
    /// SPSTATICTYPEModel
    /// </summary>

    [DataContract]
	public class SPSTATICTYPEModel
	{
		/// <summary>
		/// The constructor is empty, so all three ids start null. Deserialization through
		/// DataContractSerializer does not call it.
		/// </summary>
		public SPSTATICTYPEModel()
		{}
		#region Model
		private int? _SPSTATICTYPE_ID;
		private int? _SERVERPART_ID;
		private int? _SERVERPARTTYPE_ID;
        [DataMember]
        public int? SPSTATICTYPE_ID
		{
			set{ if( _SPSTATICTYPE_ID != value ) _SPSTATICTYPE_ID = value;}
			get{return _SPSTATICTYPE_ID;}
		}
        [DataMember]
        public int? SERVERPART_ID
		{
			set{ if( _SERVERPART_ID != value ) _SERVERPART_ID = value;}
			get{return _SERVERPART_ID;}
		}
        [DataMember]
        public int? SERVERPARTTYPE_ID
		{
			set{ if( _SERVERPARTTYPE_ID != value ) _SERVERPARTTYPE_ID = value;}
			get{return _SERVERPARTTYPE_ID;}
		}
		#endregion Model
	}
}
