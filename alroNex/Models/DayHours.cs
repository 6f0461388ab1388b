/*
 * Pairs a day-of-week label with its hours, both as free text.
 */
using System;

namespace alroNex.Models
{
    public class DayHours
    {
        public string DayOfWeek { get; set; }
        public string Hours { get; set; }
    }
}
