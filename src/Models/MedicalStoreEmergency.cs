/*
 * Holds one emergency order as plain settable properties: customer name and e-mail, order number,
 * contact numbers, amount, medicines, address and status, with no logic of its own.
 */
using System;
using System.Web;

namespace MedDeliver.Models
{
    public class MedicalStoreEmergency
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string E_mail { get; set; }
        public Nullable<int> OrderNumber { get; set; }
        /// <summary>
        /// Nullable ints, so these may hold no value; as Int32 they keep no leading zeros.
        /// </summary>
        public Nullable<int> ContactNo { get; set; }
        public Nullable<int> AltNo { get; set; }
        public Nullable<int> Amount { get; set; }
        public string Medicines { get; set; }
        public string Address { get; set; }
        public string Status { get; set; }
    }
}
