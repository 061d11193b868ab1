/*
 * An empty Window subclass that adds no members of its own.
 */
using System.Windows;

namespace CommonLib.Views;

public class DialogWindow:Window
{
    
}
