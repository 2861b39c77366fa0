/*
 * Entity Framework Core context over PostgreSQL with one table set per model class; every new
 * context reads its connection string from the application configuration.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace MedDeliver.Models
{
    public class Database1Entities : DbContext
    {
        public DbSet<Emergency> Emergencies { get; set; }
        public DbSet<MedicalStoreList> MedicalStoreLists { get; set; }
        public DbSet<UserRecord> UserRecords { get; set; }
        public DbSet<MedicinesList> MedicinesLists { get; set; }
        public DbSet<OrderInvoice> OrderInvoices { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder options)
        {
            // If no Database1Entities entry exists in the configuration, the lookup yields null
            // and this line throws.
            options.UseNpgsql(ConfigurationManager.ConnectionStrings["Database1Entities"].ConnectionString);
        }
    }
}
