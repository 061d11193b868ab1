/*
 * Message kinds for the Nvda pipe messages, numbered from 0 as declared.
 */
namespace CommonLib.Models.PipeMessages.Nvda
{
    public enum NvdaMessageType
    {
        NvdaError,
        NvdaAddonError,
        InstallDone,
        UPDATE_FINALISED,
    }
}
