/*
 * Medical store row.
 */
using System;

namespace MedDeliver.Models
{
    public class MedicalStoreList
    {
        public int Id { get; set; }
        /// <summary>
        /// Emergency orders name their store by this value. The tests find a store owner's orders
        /// by matching OwnerName here.
        /// </summary>
        public string StoreNames { get; set; }
        public string OwnerName { get; set; }
        public string LicenseNumber { get; set; }
        public string LicenseOwnerName { get; set; }
        /// <summary>
        /// The store receives order mail at this address.
        /// </summary>
        public string E_mail { get; set; }
        public string TimeAvailability { get; set; }
        public Nullable<int> ContactNo { get; set; }
        public string OrderDuration { get; set; }
        public string StoreLocation { get; set; }
        public string DeliveryLocation { get; set; }
    }
}
