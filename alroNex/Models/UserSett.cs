/*
 * Holds a list of CustSerilz items, created empty by the constructor so callers can add to it
 * without a null check.
 */
using System.Collections.Generic;
using Azure;
using Azure.Data.Tables;

namespace alroNex.Models
{
    public class UserSett
    {

        public List<CustSerilz> Userstt { get; set; }
        public UserSett()
        {

            Userstt = new List<CustSerilz>();
        }
    }
}
