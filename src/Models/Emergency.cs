/*
 * Emergency order row that adds gender, birth date, password and the target store name to its
 * inherited fields.
 */
using System;

namespace MedDeliver.Models
{
    public class Emergency : MedicalStoreEmergency
    {
        public string Gender { get; set; }
        public Nullable<DateTime> D_O_B { get; set; }
        public string Password { get; set; }
        public string MedicalStoreName { get; set; }
    }
}
