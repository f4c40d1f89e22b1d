/*
 * Extends the EVALUATIONRULES entity with one serialized USER_ID using the same setter pattern;
 * data-contract serialization writes the base members first.
 */
using System;
using System.Runtime.Serialization;


namespace AlsaRen.Common.Model
{
        /// <summary>
    /// EVALUATIONRULES数据视图实体对象
    /// </summary>
    [DataContract]
    public class EVALUATIONRULESViewModel : EVALUATIONRULESModel
    {
		
        private Int32? _USER_ID;
		[DataMember]
		public Int32? USER_ID 
		{
			get{ return _USER_ID; }
			set{ 
                if(_USER_ID != value) { 
                    _USER_ID = value; 
                } 
            }
		}
		
    }
}
