/*
 * Row type for the Azure.Data.Tables client. It holds a status, a store name, a change date, the
 * ClippedCp and ProccessedCP strings and three Parm strings, with PartitionKey, RowKey, Timestamp
 * and ETag satisfying ITableEntity.
 */
using Azure;
using Azure.Data.Tables;
using System;

namespace alroNex.Models
{
    public class Clipcp : ITableEntity
    {
        public Clipcp()
        {

        }
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }
        public DateTimeOffset? Timestamp { get; set; }
        public ETag ETag { get; set; }

        public string Status { get; set; }
        public string StoreName { get; set; }
        public DateTime ChangedDate { get; set; }
        public string ClippedCp { get; set; }
        public string ProccessedCP { get; set; }
        public string Parm1 { get; set; }
        public string Parm2 { get; set; }
        public string Parm3 { get; set; }
    }
}
