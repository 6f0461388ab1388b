/*
 * Azure.Data.Tables row describing a shopper level: its name, an int points value, a reward and
 * the next level's name.
 */
using Azure;
using Azure.Data.Tables;
using System;

namespace alroNex.Models
{
    public class ShopperConf: ITableEntity
    {        
        public string LevelName { get; set; }
        public int Points { get; set; }
        public string Reward { get; set; }
        public string NextLevel { get; set; }
        public string PartitionKey { get; set; }
        public string RowKey { get; set; }
        public DateTimeOffset? Timestamp { get; set; }
        public ETag ETag { get; set; }
            
    }
}
