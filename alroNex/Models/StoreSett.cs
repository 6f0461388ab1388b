/*
 * Holds a list of StoreSrlz items, created empty so callers can add to it without a null check.
 */
using System.Collections.Generic;
using Azure;
using Azure.Data.Tables;

namespace alroNex.Models
{
    public class StoreSett
    {
        public List<StoreSrlz> StoreSt { get; set; }
        public StoreSett()
        {
            StoreSt = new List<StoreSrlz>();
        }
    }
}
