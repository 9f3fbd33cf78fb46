// The astrology service's records, as its JSON answers give them.
using System;
using System.Collections.Generic;

namespace ZALTARA.Models
{
    /// <summary>
    /// Each row gives the sign both as text (sign, rashi_name) and as the number rashi_no.
    /// rashi_no, nakshatra_no and final_long are typed numbers, so they can be compared or used as
    /// indexes without parsing.
    /// </summary>
    public class swetestData_new
    {
        public string planet { get; set; }
        public string planethindi { get; set; }
        public string sign { get; set; }
        public string rashi_name { get; set; }
        public int rashi_no { get; set; }
        public double final_long { get; set; }
        public int nakshatra_no { get; set; }
    }

    /// <summary>
    /// Every field is a string, even date, time, sunrise and sunset, and latlon holds both
    /// coordinates in one text. A reader that needs a number or a time must parse it.
    /// </summary>
    public class ASJhorobasics
    {
        public string name { get; set; }
        public string date { get; set; }
        public string time { get; set; }
        public string city { get; set; }
        public string latlon { get; set; }
        public string gan { get; set; }
        public string nadi { get; set; }
        public string Nakshatra { get; set; }
        public string nakshatracharan { get; set; }
        public string namakshar_hindieng { get; set; }
        public string paaya { get; set; }
        public string varg { get; set; }
        public string vashy { get; set; }
        public string yoni { get; set; }
        public string month { get; set; }
        public string paksh { get; set; }
        public string tithi { get; set; }
        public string sambat { get; set; }
        public string hansak { get; set; }
        public string yog { get; set; }
        public string karan { get; set; }
        public string ayan { get; set; }
        public string gola { get; set; }
        public string ritu { get; set; }
        public string sunrise { get; set; }
        public string sunset { get; set; }
        public string sunsign { get; set; }
        public string moonsign { get; set; }
        public string lagna { get; set; }
    }

    /// <summary>
    /// Unlike ASJhorobasics, sunrise and sunset are DateTime here and samvat_year is an int. A
    /// value the answer leaves out stays at DateTime.MinValue or 0.
    /// </summary>
    public class panchangcomp_today_V2
    {
        public string name { get; set; }
        public string month_name { get; set; }
        public string paksh { get; set; }
        public int samvat_year { get; set; }
        public string samvat_name { get; set; }
        public string suryaayan { get; set; }
        public string suryagola { get; set; }
        public string ritu { get; set; }
        public DateTime sunrise { get; set; }
        public DateTime sunset { get; set; }
    }

    /// <summary>
    /// This is the top of a three-level shape: dataChalit lists DataChalit entries, and each entry
    /// holds a chart address and its vargasChalit rows.
    /// </summary>
    public class RootChalit
    {
        public List<DataChalit> dataChalit { get; set; }
    }

    public class DataChalit
    {
        public string charturl { get; set; }
        public List<vargasChalit> Varg { get; set; }
    }

    /// <summary>
    /// Every value is a string, so planetsinbhava carries all its names in one text.
    /// </summary>
    public class vargasChalit
    {
        public string bhavaarambh { get; set; }
        public string bhavmadhy { get; set; }
        public string planetsinbhava { get; set; }
    }

    /// <summary>
    /// This has the same shape as RootChalit, but with its own list name and karkansh rows, so it
    /// needs a class of its own.
    /// </summary>
    public class RootKS
    {
        public List<DataKS> dataKS { get; set; }
    }

    public class DataKS
    {
        public string charturl { get; set; }
        public List<karkansh> Varg { get; set; }
    }

    public class karkansh
    {
        public string planet_name { get; set; }
        public string kaarka { get; set; }
        public string bhavrashi { get; set; }
    }

    /// <summary>
    /// Besides id there is one string per body. The keys are spelled differently from
    /// NaisargikData's (mer, jup against mercury, jupiter), so one class cannot read both answers.
    /// </summary>
    public class RashiVargClass
    {
        public string id { get; set; }
        public string sun { get; set; }
        public string moon { get; set; }
        public string mars { get; set; }
        public string mer { get; set; }
        public string jup { get; set; }
        public string ven { get; set; }
        public string sat { get; set; }
        public string rahu { get; set; }
        public string ketu { get; set; }
    }

    /// <summary>
    /// Each row names its planet in planet and has one string column for each body.
    /// </summary>
    public class NaisargikData
    {
        public string planet { get; set; }
        public string sun { get; set; }
        public string moon { get; set; }
        public string mars { get; set; }
        public string mercury { get; set; }
        public string jupiter { get; set; }
        public string venus { get; set; }
        public string saturn { get; set; }
        public string rahu { get; set; }
        public string ketu { get; set; }
    }

    /// <summary>
    /// There are twelve sign columns between sarvashtak and total, all strings. Summing them needs
    /// parsing, and total is kept as sent, never recomputed.
    /// </summary>
    public class ashtakvarg
    {
        public string sarvashtak { get; set; }
        public string mesh { get; set; }
        public string vrish { get; set; }
        public string mithun { get; set; }
        public string kark { get; set; }
        public string singh { get; set; }
        public string kanya { get; set; }
        public string tula { get; set; }
        public string vrishchik { get; set; }
        public string dhanu { get; set; }
        public string makar { get; set; }
        public string kumbh { get; set; }
        public string meen { get; set; }
        public string total { get; set; }
    }

    public class TaaraChakra
    {
        public string janm { get; set; }
        public string sampat { get; set; }
        public string vipat { get; set; }
        public string kshem { get; set; }
        public string pratyari { get; set; }
        public string saadhak { get; set; }
        public string vadh { get; set; }
        public string mitra { get; set; }
        public string atimitra { get; set; }
    }

    public class lagnaphalit
    {
        public string lagn { get; set; }
        public string health { get; set; }
        public string physic { get; set; }
        public string personality { get; set; }
    }

    /// <summary>
    /// The four count-like fields are strings, so a numeric comparison needs int.Parse first.
    /// </summary>
    public class parijaat
    {
        public string planet { get; set; }
        public string ownrashi { get; set; }
        public string uchchrashi { get; set; }
        public string atimitrarashi { get; set; }
        public string Vargekya { get; set; }
        public string yogvishesh { get; set; }
    }
}
