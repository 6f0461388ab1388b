/*
 * Plain record for one store as returned by the store service. The sign-up view model groups and
 * filters stores by Param5 as the city, orders them by Status, and shows Param4 as the street
 * address.
 */
using System;

namespace alroNex.Models
{
    public class StoreLyt2
    {
        public DateTime Timestamp { get; set; }
        public Guid UserId { get; set; }
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public int Param3 { get; set; }
        public string Param4 { get; set; }
        public string Param5 { get; set; }
        public string Param6 { get; set; }
        public string Param7 { get; set; }
        public string Param8 { get; set; }
        public decimal Param9 { get; set; }
        /// <summary>
        /// Holds a store image URL in the placeholder entries the sign-up view model builds.
        /// </summary>
        public string Link { get; set; }
        public string Status { get; set; }
        public string TimerName { get; set; }
        public DateTime StartTimer { get; set; }
        public string NumberTimer { get; set; }
        public DateTime EndTimer { get; set; }
        public string AdvAno { get; set; }
        public string Advts { get; set; }
        public string StorefrontParam { get; set; }
    }
}
