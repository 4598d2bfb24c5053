/*
 * Fetches one JSON geolocation record through the caller's HttpClient and copies its fields into
 * process-wide static fields that other code reads afterwards.
 */
namespace Server.Modern;

using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

/// <summary>
/// Resolves the machine's public IP and coordinates once at startup.
/// Best-effort: if the lookup fails the fields stay null.
/// </summary>
public static class GeoTracker
{
    /// <summary>
    /// These statics are shared by the whole process, and readers see null until InitializeAsync
    /// has assigned them.
    /// </summary>
    public static string? PublicIp;
    public static double? Lat;
    public static double? Lon;
    public static string? Country;
    public static string? City;

    public static async Task InitializeAsync(HttpClient http)
    {
        // Any exception is swallowed, including network errors, malformed JSON or a missing
        // property. If a property is missing partway through, the fields assigned before it keep
        // their new values.
        try
        {
            string body = await http.GetStringAsync("http://ip-api.com/json/");
            using JsonDocument doc = JsonDocument.Parse(body);
            var root = doc.RootElement;
            // The fields are written only when status equals "success". Otherwise they keep
            // whatever values they already had.
            if (root.GetProperty("status").GetString() == "success")
            {
                PublicIp = root.GetProperty("query").GetString();
                Lat = root.GetProperty("lat").GetDouble();
                Lon = root.GetProperty("lon").GetDouble();
                // Spaces become plus signs, so "New York" becomes "New+York". A null name stays
                // null through the conditional access.
                Country = root.GetProperty("country").GetString()?.Replace(" ", "+");
                City = root.GetProperty("city").GetString()?.Replace(" ", "+");
            }
        }
        catch { }
    }
}
