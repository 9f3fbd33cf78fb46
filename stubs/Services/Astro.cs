// Stands in for the app's astrology server: planets by mean daily motion from J2000, and the tables read from them.
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

static class Astro
{
    static readonly string[] Pl = "सूर्य चन्द्र मंगल बुध गुरु शुक्र शनि लग्न राहू केतु".Split(' ');
    static readonly string[] PlEn = "Sun Moon Mars Mercury Jupiter Venus Saturn Ascendant Rahu Ketu".Split(' ');
    static readonly string[] Rs = "मेष वृषभ मिथुन कर्क सिंह कन्या तुला वृश्चिक धनु मकर कुम्भ मीन".Split(' ');
    static readonly string[] RsEn = "Aries Taurus Gemini Cancer Leo Virgo Libra Scorpio Sagittarius Capricorn Aquarius Pisces".Split(' ');
    static readonly string[] Nk = "अश्विनी भरणी कृत्तिका रोहिणी मृगशिरा आर्द्रा पुनर्वसु पुष्य आश्लेषा मघा पूर्वाफाल्गुनी उत्तराफाल्गुनी हस्त चित्रा स्वाति विशाखा अनुराधा ज्येष्ठा मूल पूर्वाषाढ़ा उत्तराषाढ़ा श्रवण धनिष्ठा शतभिषा पूर्वाभाद्रपद उत्तराभाद्रपद रेवती".Split(' ');
    static readonly string[] Yg = "विष्कुम्भ प्रीति आयुष्मान सौभाग्य शोभन अतिगण्ड सुकर्मा धृति शूल गण्ड वृद्धि ध्रुव व्याघात हर्षण वज्र सिद्धि व्यतीपात वरीयान परिघ शिव सिद्ध साध्य शुभ शुक्ल ब्रह्म इन्द्र वैधृति".Split(' ');
    static readonly string[] Namak = "चू चे चो ला ली लू ले लो अ इ उ ए ओ वा वी वू वे वो का की कु घ ङ छ के को हा ही हु हे हो डा डी डू डे डो मा मी मू मे मो टा टी टू टे टो पा पी पू ष ण ठ पे पो रा री रू रे रो ता ती तू ते तो ना नी नू ने नो या यी यू ये यो भा भी भू धा फा ढा भे भो जा जी खी खू खे खो गा गी गू गे गो सा सी सू से सो दा दी दू थ झ ञ दे दो चा ची".Split(' ');
    static readonly string[] Samvat = "प्रभव विभव शुक्ल प्रमोद प्रजापति अंगिरा श्रीमुख भाव युवा धाता ईश्वर बहुधान्य प्रमाथी विक्रम वृष चित्रभानु सुभानु तारण पार्थिव व्यय सर्वजित सर्वधारी विरोधी विकृति खर नंदन विजय जय मन्मथ दुर्मुख हेमलम्ब विलम्ब विकारी शार्वरी प्लव शुभकृत शोभन क्रोधी विश्वावसु पराभव प्लवंग कीलक सौम्य साधारण विरोधकृत परिधावी प्रमादी आनंद राक्षस नल पिंगल कालयुक्त सिद्धार्थी रौद्र दुर्मति दुंदुभि रुधिरोद्गारी रक्ताक्षी क्रोधन क्षय".Split(' ');
    static readonly string[] Vn = "D1 D9 D10 D2 D3 D7 D12 D16 D30 D60 D4 D20 D24 D27 D40 D45".Split(' ');
    static readonly string[] Nt = "-FFNFEEEE F-NFNNNEE FF-EFNNEF FEN-NFNFN FFFE-ENNN EENFN-FFN EEEFNF-FN EEEFNFF-N EEFNNFNN-".Split(' ');
    static readonly string[][] AV = new[] {
        "124789AB 36AB 124789AB 3569ABC 569B 67C 124789AB 346ABC", "3678AB 1367AB 23569AB 134578AB 1478ABC 34579AB 356B 36AB",
        "356AB 36B 12478AB 356B 6ABC 68BC 14789AB 136AB", "569BC 2468AB 124789AB 13569ABC 68BC 1234589B 124789AB 12468AB",
        "1234789AB 2579B 12478AB 124569AB 123478AB 2569AB 356C 1245679AB", "8BC 1234589BC 3569BC 3569B 589AB 1234589AB 34589AB 1234589B",
        "12478AB 36B 356ABC 689ABC 56BC 6BC 356B 1346AB" }.Select(s => s.Split(' ')).ToArray();
    static readonly int[] Nine = { 0, 1, 2, 3, 4, 5, 6, 8, 9 }, Lords = { 2, 5, 3, 1, 0, 3, 5, 2, 4, 6, 6, 4 }, Ex = { 0, 1, 9, 5, 3, 11, 6, 1, 7 };
    static readonly int[] DL = { 9, 5, 0, 1, 2, 8, 4, 6, 3 }, DY = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
    static readonly JObject Ph = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "phalit.json")));
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static double M(double x) => (x % 360 + 360) % 360;
    static double R(double d) => d * Math.PI / 180;
    static int V(double l, int n) => (int)(l * n / 30) % 12;
    static int Nak(double l) => (int)(l * 27 / 360);
    static string P(string names, string code, int i) => names.Split(' ')[code[i] - 'a'];
    static string J(object o) => JsonConvert.SerializeObject(o);

    static double[] Calc(DateTime ut, double lat, double lon)
    {
        var d = (ut - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays;
        var ay = 23.85 + d * 3.82e-5;
        var e = R(23.4393);
        var ramc = R(M(280.46061837 + 360.98564736629 * d + lon));
        var asc = Math.Atan2(Math.Cos(ramc), -(Math.Sin(ramc) * Math.Cos(e) + Math.Tan(R(lat)) * Math.Sin(e))) * 180 / Math.PI;
        var rahu = 125.045 - 0.0529538 * d;
        var l = new[] { 280.460 + 0.9856474 * d, 218.316 + 13.176396 * d, 355.433 + 0.5240207 * d, 252.251 + 4.0923344 * d, 34.351 + 0.0830853 * d,
            181.980 + 1.6021302 * d, 50.077 + 0.0334442 * d, asc, rahu, rahu + 180 }.Select(x => M(x - ay)).ToList();
        l.Add(ay);
        return l.ToArray();
    }

    static List<Dictionary<string, string>> Table(Func<int, int, string> f)
    {
        var keys = "sun moon mars mercury jupiter venus saturn rahu ketu".Split(' ');
        return Enumerable.Range(0, 9).Select(i =>
        {
            var r = new Dictionary<string, string> { ["planet"] = Pl[Nine[i]] };
            for (int j = 0; j < 9; j++) r[keys[j]] = i == j ? "-" : f(i, j);
            return r;
        }).ToList();
    }

    static int Nat(int i, int j) => "ENF".IndexOf(Nt[i][j]) - 1;

    public static string Answer(string api, Func<string, string> q)
    {
        if (api == "naisargik") return J(Table((i, j) => "शत्रु सम मित्र".Split(' ')[Nat(i, j) + 1]));
        if (api == "nextmahadasha")
        {
            var start = DateTime.ParseExact(q("startdate"), new[] { "MM-dd-yyyy", "MM/dd/yyyy" }, Inv, DateTimeStyles.None);
            int f = int.Parse(q("nakshatra_no")) % 9;
            var list = new List<object>();
            for (int i = 0; i < 9; i++)
            {
                int m = (f + i) % 9;
                var end = start.AddYears(DY[m]);
                var ad = new List<object>();
                var a0 = start;
                for (int j = 0; j < 9; j++)
                {
                    int a = (m + j) % 9;
                    double y = DY[m] * DY[a] / 120.0;
                    var a1 = j == 8 ? end : a0.AddDays(y * 365.25);
                    ad.Add(new { antardashaplanet = Pl[DL[a]], antardasha_start = a0, antardasha_end = a1, mahadasha_period = Math.Round(y, 2) });
                    a0 = a1;
                }
                list.Add(new { mahadashaplanet = Pl[DL[m]], mahadasha_start = start, mahadasha_end = end, mahadasha_period = DY[m], GetAntardasha_Datas = ad });
                start = end;
            }
            return J(list);
        }
        if (api == "basicphalit" && q("lagn") != null)
        {
            var r = (JArray)Ph["lagn"][int.Parse(q("lagn")) - 1];
            return J(new[] { new { lagn = Rs[int.Parse(q("lagn")) - 1] + " लग्न", health = (string)r[0], physic = (string)r[1], personality = (string)r[2] } });
        }
        if (api == "advancephalit" && q("planetinhouse") != null)
        {
            var key = string.Join(" ", q("planetinhouse").Split(' ', StringSplitOptions.RemoveEmptyEntries).OrderBy(x => Array.IndexOf(Pl, x)));
            var t = (string)Ph["yuti"][key];
            return t == null ? "null" : J(new { description = key + " युति", effect = t, rule = "conjunction", source = "युति" });
        }
        var local = DateTime.Parse(q("inputdate").Replace('-', '/'), Inv);
        double lat = double.Parse(q("lat"), Inv), lon = double.Parse(q("lon"), Inv), tz = double.Parse(q("timezone_double"), Inv);
        var L = Calc(local.AddSeconds(-tz), lat, lon);
        int S(int i) => (int)(L[i] / 30);
        int H(int i) => (S(i) - S(7) + 12) % 12 + 1;
        string In(IEnumerable<int> ps) => " " + string.Join(" ", ps.Select(i => Pl[i]));
        var qs = "?" + string.Join("&", "inputdate lat lon timezone_double".Split(' ').Select(x => x + "=" + Uri.EscapeDataString(q(x))));
        var url = "https://api.horoscope-service.example/charts/";
        var moonNak = Nak(L[1]);
        object Chart(string name, double[] p, int n, int first) => new
        {
            Varganame = name,
            charturl = url + name + ".png" + qs,
            Varg = Enumerable.Range(0, 12).Select(h => new { bhavno = h + 1, bhavrashi = (first + h) % 12 + 1, bhavname = Rs[(first + h) % 12], planetsinbhava = In(Enumerable.Range(0, 10).Where(i => V(p[i], n) == (first + h) % 12)) })
        };
        switch (api)
        {
            case "allplanetsv2":
                return J(Enumerable.Range(0, 10).Select(i => new { planet = PlEn[i], planethindi = Pl[i], sign = RsEn[S(i)], rashi_name = Rs[S(i)], rashi_no = S(i), final_long = Math.Round(L[i], 4), nakshatra_no = Nak(L[i]) }));
            case "gethorobasic":
                var pada = (int)(L[1] % (40.0 / 3) / (10.0 / 3));
                var nam = Namak[moonNak * 4 + pada];
                var groups = "अआइईउऊएऐओऔ कखगघङ चछजझञ टठडढण तथदधन पफबभम यरलव शषसह".Split(' ');
                return J(new[] { new {
                    gan = P("देव मनुष्य राक्षस", "abcbabaaccbbacacaccbbaccbba", moonNak), nadi = P("आदि मध्य अन्त्य", "abccba", moonNak % 6), nakshatracharan = (pada + 1).ToString(),
                    namakshar_hindieng = nam, paaya = P("स्वर्ण रजत ताम्र लौह", "abcdbacdbcad", H(1) - 1), varg = "गरुड़ मार्जार सिंह श्वान सर्प मूषक मृग मेढ़ा".Split(' ')[Array.FindIndex(groups, g => g.Contains(nam[0]))],
                    vashy = P("चतुष्पद मानव जलचर वनचर कीट", "aabcdbbebcbc", S(1)), yoni = P("अश्व गज मेष सर्प श्वान मार्जार मूषक गौ महिष व्याघ्र मृग वानर नकुल सिंह", "abcddefcfgghijijkkelmlnanhb", moonNak),
                    hansak = "अग्नि भूमि वायु जल".Split(' ')[S(1) % 4] } });
            case "panchangamv2":
                var el = M(L[1] - L[0]);
                int t = (int)(el / 12), k = (int)(el / 6), vs = local.Year + 57;
                var decl = Math.Asin(Math.Sin(R(23.4393)) * Math.Sin(R(L[0] + L[10])));
                var h0 = Math.Acos(Math.Clamp(-Math.Tan(R(lat)) * Math.Tan(decl), -1, 1)) * 12 / Math.PI;
                var noon = local.Date.AddHours(12 - lon / 15 + tz / 3600);
                return J(new object[] {
                    new { name = t % 15 == 14 ? (t == 14 ? "पूर्णिमा" : "अमावस्या") : "प्रतिपदा द्वितीया तृतीया चतुर्थी पंचमी षष्ठी सप्तमी अष्टमी नवमी दशमी एकादशी द्वादशी त्रयोदशी चतुर्दशी".Split(' ')[t % 15],
                        month_name = "चैत्र वैशाख ज्येष्ठ आषाढ़ श्रावण भाद्रपद आश्विन कार्तिक मार्गशीर्ष पौष माघ फाल्गुन".Split(' ')[((int)(M(L[0] - el / 12.37) / 30) + 1) % 12],
                        paksh = t < 15 ? "शुक्ल" : "कृष्ण", samvat_year = vs, samvat_name = Samvat[(vs + 10) % 60], suryaayan = (S(0) + 3) % 12 < 6 ? "उत्तरायण" : "दक्षिणायन",
                        suryagola = M(L[0] + L[10]) < 180 ? "उत्तर गोल" : "दक्षिण गोल", ritu = "वसंत ग्रीष्म वर्षा शरद हेमंत शिशिर".Split(' ')[(S(0) + 1) % 12 / 2],
                        sunrise = noon.AddHours(-h0), sunset = noon.AddHours(h0) },
                    new { name = Nk[moonNak] }, new { name = Yg[Nak(M(L[0] + L[1]))] },
                    new { name = "बव बालव कौलव तैतिल गर वणिज विष्टि शकुनि चतुष्पद नाग किंस्तुघ्न".Split(' ')[k == 0 ? 10 : k >= 57 ? k - 50 : (k - 1) % 7] } });
            case "navanshachakra":
                var charts = Vn.Select(v => Chart(v, L, int.Parse(v[1..]), V(L[7], int.Parse(v[1..])))).ToList();
                var now = Calc(DateTime.UtcNow, lat, lon);
                now[7] = L[7];
                charts.Add(Chart("Transit", now, 1, S(7)));
                charts.Add(Chart("Moon", L, 1, S(1)));
                return J(new { message = "success", vargname = string.Join(",", Vn) + ",Transit,Moon", data = charts });
            case "chalitchakra":
                string Deg(double x) => $"{Rs[(int)(M(x) / 30)]} {(int)(M(x) % 30)}°{(int)(M(x) * 60 % 60):00}'";
                return J(new { dataChalit = new[] { new { charturl = url + "chalit.png" + qs, Varg = Enumerable.Range(0, 12).Select(h => new {
                    bhavaarambh = Deg(L[7] + 30 * h - 15), bhavmadhy = Deg(L[7] + 30 * h), planetsinbhava = In(Enumerable.Range(0, 10).Where(i => (int)(M(L[i] - L[7] + 15) / 30) == h)) }) } } });
            case "karkanshswansh":
                var ks = Enumerable.Range(0, 7).OrderByDescending(i => L[i] % 30).ToArray();
                var kk = "आत्मकारक अमात्यकारक भ्रातृकारक मातृकारक पुत्रकारक ज्ञातिकारक दारकारक".Split(' ');
                return J(new { dataKS = new object[] {
                    new { charturl = url + "karkansh.png" + qs + "&rashi=" + (V(L[ks[0]], 9) + 1) },
                    new { charturl = (string)null, Varg = ks.Select((p, j) => new { planet_name = Pl[p], kaarka = kk[j], bhavrashi = Rs[V(L[p], 9)] }) },
                    new { charturl = url + "swansh.png" + qs + "&rashi=" + (V(L[7], 9) + 1) } } });
            case "rashivarglist":
                var rk = "sun moon mars mer jup ven sat rahu ketu".Split(' ');
                return J(Vn.Select(v =>
                {
                    var r = new Dictionary<string, string> { ["id"] = v };
                    for (int j = 0; j < 9; j++) r[rk[j]] = Rs[V(L[Nine[j]], int.Parse(v[1..]))];
                    return r;
                }));
            case "tatkalikmaitree":
            case "panchadhamainree":
                int Tat(int i, int j) => (S(Nine[j]) - S(Nine[i]) + 12) % 12 is >= 1 and <= 3 or >= 9 ? 1 : -1;
                return J(api == "tatkalikmaitree" ? Table((i, j) => Tat(i, j) > 0 ? "मित्र" : "शत्रु") : Table((i, j) => "अधिशत्रु शत्रु सम मित्र अधिमित्र".Split(' ')[Nat(i, j) + Tat(i, j) + 2]));
            case "ashtakvarga":
                var signs = "mesh vrish mithun kark singh kanya tula vrishchik dhanu makar kumbh meen".Split(' ');
                var rows = new List<Dictionary<string, string>>();
                var tot = new int[12];
                for (int p = 0; p < 8; p++)
                {
                    var r = new Dictionary<string, string> { ["sarvashtak"] = p < 7 ? Pl[p] : "सर्वाष्टक" };
                    for (int s = 0; s < 12; s++)
                    {
                        var b = p < 7 ? Enumerable.Range(0, 8).Count(c => AV[p][c].Contains(((s - S(c) + 12) % 12 + 1).ToString("X"))) : tot[s];
                        if (p < 7) tot[s] += b;
                        r[signs[s]] = b.ToString();
                    }
                    r["total"] = signs.Sum(x => int.Parse(r[x])).ToString();
                    rows.Add(r);
                }
                return J(rows);
            case "ankjyotish":
                int Root(int n) => n == 0 ? 0 : 1 + (n - 1) % 9;
                int mul = Root(local.Day), bh = Root(local.ToString("ddMMyyyy").Sum(ch => ch - '0'));
                return J($"मूलांक {mul}: {Ph["ank"][mul - 1]} भाग्यांक {bh}: {Ph["ank"][bh - 1]} ({q("paksha")} पक्ष, {q("ayan")})");
            case "taara":
                var tk = "janm sampat vipat kshem pratyari saadhak vadh mitra atimitra".Split(' ');
                return J(new[] { Enumerable.Range(0, 9).ToDictionary(i => tk[i], i => string.Join(", ", new[] { 0, 9, 18 }.Select(o => Nk[(moonNak + i + o) % 27]))) });
            case "basicphalit":
            case "advancephalit":
                var book = q("book");
                var texts = Ph.GetValue(book ?? "", StringComparison.OrdinalIgnoreCase);
                if (texts == null) return null;
                return J(Nine.Select(i => new { planet = Pl[i], data = new[] { new {
                    description = $"{Pl[i]} {H(i)} भाव में ({Rs[S(i)]})", effect = (string)texts[H(i) - 1],
                    rule = book.Equals("Lordship", StringComparison.OrdinalIgnoreCase) && i < 7 ? $"{Pl[i]}: भाव {string.Join(", ", Enumerable.Range(1, 12).Where(x => Lords[(S(7) + x - 1) % 12] == i))} का स्वामी" : $"{PlEn[i]} in house {H(i)}",
                    source = book } } }));
            case "parijatsangya":
                var names = "पारिजात उत्तम गोपुर सिंहासन पारावत देवलोक ब्रह्मलोक ऐरावत श्रीधाम".Split(' ');
                return J(Enumerable.Range(0, 9).Select(k9 =>
                {
                    int p = Nine[k9], own = 0, ex = 0, fr = 0;
                    foreach (var n in new[] { 1, 2, 3, 7, 9, 10, 12, 16, 30, 60 })
                    {
                        int s = V(L[p], n);
                        if (s == Ex[k9]) ex++;
                        else if (Lords[s] == p || (p == 8 && s == 10) || (p == 9 && s == 7)) own++;
                        else if (Nt[k9][Lords[s]] == 'F') fr++;
                    }
                    int all = own + ex + fr;
                    return new { planet = Pl[p], ownrashi = own.ToString(), uchchrashi = ex.ToString(), atimitrarashi = fr.ToString(), Vargekya = all.ToString(), yogvishesh = all >= 2 ? names[Math.Min(all, 10) - 2] : "-" };
                }));
        }
        return null;
    }
}
