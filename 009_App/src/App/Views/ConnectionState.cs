/*
 * Three connection levels: NotConnected is 0, the default, then passive and active.
 */
namespace App.Views;

public enum ConnectionState
{
    NotConnected = 0,
    ConnectedPassive,
    ConnectedActive,
}
