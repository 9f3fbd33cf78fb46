// Stands in for the app's servers: a CONNECT proxy on loopback that finishes TLS with its own CA and answers as each host would.
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var places = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "places.json")));
var wp = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "wordpress.json")));
var users = new List<JObject>();
var horos = new List<JObject>();
int userId = 0, horoId = 0;
var certs = new Dictionary<string, X509Certificate2>();
var caReq = new CertificateRequest("CN=ZALTARA Services stand-in CA", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
caReq.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
caReq.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
caReq.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(caReq.PublicKey, false));
var ca = caReq.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(2));
File.WriteAllText(args[0], ca.ExportCertificatePem() + "\n");
var listener = new TcpListener(IPAddress.Loopback, 0);
listener.Start();
File.WriteAllText(args[1] + ".tmp", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
File.Move(args[1] + ".tmp", args[1], true);
while (true)
{
    var c = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(c));
}

X509Certificate2 Leaf(string host)
{
    lock (certs)
    {
        if (certs.TryGetValue(host, out var c)) return c;
        using var key = RSA.Create(2048);
        var r = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var san = new SubjectAlternativeNameBuilder();
        san.AddDnsName(host);
        r.CertificateExtensions.Add(san.Build());
        r.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        r.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(ca, true, false));
        var serial = RandomNumberGenerator.GetBytes(8);
        serial[0] &= 0x7f;
        using var pub = r.Create(ca, DateTimeOffset.UtcNow.AddDays(-1), ca.NotAfter.AddDays(-1), serial);
        return certs[host] = X509CertificateLoader.LoadPkcs12(pub.CopyWithPrivateKey(key).Export(X509ContentType.Pfx), null);
    }
}

async Task<string> Head(Stream s)
{
    var b = new List<byte>();
    var one = new byte[1];
    while (await s.ReadAsync(one) == 1)
    {
        b.Add(one[0]);
        if (b.Count >= 4 && b[^1] == '\n' && b[^2] == '\r' && b[^3] == '\n' && b[^4] == '\r') return Encoding.UTF8.GetString(b.ToArray());
    }
    return null;
}

async Task Serve(TcpClient c)
{
    using var _ = c;
    try
    {
        var s = c.GetStream();
        var head = await Head(s);
        if (head == null || !head.StartsWith("CONNECT ")) return;
        var host = head.Split(' ')[1].Split(':')[0].ToLowerInvariant();
        await s.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection Established\r\n\r\n"));
        using var ssl = new SslStream(s);
        await ssl.AuthenticateAsServerAsync(Leaf(host));
        while ((head = await Head(ssl)) != null)
        {
            var lines = head.Split("\r\n");
            var req = lines[0].Split(' ');
            var h = new Dictionary<string, string>();
            foreach (var l in lines.Skip(1).Where(l => l.Contains(':'))) h[l[..l.IndexOf(':')].Trim().ToLowerInvariant()] = l[(l.IndexOf(':') + 1)..].Trim();
            var body = new byte[h.TryGetValue("content-length", out var n) ? int.Parse(n) : 0];
            await ssl.ReadExactlyAsync(body);
            int code;
            string json;
            lock (users) (code, json) = Answer(host, req[0].ToUpperInvariant(), req[1], Encoding.UTF8.GetString(body));
            var bytes = Encoding.UTF8.GetBytes(json);
            await ssl.WriteAsync(Encoding.ASCII.GetBytes($"HTTP/1.1 {code} {(code == 200 ? "OK" : code == 404 ? "Not Found" : "Bad Request")}\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: {bytes.Length}\r\n\r\n"));
            await ssl.WriteAsync(bytes);
            if (h.GetValueOrDefault("connection", "").Equals("close", StringComparison.OrdinalIgnoreCase)) break;
        }
    }
    catch (Exception) { }
}

