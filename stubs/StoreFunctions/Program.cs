// Stand-in for the store's HTTP functions (new customer number, e-mail) and barcodeapi.org (not the real services).
// `serve RUNDIR`: http://127.0.0.1:7071/api/NewCustId and /api/SendEmail, and https://127.0.0.5:443/api/{type}/{code}
// (barcodeapi.org via /etc/hosts) drawing the barcode with ZXing.Net. `seed FILE`: loads seed.json into Azurite.
using System.Buffers.Binary;
using System.Net.Mail;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using Azure.Data.Tables;
using Azure.Storage;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using ZXing;
using ZXing.Common;

if (args.Length > 1 && args[0] == "seed")
{
    Seed(args[1]);
    return;
}
string run = Path.GetFullPath(args.Length > 1 ? args[1] : ".run");
string key = Environment.GetEnvironmentVariable("STORE_FUNCTIONS_CODE") ?? "local";
var gate = new object();
// Here "auto" always gives Code 128, while barcodeapi.org picks the barcode type from the content.
var formats = new Dictionary<string, BarcodeFormat>
{
    ["128"] = BarcodeFormat.CODE_128, ["auto"] = BarcodeFormat.CODE_128, ["13"] = BarcodeFormat.EAN_13,
    ["ean13"] = BarcodeFormat.EAN_13, ["8"] = BarcodeFormat.EAN_8, ["a"] = BarcodeFormat.UPC_A,
    ["upca"] = BarcodeFormat.UPC_A, ["e"] = BarcodeFormat.UPC_E, ["39"] = BarcodeFormat.CODE_39,
    ["93"] = BarcodeFormat.CODE_93, ["codabar"] = BarcodeFormat.CODABAR, ["itf"] = BarcodeFormat.ITF,
    ["qr"] = BarcodeFormat.QR_CODE, ["dm"] = BarcodeFormat.DATA_MATRIX, ["pdf417"] = BarcodeFormat.PDF_417,
    ["aztec"] = BarcodeFormat.AZTEC
};

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k =>
{
    k.Listen(IPAddress.Parse("127.0.0.1"), 7071);
    var cert = X509Certificate2.CreateFromPemFile(Path.Combine(run, "azurite.crt"), Path.Combine(run, "azurite.key"));
    k.Listen(IPAddress.Parse("127.0.0.5"), 443, o => o.UseHttps(cert));
});
var app = builder.Build();

// GET ?strprm=<store prefix>&code=<key>: the body is the bare 10-digit number (prefix + counter), used as the customer's RowKey.
app.MapGet("/api/NewCustId", (HttpRequest r) =>
{
    string prefix = r.Query["strprm"];
    if (r.Query["code"] != key)
    {
        return Results.Unauthorized();
    }
    if (string.IsNullOrEmpty(prefix) || prefix.Length > 6 || !prefix.All(char.IsAsciiDigit))
    {
        return Results.Text("strprm must be 1 to 6 digits", statusCode: 400);
    }
    lock (gate)
    {
        string file = Path.Combine(run, "custnumbers.json");
        var last = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, long>>(File.ReadAllText(file)) : new Dictionary<string, long>();
        last[prefix] = last.GetValueOrDefault(prefix) + 1;
        File.WriteAllText(file, JsonSerializer.Serialize(last));
        return Results.Text(prefix + last[prefix].ToString().PadLeft(10 - prefix.Length, '0'));
    }
});

// GET <Email setting>&to=&subj=&msg=&strname=: a mail to an e-mail address goes to RUNDIR/outbox and stdout.
app.MapGet("/api/SendEmail", (HttpRequest r) =>
{
    if (r.Query["code"] != key)
    {
        return Results.Unauthorized();
    }
    if (!MailAddress.TryCreate(r.Query["to"], out _))
    {
        return Results.BadRequest("no such recipient");
    }
    string mail = $"To: {r.Query["to"]}\nSubject: {r.Query["subj"]}\nStore: {r.Query["strname"]}\nDate: {DateTime.Now:u}\n\n{r.Query["msg"]}\n";
    lock (gate)
    {
        string file = Path.Combine(Directory.CreateDirectory(Path.Combine(run, "outbox")).FullName, DateTime.Now.ToString("yyyyMMdd-HHmmss-fffffff") + ".txt");
        File.WriteAllText(file, mail);
        Console.WriteLine($"[mail] {file}\n{mail}");
    }
    return Results.Text("Sent");
});

