/*
 * Checks GeoTracker against canned HTTP answers, MappingViewModel defaults and change
 * notifications, and SessionInfo duration. The geo test runs three lookups in order on
 * GeoTracker's static state. The later two pass only if a failed status or a failed request leaves
 * the first result in place.
 */
namespace Server.Modern.Tests;

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class GeoTrackerTests
{
    /// <summary>
    /// Answers every request with the given body, or fails the request when there is none.
    /// </summary>
    private sealed class Answer(string? body) : HttpMessageHandler
    {
        /// <summary>
        /// A new HttpResponseMessage defaults to status 200, so any given body arrives as a
        /// successful HTTP reply.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token) =>
            body is null ? throw new HttpRequestException("unreachable") : Task.FromResult(new HttpResponseMessage { Content = new StringContent(body) });
    }

    private static async Task LookupKeepsNewYork(string? body)
    {
        await GeoTracker.InitializeAsync(new HttpClient(new Answer(body)));
        // The names come back with plus signs where the JSON has spaces, so "New York" is expected
        // as "New+York".
        Assert.Equal(("203.0.113.7", "United+States", "New+York"), (GeoTracker.PublicIp, GeoTracker.Country, GeoTracker.City));
        Assert.Equal((40.71, -74.01), (GeoTracker.Lat!.Value, GeoTracker.Lon!.Value));
    }

    [Fact]
    public async Task SuccessFillsFieldsThenFailuresKeepThem()
    {
        await LookupKeepsNewYork("""{"status":"success","query":"203.0.113.7","lat":40.71,"lon":-74.01,"country":"United States","city":"New York"}""");
        await LookupKeepsNewYork("""{"status":"fail","message":"reserved range","query":"10.0.0.1"}""");
        // A null body makes the handler throw, so InitializeAsync must absorb the failure or the
        // await fails the test.
        await LookupKeepsNewYork(null);
    }
}

public class MappingViewModelTests
{
    [Fact]
    public void NewRowHasDefaultsAndItsOwnId()
    {
        var row = new MappingViewModel();
        Assert.Equal(("127.0.0.1", "3306", "TCP", "", "", "Ready"), (row.HostIp, row.AppPort, row.Protocol, row.PublicPort, row.LocalPort, row.Status));
        Assert.Equal((true, false, false), (row.Compression, row.PublicAccess, row.CloudAccess));
        Assert.NotEqual(row.RowId, new MappingViewModel().RowId);
    }

    [Fact]
    public void PropertyChangedOnlyForANewValue()
    {
        var row = new MappingViewModel();
        var names = new List<string?>();
        row.PropertyChanged += (_, e) => names.Add(e.PropertyName);
        row.PublicPort = "8080";
        // Assigning the same value again must raise nothing, so the list holds only one name.
        row.PublicPort = "8080";
        Assert.Equal(new[] { "PublicPort" }, names);
    }
}

public class SessionInfoTests
{
    [Fact]
    public void DurationCountsFromLocalStartTime()
    {
        var session = new SessionInfo { StartTime = DateTime.Now.AddMinutes(-5) };
        // The one-minute upper margin covers the time that passes between setup and the check.
        Assert.InRange(session.Duration, TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(6));
    }
}
