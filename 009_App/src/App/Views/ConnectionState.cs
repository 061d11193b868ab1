namespace App.Views;

/// <summary>
/// NotConnected is 0, so the default value means not connected.
/// </summary>
enum ConnectionState
{
    NotConnected = 0,
    ConnectedPassive,
    ConnectedActive,
}
