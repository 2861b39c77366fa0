/*
 * Medicine row whose quantity and price are nullable, so a row can be stored with only a name.
 */
using System;

namespace MedDeliver.Models
{
    public class MedicinesList
    {
        public int Id { get; set; }
        public string MedicineName { get; set; }
        public string MedicineWeight { get; set; }
        public string MedicineCompany { get; set; }
        public Nullable<int> Quantity { get; set; }
        public Nullable<int> Price { get; set; }
        public string Type { get; set; }
    }
}
