namespace EMRAgent.Controllers.PushEvent
{
}
