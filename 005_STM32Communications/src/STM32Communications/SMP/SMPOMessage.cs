/*
 * Builds group 0 messages; Reset sets operation 2, command 5 and an empty payload.
 */
namespace STM32Communications.SMP;

using PeterO.Cbor;

public class SMPOMessage : SMPMessage
{
    public SMPOMessage() : base()
    {
        Header.GroupId = 0;
    }

    public void Reset()
    {
        Header.Operation = 2;
        Header.CommandId = 5;
        Payload = CBORObject.NewMap();
    }
}
