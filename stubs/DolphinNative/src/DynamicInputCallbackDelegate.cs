// Stand-in for DolphinNative.DynamicInputCallbackDelegate (the C++/CLI reader and bookshelf engine): asks the user for
// the input a message of the engine needs.
namespace DolphinNative;

public delegate Task<string> DynamicInputCallbackDelegate(CliMessage message);
