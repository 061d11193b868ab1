namespace STM32Communications.SMP;

/// <summary>
/// What SMPManager is waiting for from the nRF52.
/// </summary>
public enum SMPState
{
    IDLE,
    UPLOADING,
    QUERYING_IMAGE_STATE,
    RESETTING,
}
