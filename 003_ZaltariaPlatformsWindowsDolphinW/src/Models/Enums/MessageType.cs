/*
 * Names kinds of message prompt, with Ok at 0, so a default MessageType reads as Ok.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public enum MessageType
{
    Ok,
    Message_YesNo,
    Message_FailedLogin,
    Message_L2LConfirmDownload,
    Message_DynamicInput,
    Message_ComboBoxSelection,
    EMPTY_CATEGORIES
}
