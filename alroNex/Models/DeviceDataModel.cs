/*
 * Per-customer device record in two SDK styles. DeviceData derives from the Cosmos Table base, and
 * its constructor keys a row by store id and then customer id. DeviceData2 implements
 * Azure.Data.Tables ITableEntity and holds StoreId and CustomerId as extra columns beside keys the
 * caller sets.
 */
using System;
using Azure;
using TableEntity = Microsoft.Azure.Cosmos.Table.TableEntity;
using ITableEntity = Azure.Data.Tables.ITableEntity;

namespace alroNex.Models
{
    public class DeviceData : TableEntity
    {
        public DeviceData()
        {

        }
        public DeviceData(string storeid, string customerid)
        {
            this.PartitionKey = storeid;
            this.RowKey = customerid;
        }
        public string TokenPushNotif { get; set; }
        public string DeviceOs { get; set; }
        public string DeviceVer { get; set; }
        public string AppVer { get; set; }
        public string LastConneted { get; set; }
        public string Parm1 { get; set; }
        public string Parm2 { get; set; }
        public string Parm3 { get; set; }
        public string Status { get; set; }
    }
    /// <summary>
    /// LastConneted is a string in both classes, so any time comparison needs parsing, and no
    /// format is fixed here.
    /// </summary>
    public class DeviceData2 : ITableEntity
    {
        public string TokenPushNotif { get; set; }
        public string DeviceOs { get; set; }
        public string DeviceVer { get; set; }
        public string AppVer { get; set; }
        public string LastConneted { get; set; }
        public string Parm1 { get; set; }
        public string Parm2 { get; set; }
        public string Parm3 { get; set; }
        public string Status { get; set; }
        public string StoreId { get; set; }
        public string CustomerId { get; set; }
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }
        public DateTimeOffset? Timestamp { get; set; }
        public ETag ETag { get; set; }
    }
}
