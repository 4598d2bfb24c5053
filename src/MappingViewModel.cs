/*
 * Holds the settings of one editable mapping row as strings and flags, and raises change
 * notifications so that bound UI controls stay in step with edits.
 */
namespace Server.Modern;

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

/// <summary>
/// Data container for a single mapping row. Properties match the XAML bindings.
/// </summary>
public class MappingViewModel : INotifyPropertyChanged
{
    // Stable identity for the row, independent of any UI container.
    public string RowId { get; set; } = Guid.NewGuid().ToString();

    /// <summary>
    /// Ports are stored as strings, so nothing here checks that they are numeric or within range.
    /// Public and local ports start empty, while the host starts at loopback.
    /// </summary>
    private string _name = "";
    private string _targetId = "";
    private string _hostIp = "127.0.0.1";
    private string _appPort = "3306"; // Default MariaDB
    private string _publicPort = "";
    private string _localPort = "";
    private string _protocol = "TCP";

    // Defaults for security checkboxes
    private bool _publicAccess = false;
    private bool _cloudAccess = false;

    // LZ4 End-to-End Compression (ON by default)
    private bool _compression = true;

    private string _status = "Ready";

    /// <summary>
    /// Each setter stores the value and notifies only when it differs from the current one, so
    /// assigning an equal value raises no event. String comparison is ordinal and case-sensitive,
    /// so changing "TCP" to "tcp" does count as a change.
    /// </summary>
    public string Name { get => _name; set { if (_name != value) { _name = value; OnPropertyChanged(nameof(Name)); } } }
    public string TargetId { get => _targetId; set { if (_targetId != value) { _targetId = value; OnPropertyChanged(nameof(TargetId)); } } }
    public string HostIp { get => _hostIp; set { if (_hostIp != value) { _hostIp = value; OnPropertyChanged(nameof(HostIp)); } } }
    public string AppPort { get => _appPort; set { if (_appPort != value) { _appPort = value; OnPropertyChanged(nameof(AppPort)); } } }
    public string PublicPort { get => _publicPort; set { if (_publicPort != value) { _publicPort = value; OnPropertyChanged(nameof(PublicPort)); } } }
    public string LocalPort { get => _localPort; set { if (_localPort != value) { _localPort = value; OnPropertyChanged(nameof(LocalPort)); } } }
    public string Protocol { get => _protocol; set { if (_protocol != value) { _protocol = value; OnPropertyChanged(nameof(Protocol)); } } }

    public bool PublicAccess { get => _publicAccess; set { if (_publicAccess != value) { _publicAccess = value; OnPropertyChanged(nameof(PublicAccess)); } } }
    public bool CloudAccess { get => _cloudAccess; set { if (_cloudAccess != value) { _cloudAccess = value; OnPropertyChanged(nameof(CloudAccess)); } } }
    public bool Compression { get => _compression; set { if (_compression != value) { _compression = value; OnPropertyChanged(nameof(Compression)); } } }

    /// <summary>
    /// Status starts as "Ready" and follows the same notify-on-change rule as the other properties.
    /// </summary>
    public string Status { get => _status; set { if (_status != value) { _status = value; OnPropertyChanged(nameof(Status)); } } }

    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// The null-conditional invoke does nothing when no handler is attached. Callers pass nameof
    /// names, so a renamed property still matches the name carried in the event arguments.
    /// </summary>
    protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
}
