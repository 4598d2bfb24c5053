/*
 * Runs a public-address geo lookup through a plain HttpClient and prints the result or a not-found
 * line. It then builds one mapping row from an optional command-line name and port, printing each
 * property change, and a session that started 90 seconds ago.
 */
#:project ../src/Server.Modern.csproj
#:property PublishAot=false

using System;
using System.Net.Http;
using Server.Modern;

// Looks up where this machine is, then fills one mapping row and a session for it.
await GeoTracker.InitializeAsync(new HttpClient());
Console.WriteLine(GeoTracker.PublicIp is null
    ? "Geo lookup found nothing"
    : $"{GeoTracker.PublicIp} {GeoTracker.Lat} {GeoTracker.Lon} {GeoTracker.Country} {GeoTracker.City}");

var row = new MappingViewModel();
row.PropertyChanged += (_, e) => Console.WriteLine($"changed: {e.PropertyName}");
// The handler is attached before these assignments, so each change they make is printed.
row.Name = args.Length > 0 ? args[0] : "database";
row.PublicPort = args.Length > 1 ? args[1] : "13306";
row.AppPort = row.AppPort;
Console.WriteLine($"row {row.RowId}: {row.Name} {row.HostIp}:{row.AppPort} public {row.PublicPort} {row.Protocol} {row.Status}");

var session = new SessionInfo { ConnectionId = "1", TargetId = row.TargetId, StartTime = DateTime.Now.AddSeconds(-90), BytesSent = 4096 };
Console.WriteLine($"session {session.ConnectionId}: {session.Duration.TotalSeconds:F0} s, {session.BytesSent} bytes sent, {session.BytesReceived} received");