(int, string) Answer(string host, string method, string target, string body)
{
    var qi = target.IndexOf('?');
    var path = Uri.UnescapeDataString(qi < 0 ? target : target[..qi]).TrimEnd('/').ToLowerInvariant();
    var q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    if (qi >= 0)
        foreach (var kv in target[(qi + 1)..].Split('&', StringSplitOptions.RemoveEmptyEntries))
            q[Uri.UnescapeDataString(kv.Split('=')[0])] = Uri.UnescapeDataString(kv[(kv.IndexOf('=') + 1)..].Replace('+', ' '));
    string Q(string k) => q.GetValueOrDefault(k);
    (int, string) Ok(object o) => (200, JsonConvert.SerializeObject(o));
    string Text(string hex) => Encoding.Unicode.GetString(Convert.FromHexString(hex));
    bool Same(JToken t, string s) => string.Equals((string)t, s, StringComparison.OrdinalIgnoreCase);
    bool Has(JToken t, string s) => ((string)t ?? "").Contains(s, StringComparison.OrdinalIgnoreCase);
    JObject Add(List<JObject> list, ref int id)
    {
        var o = JObject.Parse(body);
        o["id"] = ++id;
        list.Add(o);
        return o;
    }
    try
    {
        if (host is "api.astro-portal.example" or "api.registration.example" or "api.portal.example")
        {
            if (path == "/api/asjloginnews" && method == "GET" && Q("username") != null)
                return Ok(users.Where(u => (string)u["Username"] == Text(Q("username")) && (Q("password") == null || (string)u["password"] == Text(Q("password")))));
            if (path == "/api/asjloginnews" && method == "POST") return Ok(Add(users, ref userId));
            var gone = users.FirstOrDefault(u => path == "/api/loginnews/" + (string)u["id"]);
            if (method == "DELETE" && gone != null && users.Remove(gone)) return Ok(gone);
        }
        if (host is "api.horoscope-records.example" or "api.astro-records.example")
        {
            if (path == "/api/hororecordsnews" && method == "GET") return Ok(horos.Where(r => (string)r["userid"] == Q("userid")));
            if (path == "/api/hororecordsnews" && method == "POST") return Ok(Add(horos, ref horoId));
            if (path == "/api/citylocation" && Q("country") == null)
                return Ok(places.Where(p => p["timezone"] != null).GroupBy(p => (string)p["country"]).Select(g => new { country = g.Key, timezone = (double)g.First()["timezone"] }));
            var p = places.FirstOrDefault(p => Same(p["country"], Q("country")) && Same(p["city"], Q("city")));
            if (path == "/api/citylocation" && p != null)
                return Ok(new { country = (string)p["country"], city = (string)p["city"], latitude = (string)p["latitude"], longitude = (string)p["longitude"], timezone = (string)p["timezone"] });
        }
        if (host == "api.horoscope-service.example" && path.StartsWith("/api/"))
        {
            var a = Astro.Answer(path[5..], Q);
            if (a != null) return (200, a);
        }
        if (host is "www.blog.example" or "www.books-site.example" or "news.example" or "site.example" or "wp-site.example")
        {
            var s = Q("search");
            if (path == "/wp-json/wp/v2/posts")
                return Ok(wp["posts"].Where(p => (Q("categories") == null || Q("categories").Split(',').Any(c => p["categories"].Any(x => (string)x == c.Trim())))
                    && (s == null || Has(p["title"]["rendered"], s) || Has(p["content"]["rendered"], s))));
            if (path == "/wp-json/wp/v2/media") return Ok(wp["media"].Where(m => s == null || Has(m["alt_text"], s) || Has(m["source_url"], s)));
            var m = Regex.Match(path, @"^/wp-json/wp/v2/(posts|media)/(\d+)$");
            var item = m.Success ? wp[m.Groups[1].Value].FirstOrDefault(x => (string)x["id"] == m.Groups[2].Value) : null;
            if (item != null) return Ok(item);
        }
    }
    catch (Exception e) { return (400, JsonConvert.SerializeObject(e.Message)); }
    return (404, "null");
}
