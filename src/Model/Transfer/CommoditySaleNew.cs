/*
 * Holds one commodity sales summary row. It has an id, start and end dates, serverpart, shop,
 * machine and commodity codes, commodity type and name, and totals for count, amount, off-amount
 * and TICKTE_COUNT. Each property forwards straight to its private backing field with no checks,
 * so any value, including a negative or an out-of-order date pair, is stored exactly as given.
 */
using System;
namespace AlsaRen.Common.Model.Transfer
{
    public class CommoditySaleNew
    {
        /// <summary>
        /// The id and all four totals are non-nullable decimals, so an unset row reads 0 here
        /// rather than null. Callers cannot tell a missing total from a real zero.
        /// </summary>
        private decimal _COMMODITYSALE_ID;
        public decimal COMMODITYSALE_ID
        {
            set { _COMMODITYSALE_ID = value; }
            get { return _COMMODITYSALE_ID; }
        }
        /// <summary>
        /// Only the two dates are nullable; an unset date stays null instead of DateTime.MinValue.
        /// </summary>
        private DateTime? _STARTDATE;
        public DateTime? STARTDATE
        {
            set { _STARTDATE = value; }
            get { return _STARTDATE; }
        }
        private DateTime? _ENDDATE;
        public DateTime? ENDDATE
        {
            set { _ENDDATE = value; }
            get { return _ENDDATE; }
        }
        private string _SERVERPARTCODE;
        public string SERVERPARTCODE
        {
            set { _SERVERPARTCODE = value; }
            get { return _SERVERPARTCODE; }
        }
        private string _SHOPCODE;
        public string SHOPCODE
        {
            set { _SHOPCODE = value; }
            get { return _SHOPCODE; }
        }
        private string _COMMODITY_TYPE;
        public string COMMODITY_TYPE
        {
            set { _COMMODITY_TYPE = value; }
            get { return _COMMODITY_TYPE; }
        }
        private string _COMMODITY_CODE;
        public string COMMODITY_CODE
        {
            set { _COMMODITY_CODE = value; }
            get { return _COMMODITY_CODE; }
        }
        private string _COMMODITY_NAME;
        public string COMMODITY_NAME
        {
            set { _COMMODITY_NAME = value; }
            get { return _COMMODITY_NAME; }
        }
        private string _MACHINECODE;
        public string MACHINECODE
        {
            set { _MACHINECODE = value; }
            get { return _MACHINECODE; }
        }
        private decimal _TOTAL_COUNT;
        public decimal TOTAL_COUNT
        {
            set { _TOTAL_COUNT = value; }
            get { return _TOTAL_COUNT; }
        }
        private decimal _TOTAL_AMOUNT;
        public decimal TOTAL_AMOUNT
        {
            set { _TOTAL_AMOUNT = value; }
            get { return _TOTAL_AMOUNT; }
        }
        private decimal _TOTAL_OFFAMOUNT;
        public decimal TOTAL_OFFAMOUNT
        {
            set { _TOTAL_OFFAMOUNT = value; }
            get { return _TOTAL_OFFAMOUNT; }
        }
        private decimal _TICKTE_COUNT;
        public decimal TICKTE_COUNT
        {
            set { _TICKTE_COUNT = value; }
            get { return _TICKTE_COUNT; }
        }
        /// <summary>
        /// The empty constructor leaves every field at its default: decimals at 0, strings null and
        /// dates null.
        /// </summary>
        public CommoditySaleNew()
        {
        }
    }

}
