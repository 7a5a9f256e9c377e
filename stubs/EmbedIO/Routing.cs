// Stand-in for EmbedIO's RouteAttribute, written for this project with only the members the
// program calls.
using System;

namespace EmbedIO.Routing
{
    /// <summary>
    /// Makes a controller method answer a verb on a route relative to its module's base route;
    /// "{name}" segments bind to the method's parameter of that name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class RouteAttribute : Attribute
    {
        public RouteAttribute(HttpVerbs verb, string route)
        {
            Verb = verb;
            Route = route;
        }

        public HttpVerbs Verb { get; }

        public string Route { get; }
    }
}
