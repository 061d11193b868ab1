/*
 * Carries a titled message with its kind, a parameter list and a numeric result, created either
 * directly or from a CliMessage.
 */
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class Message
    {
        public Message(string title, string message, MessageType type, List<MessageParam> messageParamList, long result)
        {
            Title = title;
            Msg = message;
            Type = type;
            MessageParamList = messageParamList;
            Result = result;
        }

        public Message(CliMessage cliMessage, List<MessageParam> messageParamList)
        {
            Title = cliMessage.title;
            Msg = cliMessage.message;
            // The raw type value is cast straight to MessageType, so a number with no named member
            // is kept as it is rather than rejected.
            Type = (MessageType)cliMessage.type;
            MessageParamList = messageParamList;
            Result = cliMessage.result;
        }

        public string Title { get; set; }

        public string Msg { get; set; }

        public MessageType Type { get; set; }

        public List<MessageParam> MessageParamList { get; set; }

        public long Result { get; set; }

        /// <summary>
        /// MessageParamList must not be null here, because its Count is read.
        /// </summary>
        public override string ToString() => $"Magazine(title={Title}, message={Msg}, type={Type}, paramList+Size={MessageParamList.Count}, result={Result}";
    }
}
