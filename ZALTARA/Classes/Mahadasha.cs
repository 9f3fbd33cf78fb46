// The mahadashas, which MultiTabPage and MyPopup both read.
using System;
using System.Collections.Generic;

namespace ZALTARA.Classes
{
    /// <summary>
    /// A mahadasha with its start, end and whole-number period.
    /// </summary>
    public class mahadasha_base
    {
        public string mahadashaplanet { get; set; }
        public DateTime mahadasha_start { get; set; }
        public DateTime mahadasha_end { get; set; }
        public int mahadasha_period { get; set; }
        /// <summary>
        /// The nested antardashas. This stays null unless the source sets it, so check it before
        /// looping.
        /// </summary>
        public List<antardasha_data> GetAntardasha_Datas { get; set; }
    }

    public class antardasha_data
    {
        public string antardashaplanet { get; set; }
        public DateTime antardasha_start { get; set; }
        public DateTime antardasha_end { get; set; }
        /// <summary>
        /// This is a double, unlike the int mahadasha_period on mahadasha_base, so it can hold a
        /// fractional value such as 2.5.
        /// </summary>
        public double mahadasha_period { get; set; }
    }
}
