// Stand-in, on this machine, for the two web services that the program talks to and that can't
// be had here:
// - the geocoding service (GET /maps/api/geocode/xml?address=...), answered from a short list of
//   real places kept below, in the geocoding XML that Locate2 and AddressLookUp read;
// - the usage-log SOAP service (POST /WebService.asmx), which prints each call on the console.
// The program's App.config points at http://localhost:5080.
using System.Globalization;
using System.Xml.Linq;

var places = new (string Address, double Lat, double Lng)[]
{
    ("Makkah, Saudi Arabia", 21.4225, 39.8262),
    ("Madinah, Saudi Arabia", 24.4686, 39.6142),
    ("Riyadh, Saudi Arabia", 24.7136, 46.6753),
    ("Karachi, Pakistan", 24.8607, 67.0011),
    ("Lahore, Pakistan", 31.5204, 74.3587),
    ("Islamabad, Pakistan", 33.6844, 73.0479),
    ("London, United Kingdom", 51.5074, -0.1278),
    ("Manchester, United Kingdom", 53.4808, -2.2426),
    ("New York, NY, United States", 40.7128, -74.0060),
    ("Chicago, IL, United States", 41.8781, -87.6298),
    ("Los Angeles, CA, United States", 34.0522, -118.2437),
    ("Cairo, Egypt", 30.0444, 31.2357),
    ("Alexandria, Egypt", 31.2001, 29.9187),
    ("Jakarta, Indonesia", -6.2088, 106.8456),
    ("Istanbul, Turkey", 41.0082, 28.9784),
};

var app = WebApplication.CreateBuilder(args).Build();

// Every word of the query must stand in the place's name, whatever its case.
app.MapGet("/maps/api/geocode/xml", (string? address) =>
{
    var words = (address ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
    var found = places.Where(p => words.Length > 0
        && words.All(w => p.Address.Contains(w, StringComparison.OrdinalIgnoreCase))).ToList();
    var response = new XElement("GeocodeResponse", new XElement("status", found.Count > 0 ? "OK" : "ZERO_RESULTS"),
        found.Select(p => new XElement("result",
            new XElement("formatted_address", p.Address),
            new XElement("geometry", new XElement("location",
                new XElement("lat", p.Lat.ToString(CultureInfo.InvariantCulture)),
                new XElement("lng", p.Lng.ToString(CultureInfo.InvariantCulture)))))));
    return Results.Text(new XDeclaration("1.0", "UTF-8", null) + "\n" + response, "application/xml");
});

// The SOAP call's body holds one element, the operation, whose children are its values.
app.MapPost("/WebService.asmx", async (HttpRequest request) =>
{
    var envelope = await XDocument.LoadAsync(request.Body, LoadOptions.None, CancellationToken.None);
    XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
    var operation = envelope.Root!.Element(soap + "Body")!.Elements().First();
    Console.WriteLine($"usage log: {operation.Name.LocalName} {string.Join(" | ", operation.Elements().Select(e => e.Value))}");
    var answer = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap.NamespaceName),
        new XElement(soap + "Body", new XElement(XName.Get(operation.Name.LocalName + "Response", "http://tempuri.org/"))));
    return Results.Text(answer.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
});

app.Run("http://localhost:5080");
