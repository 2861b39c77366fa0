/*
 * Invoice row that records who bought which medicine, how many, at what unit and total price, and
 * when.
 */
using System;

namespace MedDeliver.Models
{
    public class OrderInvoice
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string MedicineName { get; set; }
        public Nullable<int> AmountOfMedicine { get; set; }
        public Nullable<int> PricePerOne { get; set; }
        public Nullable<int> TotalPrice { get; set; }
        public Nullable<DateTime> Date { get; set; }
    }
}
