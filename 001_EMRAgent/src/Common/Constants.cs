namespace EMRAgent.Common
{
    /// <summary>
    /// 공통 상수
    /// </summary>
    public static class Constants
    {
    }
}