// barcodeapi.org: GET /api/{type}/{code} gives a PNG of the barcode.
app.MapGet("/api/{type}/{text}", (string type, string text) =>
{
    if (!formats.TryGetValue(type.ToLowerInvariant(), out var format))
    {
        return Results.Text("unknown barcode type " + type, statusCode: 400);
    }
    bool square = format is BarcodeFormat.QR_CODE or BarcodeFormat.DATA_MATRIX or BarcodeFormat.AZTEC;
    var writer = new BarcodeWriterPixelData { Format = format, Options = new EncodingOptions { Width = square ? 300 : 400, Height = square ? 300 : 150, Margin = 10 } };
    try
    {
        var px = writer.Write(text);
        return Results.Bytes(Png(px.Width, px.Height, (x, y) => px.Pixels[(y * px.Width + x) * 4] * 0x010101), "image/png");
    }
    catch (Exception e)
    {
        return Results.Text(e.Message, statusCode: 400);
    }
});
app.Run();

// 8-bit RGB PNG; rgb(x, y) gives 0xRRGGBB.
static byte[] Png(int w, int h, Func<int, int, int> rgb)
{
    var data = new MemoryStream();
    using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
    {
        var row = new byte[1 + w * 3];
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                int c = rgb(x, y);
                row[1 + x * 3] = (byte)(c >> 16);
                row[2 + x * 3] = (byte)(c >> 8);
                row[3 + x * 3] = (byte)c;
            }
            z.Write(row);
        }
    }
    var head = new byte[13];
    BinaryPrimitives.WriteInt32BigEndian(head, w);
    BinaryPrimitives.WriteInt32BigEndian(head.AsSpan(4), h);
    head[8] = 8;
    head[9] = 2;
    var png = new MemoryStream();
    png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
    Chunk(png, "IHDR", head);
    Chunk(png, "IDAT", data.ToArray());
    Chunk(png, "IEND", new byte[0]);
    return png.ToArray();
}

static void Chunk(Stream s, string type, byte[] data)
{
    var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
    var n = new byte[4];
    BinaryPrimitives.WriteInt32BigEndian(n, data.Length);
    s.Write(n);
    s.Write(body);
    uint c = 0xFFFFFFFF;
    foreach (byte b in body)
    {
        c ^= b;
        for (int k = 0; k < 8; k++)
        {
            c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
        }
    }
    BinaryPrimitives.WriteUInt32BigEndian(n, ~c);
    s.Write(n);
}

// seed.json: {"tables": {name: [row, ...]}, "containers": {name: {blob name: "#RRGGBB"}}}; rows are upserted
// (whole numbers as Int32, other numbers as Double), blobs are solid PNGs overwritten, containers readable anonymously.
static void Seed(string file)
{
    const string account = "devstoreaccount1";
    const string accountKey = "Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==";
    var seed = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
    var tables = new TableServiceClient(new Uri($"https://{account}.table.core.windows.net"), new TableSharedKeyCredential(account, accountKey));
    int rows = 0, blobs = 0;
    foreach (var t in seed.GetProperty("tables").EnumerateObject())
    {
        var table = tables.GetTableClient(t.Name);
        table.CreateIfNotExists();
        foreach (var row in t.Value.EnumerateArray())
        {
            var entity = new TableEntity();
            foreach (var p in row.EnumerateObject())
            {
                entity[p.Name] = p.Value.ValueKind == JsonValueKind.Number
                    ? (p.Value.TryGetInt32(out int i) ? (object)i : p.Value.GetDouble())
                    : p.Value.GetString();
            }
            table.UpsertEntity(entity, TableUpdateMode.Replace);
            rows++;
        }
    }
    var service = new BlobServiceClient(new Uri($"https://{account}.blob.core.windows.net"), new StorageSharedKeyCredential(account, accountKey));
    foreach (var c in seed.GetProperty("containers").EnumerateObject())
    {
        var container = service.GetBlobContainerClient(c.Name);
        container.CreateIfNotExists();
        container.SetAccessPolicy(PublicAccessType.Blob);
        foreach (var b in c.Value.EnumerateObject())
        {
            int color = Convert.ToInt32(b.Value.GetString().TrimStart('#'), 16);
            container.GetBlobClient(b.Name).Upload(new BinaryData(Png(160, 80, (x, y) => color)), overwrite: true);
            blobs++;
        }
    }
    Console.WriteLine($"seed: {rows} rows, {blobs} blobs loaded from {file}");
}
