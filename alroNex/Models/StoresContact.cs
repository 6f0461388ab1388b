/*
 * Holds a store's name, address, phone number and two separate DayHours lists. The constructor
 * creates both lists empty, so they can be filled without null checks.
 */
using System.Collections.Generic;
using Azure;
using Azure.Data.Tables;

namespace alroNex.Models
{
    public class StoresContact
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string PhoneNumber { get; set; }
        public List<DayHours> Hours { get; set; }
        public List<DayHours> Hours2 { get; set; }
        public StoresContact()
        {
            Hours = new List<DayHours>();
            Hours2 = new List<DayHours>();
        }
    }
}
