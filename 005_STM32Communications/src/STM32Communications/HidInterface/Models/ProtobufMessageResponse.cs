/*
 * Describes the outcome of handling a device message, built through three factories that fix the
 * flag combinations. Success sets IsSuccess, failure clears it and carries Error, and skipped sets
 * both IsSuccess and Skiped. All properties are init-only, so a response cannot change after it is
 * created.
 */
using System;
using STM32Communications.HidInterface.Enums;

namespace STM32Communications.HidInterface.Models
{
    public class ProtobufMessageResponse
    {
        public MessageType Type { get; init; }
        public object Payload { get; init; }
        public bool IsSuccess { get; init; }
        public bool Skiped { get; init; }
        public bool ShouldBeBroadcasted { get; init; }
        public Exception Error { get; init; }

        public static ProtobufMessageResponse CreateSuccessResponse(MessageType type, object payload = null, bool shouldBeBroadcasted = false)
        {
            return new ProtobufMessageResponse
            {
                Type = type,
                Payload = payload,
                ShouldBeBroadcasted = shouldBeBroadcasted,
                IsSuccess = true,
                Skiped = false
            };
        }

        /// <summary>
        /// Payload is left null on failure; the exception goes in Error instead.
        /// </summary>
        public static ProtobufMessageResponse CreateFailureResponse(MessageType type, Exception error, bool shouldBeBroadcasted = false)
        {
            return new ProtobufMessageResponse
            {
                Type = type,
                IsSuccess = false,
                Error = error,
                Skiped = false,
                ShouldBeBroadcasted = shouldBeBroadcasted
            };
        }

        /// <summary>
        /// A skipped response also reports IsSuccess as true, so callers must test Skiped to tell
        /// it apart from a real success. Payload and Error stay null and ShouldBeBroadcasted stays
        /// false.
        /// </summary>
        public static ProtobufMessageResponse CreateSkippedResponse(MessageType type)
        {
            return new ProtobufMessageResponse
            {
                Type = type,
                IsSuccess = true,
                Skiped = true
            };
        }
    }
}
