/*
 * Four call states numbered zero to three, ringing through denied.
 */
namespace EMRAgentCIDLibs.Enums
{
    public enum CIDMessageType
    {
        CallRinging = 0,
        CallRecived = 1,
        CallMissed = 2,
        CallDeny = 3
    }
}
