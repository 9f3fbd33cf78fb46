// Stands in for the app's astrology server: planets by mean daily motion from J2000, and the tables read from them.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

static class Astro
{
    static readonly string[] Planets = "सूर्य चन्द्र मंगल बुध गुरु शुक्र शनि लग्न राहू केतु".Split(' ');
    static readonly string[] PlanetsEnglish = "Sun Moon Mars Mercury Jupiter Venus Saturn Ascendant Rahu Ketu".Split(' ');
    static readonly string[] Signs = "मेष वृषभ मिथुन कर्क सिंह कन्या तुला वृश्चिक धनु मकर कुम्भ मीन".Split(' ');
    static readonly string[] SignsEnglish = "Aries Taurus Gemini Cancer Leo Virgo Libra Scorpio Sagittarius Capricorn Aquarius Pisces".Split(' ');
    static readonly string[] Nakshatras = "अश्विनी भरणी कृत्तिका रोहिणी मृगशिरा आर्द्रा पुनर्वसु पुष्य आश्लेषा मघा पूर्वाफाल्गुनी उत्तराफाल्गुनी हस्त चित्रा स्वाति विशाखा अनुराधा ज्येष्ठा मूल पूर्वाषाढ़ा उत्तराषाढ़ा श्रवण धनिष्ठा शतभिषा पूर्वाभाद्रपद उत्तराभाद्रपद रेवती".Split(' ');
    static readonly string[] Yogas = "विष्कुम्भ प्रीति आयुष्मान सौभाग्य शोभन अतिगण्ड सुकर्मा धृति शूल गण्ड वृद्धि ध्रुव व्याघात हर्षण वज्र सिद्धि व्यतीपात वरीयान परिघ शिव सिद्ध साध्य शुभ शुक्ल ब्रह्म इन्द्र वैधृति".Split(' ');
    static readonly string[] Namakshar = "चू चे चो ला ली लू ले लो अ इ उ ए ओ वा वी वू वे वो का की कु घ ङ छ के को हा ही हु हे हो डा डी डू डे डो मा मी मू मे मो टा टी टू टे टो पा पी पू ष ण ठ पे पो रा री रू रे रो ता ती तू ते तो ना नी नू ने नो या यी यू ये यो भा भी भू धा फा ढा भे भो जा जी खी खू खे खो गा गी गू गे गो सा सी सू से सो दा दी दू थ झ ञ दे दो चा ची".Split(' ');
    static readonly string[] Samvat = "प्रभव विभव शुक्ल प्रमोद प्रजापति अंगिरा श्रीमुख भाव युवा धाता ईश्वर बहुधान्य प्रमाथी विक्रम वृष चित्रभानु सुभानु तारण पार्थिव व्यय सर्वजित सर्वधारी विरोधी विकृति खर नंदन विजय जय मन्मथ दुर्मुख हेमलम्ब विलम्ब विकारी शार्वरी प्लव शुभकृत शोभन क्रोधी विश्वावसु पराभव प्लवंग कीलक सौम्य साधारण विरोधकृत परिधावी प्रमादी आनंद राक्षस नल पिंगल कालयुक्त सिद्धार्थी रौद्र दुर्मति दुंदुभि रुधिरोद्गारी रक्ताक्षी क्रोधन क्षय".Split(' ');
    static readonly string[] Vargas = "D1 D9 D10 D2 D3 D7 D12 D16 D30 D60 D4 D20 D24 D27 D40 D45".Split(' ');
    static readonly string[] NaturalFriendship = "-FFNFEEEE F-NFNNNEE FF-EFNNEF FEN-NFNFN FFFE-ENNN EENFN-FFN EEEFNF-FN EEEFNFF-N EEFNNFNN-".Split(' ');
    static readonly string[][] AshtakBindus = new[] {
        "124789AB 36AB 124789AB 3569ABC 569B 67C 124789AB 346ABC", "3678AB 1367AB 23569AB 134578AB 1478ABC 34579AB 356B 36AB",
        "356AB 36B 12478AB 356B 6ABC 68BC 14789AB 136AB", "569BC 2468AB 124789AB 13569ABC 68BC 1234589B 124789AB 12468AB",
        "1234789AB 2579B 12478AB 124569AB 123478AB 2569AB 356C 1245679AB", "8BC 1234589BC 3569BC 3569B 589AB 1234589AB 34589AB 1234589B",
        "12478AB 36B 356ABC 689ABC 56BC 6BC 356B 1346AB" }.Select(s => s.Split(' ')).ToArray();
    static readonly int[] NinePlanets = { 0, 1, 2, 3, 4, 5, 6, 8, 9 }, Lords = { 2, 5, 3, 1, 0, 3, 5, 2, 4, 6, 6, 4 }, Exaltation = { 0, 1, 9, 5, 3, 11, 6, 1, 7 };
    static readonly int[] DashaLords = { 9, 5, 0, 1, 2, 8, 4, 6, 3 }, DashaYears = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
    static readonly JObject Phalit = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "phalit.json")));
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    static double Mod360(double x) => (x % 360 + 360) % 360;
    static double Radians(double d) => d * Math.PI / 180;
    static int VargaSign(double l, int n) => (int)(l * n / 30) % 12;
    static int NakshatraOf(double l) => (int)(l * 27 / 360);
    static string Pick(string names, string code, int i) => names.Split(' ')[code[i] - 'a'];
    static string ToJson(object o) => JsonConvert.SerializeObject(o);

    static double[] Longitudes(DateTime ut, double lat, double lon)
    {
        var d = (ut - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays;
        var ayanamsa = 23.85 + d * 3.82e-5;
        var e = Radians(23.4393);
        var ramc = Radians(Mod360(280.46061837 + 360.98564736629 * d + lon));
        var asc = Math.Atan2(Math.Cos(ramc), -(Math.Sin(ramc) * Math.Cos(e) + Math.Tan(Radians(lat)) * Math.Sin(e))) * 180 / Math.PI;
        var rahu = 125.045 - 0.0529538 * d;
        var l = new[] { 280.460 + 0.9856474 * d, 218.316 + 13.176396 * d, 355.433 + 0.5240207 * d, 252.251 + 4.0923344 * d, 34.351 + 0.0830853 * d,
            181.980 + 1.6021302 * d, 50.077 + 0.0334442 * d, asc, rahu, rahu + 180 }.Select(x => Mod360(x - ayanamsa)).ToList();
        l.Add(ayanamsa);
        return l.ToArray();
    }

    static List<Dictionary<string, string>> FriendshipTable(Func<int, int, string> f)
    {
        var keys = "sun moon mars mercury jupiter venus saturn rahu ketu".Split(' ');
        return Enumerable.Range(0, 9).Select(i =>
        {
            var r = new Dictionary<string, string> { ["planet"] = Planets[NinePlanets[i]] };
            for (int j = 0; j < 9; j++) r[keys[j]] = i == j ? "-" : f(i, j);
            return r;
        }).ToList();
    }

    static int NaturalRelation(int i, int j) => "ENF".IndexOf(NaturalFriendship[i][j]) - 1;

    public static string Answer(string api, Func<string, string> q)
    {
        if (api == "naisargik") return ToJson(FriendshipTable((i, j) => "शत्रु सम मित्र".Split(' ')[NaturalRelation(i, j) + 1]));
        if (api == "nextmahadasha")
        {
            var start = DateTime.ParseExact(q("startdate"), new[] { "MM-dd-yyyy", "MM/dd/yyyy" }, Invariant, DateTimeStyles.None);
            int f = int.Parse(q("nakshatra_no")) % 9;
            var list = new List<object>();
            for (int i = 0; i < 9; i++)
            {
                int m = (f + i) % 9;
                var end = start.AddYears(DashaYears[m]);
                var antardashas = new List<object>();
                var a0 = start;
                for (int j = 0; j < 9; j++)
                {
                    int a = (m + j) % 9;
                    double y = DashaYears[m] * DashaYears[a] / 120.0;
                    var a1 = j == 8 ? end : a0.AddDays(y * 365.25);
                    antardashas.Add(new { antardashaplanet = Planets[DashaLords[a]], antardasha_start = a0, antardasha_end = a1, mahadasha_period = Math.Round(y, 2) });
                    a0 = a1;
                }
                list.Add(new { mahadashaplanet = Planets[DashaLords[m]], mahadasha_start = start, mahadasha_end = end, mahadasha_period = DashaYears[m], GetAntardasha_Datas = antardashas });
                start = end;
            }
            return ToJson(list);
        }
        if (api == "basicphalit" && q("lagn") != null)
        {
            var r = (JArray)Phalit["lagn"][int.Parse(q("lagn")) - 1];
            return ToJson(new[] { new { lagn = Signs[int.Parse(q("lagn")) - 1] + " लग्न", health = (string)r[0], physic = (string)r[1], personality = (string)r[2] } });
        }
        if (api == "advancephalit" && q("planetinhouse") != null)
        {
            var key = string.Join(" ", q("planetinhouse").Split(' ', StringSplitOptions.RemoveEmptyEntries).OrderBy(x => Array.IndexOf(Planets, x)));
            var t = (string)Phalit["yuti"][key];
            return t == null ? "null" : ToJson(new { description = key + " युति", effect = t, rule = "conjunction", source = "युति" });
        }
        var local = DateTime.Parse(q("inputdate").Replace('-', '/'), Invariant);
        double lat = double.Parse(q("lat"), Invariant), lon = double.Parse(q("lon"), Invariant), tz = double.Parse(q("timezone_double"), Invariant);
        var lng = Longitudes(local.AddSeconds(-tz), lat, lon);
        int Sign(int i) => (int)(lng[i] / 30);
        int House(int i) => (Sign(i) - Sign(7) + 12) % 12 + 1;
        string PlanetList(IEnumerable<int> ps) => " " + string.Join(" ", ps.Select(i => Planets[i]));
        var chartQuery = "?" + string.Join("&", "inputdate lat lon timezone_double".Split(' ').Select(x => x + "=" + Uri.EscapeDataString(q(x))));
        var url = "https://api.horoscope-service.example/charts/";
        var moonNak = NakshatraOf(lng[1]);
        object Chart(string name, double[] p, int n, int first) => new
        {
            Varganame = name,
            charturl = url + name + ".png" + chartQuery,
            Varg = Enumerable.Range(0, 12).Select(h => new { bhavno = h + 1, bhavrashi = (first + h) % 12 + 1, bhavname = Signs[(first + h) % 12], planetsinbhava = PlanetList(Enumerable.Range(0, 10).Where(i => VargaSign(p[i], n) == (first + h) % 12)) })
        };
        switch (api)
        {
            case "allplanetsv2":
                return ToJson(Enumerable.Range(0, 10).Select(i => new { planet = PlanetsEnglish[i], planethindi = Planets[i], sign = SignsEnglish[Sign(i)], rashi_name = Signs[Sign(i)], rashi_no = Sign(i), final_long = Math.Round(lng[i], 4), nakshatra_no = NakshatraOf(lng[i]) }));
            case "gethorobasic":
                var pada = (int)(lng[1] % (40.0 / 3) / (10.0 / 3));
                var nam = Namakshar[moonNak * 4 + pada];
                var groups = "अआइईउऊएऐओऔ कखगघङ चछजझञ टठडढण तथदधन पफबभम यरलव शषसह".Split(' ');
                return ToJson(new[] { new {
                    gan = Pick("देव मनुष्य राक्षस", "abcbabaaccbbacacaccbbaccbba", moonNak), nadi = Pick("आदि मध्य अन्त्य", "abccba", moonNak % 6), nakshatracharan = (pada + 1).ToString(),
                    namakshar_hindieng = nam, paaya = Pick("स्वर्ण रजत ताम्र लौह", "abcdbacdbcad", House(1) - 1), varg = "गरुड़ मार्जार सिंह श्वान सर्प मूषक मृग मेढ़ा".Split(' ')[Array.FindIndex(groups, g => g.Contains(nam[0]))],
                    vashy = Pick("चतुष्पद मानव जलचर वनचर कीट", "aabcdbbebcbc", Sign(1)), yoni = Pick("अश्व गज मेष सर्प श्वान मार्जार मूषक गौ महिष व्याघ्र मृग वानर नकुल सिंह", "abcddefcfgghijijkkelmlnanhb", moonNak),
                    hansak = "अग्नि भूमि वायु जल".Split(' ')[Sign(1) % 4] } });
            case "panchangamv2":
                var elongation = Mod360(lng[1] - lng[0]);
                int t = (int)(elongation / 12), k = (int)(elongation / 6), samvatYear = local.Year + 57;
                var decl = Math.Asin(Math.Sin(Radians(23.4393)) * Math.Sin(Radians(lng[0] + lng[10])));
                var h0 = Math.Acos(Math.Clamp(-Math.Tan(Radians(lat)) * Math.Tan(decl), -1, 1)) * 12 / Math.PI;
                var noon = local.Date.AddHours(12 - lon / 15 + tz / 3600);
                return ToJson(new object[] {
                    new { name = t % 15 == 14 ? (t == 14 ? "पूर्णिमा" : "अमावस्या") : "प्रतिपदा द्वितीया तृतीया चतुर्थी पंचमी षष्ठी सप्तमी अष्टमी नवमी दशमी एकादशी द्वादशी त्रयोदशी चतुर्दशी".Split(' ')[t % 15],
                        month_name = "चैत्र वैशाख ज्येष्ठ आषाढ़ श्रावण भाद्रपद आश्विन कार्तिक मार्गशीर्ष पौष माघ फाल्गुन".Split(' ')[((int)(Mod360(lng[0] - elongation / 12.37) / 30) + 1) % 12],
                        paksh = t < 15 ? "शुक्ल" : "कृष्ण", samvat_year = samvatYear, samvat_name = Samvat[(samvatYear + 10) % 60], suryaayan = (Sign(0) + 3) % 12 < 6 ? "उत्तरायण" : "दक्षिणायन",
                        suryagola = Mod360(lng[0] + lng[10]) < 180 ? "उत्तर गोल" : "दक्षिण गोल", ritu = "वसंत ग्रीष्म वर्षा शरद हेमंत शिशिर".Split(' ')[(Sign(0) + 1) % 12 / 2],
                        sunrise = noon.AddHours(-h0), sunset = noon.AddHours(h0) },
                    new { name = Nakshatras[moonNak] }, new { name = Yogas[NakshatraOf(Mod360(lng[0] + lng[1]))] },
                    new { name = "बव बालव कौलव तैतिल गर वणिज विष्टि शकुनि चतुष्पद नाग किंस्तुघ्न".Split(' ')[k == 0 ? 10 : k >= 57 ? k - 50 : (k - 1) % 7] } });
            case "navanshachakra":
                var charts = Vargas.Select(v => Chart(v, lng, int.Parse(v[1..]), VargaSign(lng[7], int.Parse(v[1..])))).ToList();
                var now = Longitudes(DateTime.UtcNow, lat, lon);
                now[7] = lng[7];
                charts.Add(Chart("Transit", now, 1, Sign(7)));
                charts.Add(Chart("Moon", lng, 1, Sign(1)));
                return ToJson(new { message = "success", vargname = string.Join(",", Vargas) + ",Transit,Moon", data = charts });
            case "chalitchakra":
                string Deg(double x) => $"{Signs[(int)(Mod360(x) / 30)]} {(int)(Mod360(x) % 30)}°{(int)(Mod360(x) * 60 % 60):00}'";
                return ToJson(new { dataChalit = new[] { new { charturl = url + "chalit.png" + chartQuery, Varg = Enumerable.Range(0, 12).Select(h => new {
                    bhavaarambh = Deg(lng[7] + 30 * h - 15), bhavmadhy = Deg(lng[7] + 30 * h), planetsinbhava = PlanetList(Enumerable.Range(0, 10).Where(i => (int)(Mod360(lng[i] - lng[7] + 15) / 30) == h)) }) } } });
            case "karkanshswansh":
                var karakas = Enumerable.Range(0, 7).OrderByDescending(i => lng[i] % 30).ToArray();
                var karakaNames = "आत्मकारक अमात्यकारक भ्रातृकारक मातृकारक पुत्रकारक ज्ञातिकारक दारकारक".Split(' ');
                return ToJson(new { dataKS = new object[] {
                    new { charturl = url + "karkansh.png" + chartQuery + "&rashi=" + (VargaSign(lng[karakas[0]], 9) + 1) },
                    new { charturl = (string)null, Varg = karakas.Select((p, j) => new { planet_name = Planets[p], kaarka = karakaNames[j], bhavrashi = Signs[VargaSign(lng[p], 9)] }) },
                    new { charturl = url + "swansh.png" + chartQuery + "&rashi=" + (VargaSign(lng[7], 9) + 1) } } });
            case "rashivarglist":
                var vargKeys = "sun moon mars mer jup ven sat rahu ketu".Split(' ');
                return ToJson(Vargas.Select(v =>
                {
                    var r = new Dictionary<string, string> { ["id"] = v };
                    for (int j = 0; j < 9; j++) r[vargKeys[j]] = Signs[VargaSign(lng[NinePlanets[j]], int.Parse(v[1..]))];
                    return r;
                }));
            case "tatkalikmaitree":
            case "panchadhamainree":
                int Tat(int i, int j) => (Sign(NinePlanets[j]) - Sign(NinePlanets[i]) + 12) % 12 is >= 1 and <= 3 or >= 9 ? 1 : -1;
                return ToJson(api == "tatkalikmaitree" ? FriendshipTable((i, j) => Tat(i, j) > 0 ? "मित्र" : "शत्रु") : FriendshipTable((i, j) => "अधिशत्रु शत्रु सम मित्र अधिमित्र".Split(' ')[NaturalRelation(i, j) + Tat(i, j) + 2]));
            case "ashtakvarga":
                var signs = "mesh vrish mithun kark singh kanya tula vrishchik dhanu makar kumbh meen".Split(' ');
                var rows = new List<Dictionary<string, string>>();
                var tot = new int[12];
                for (int p = 0; p < 8; p++)
                {
                    var r = new Dictionary<string, string> { ["sarvashtak"] = p < 7 ? Planets[p] : "सर्वाष्टक" };
                    for (int s = 0; s < 12; s++)
                    {
                        var b = p < 7 ? Enumerable.Range(0, 8).Count(c => AshtakBindus[p][c].Contains(((s - Sign(c) + 12) % 12 + 1).ToString("X"))) : tot[s];
                        if (p < 7) tot[s] += b;
                        r[signs[s]] = b.ToString();
                    }
                    r["total"] = signs.Sum(x => int.Parse(r[x])).ToString();
                    rows.Add(r);
                }
                return ToJson(rows);
            case "ankjyotish":
                int Root(int n) => n == 0 ? 0 : 1 + (n - 1) % 9;
                int moolank = Root(local.Day), bhagyank = Root(local.ToString("ddMMyyyy").Sum(ch => ch - '0'));
                return ToJson($"मूलांक {moolank}: {Phalit["ank"][moolank - 1]} भाग्यांक {bhagyank}: {Phalit["ank"][bhagyank - 1]} ({q("paksha")} पक्ष, {q("ayan")})");
            case "taara":
                var taraKeys = "janm sampat vipat kshem pratyari saadhak vadh mitra atimitra".Split(' ');
                return ToJson(new[] { Enumerable.Range(0, 9).ToDictionary(i => taraKeys[i], i => string.Join(", ", new[] { 0, 9, 18 }.Select(o => Nakshatras[(moonNak + i + o) % 27]))) });
            case "basicphalit":
            case "advancephalit":
                var book = q("book");
                var texts = Phalit.GetValue(book ?? "", StringComparison.OrdinalIgnoreCase);
                if (texts == null) return null;
                return ToJson(NinePlanets.Select(i => new { planet = Planets[i], data = new[] { new {
                    description = $"{Planets[i]} {House(i)} भाव में ({Signs[Sign(i)]})", effect = (string)texts[House(i) - 1],
                    rule = book.Equals("Lordship", StringComparison.OrdinalIgnoreCase) && i < 7 ? $"{Planets[i]}: भाव {string.Join(", ", Enumerable.Range(1, 12).Where(x => Lords[(Sign(7) + x - 1) % 12] == i))} का स्वामी" : $"{PlanetsEnglish[i]} in house {House(i)}",
                    source = book } } }));
            case "parijatsangya":
                var names = "पारिजात उत्तम गोपुर सिंहासन पारावत देवलोक ब्रह्मलोक ऐरावत श्रीधाम".Split(' ');
                return ToJson(Enumerable.Range(0, 9).Select(k9 =>
                {
                    int p = NinePlanets[k9], own = 0, ex = 0, fr = 0;
                    foreach (var n in new[] { 1, 2, 3, 7, 9, 10, 12, 16, 30, 60 })
                    {
                        int s = VargaSign(lng[p], n);
                        if (s == Exaltation[k9]) ex++;
                        else if (Lords[s] == p || (p == 8 && s == 10) || (p == 9 && s == 7)) own++;
                        else if (NaturalFriendship[k9][Lords[s]] == 'F') fr++;
                    }
                    int all = own + ex + fr;
                    return new { planet = Planets[p], ownrashi = own.ToString(), uchchrashi = ex.ToString(), atimitrarashi = fr.ToString(), Vargekya = all.ToString(), yogvishesh = all >= 2 ? names[Math.Min(all, 10) - 2] : "-" };
                }));
        }
        return null;
    }
}
