// Stand-in for EmbedIO's Web API module (WebApiModule, WebApiController, QueryFieldAttribute),
// written for this project with only the members the program calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using EmbedIO.Routing;

namespace EmbedIO.WebApi
{
    /// <summary>Base of the controllers; a new one serves each request.</summary>
    public abstract class WebApiController
    {
        /// <summary>The request being served, set before the action runs.</summary>
        public IHttpContext HttpContext { get; internal set; }
    }

    /// <summary>Marks a parameter that receives the query string (an IDictionary&lt;string, string&gt;).</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class QueryFieldAttribute : Attribute
    {
    }

    /// <summary>
    /// Routes requests under its base route to the [Route] methods of its controllers. Literal
    /// segments win over "{name}" segments; a path known only for other verbs gives 405, an unknown
    /// path 404.
    /// </summary>
    public class WebApiModule : IWebModule
    {
        private readonly List<Route> _routes = new List<Route>();
        private readonly string _base;

        internal WebApiModule(string baseRoute)
        {
            BaseRoute = baseRoute;
            _base = RoutePath.Normalize(baseRoute);
        }

        public string BaseRoute { get; }

        public WebApiModule WithController<TController>(Func<TController> factory)
            where TController : WebApiController
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            foreach (var method in typeof(TController).GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                foreach (RouteAttribute attribute in method.GetCustomAttributes(typeof(RouteAttribute), true))
                {
                    // As in EmbedIO, a parameter that is neither a "{name}" segment nor marked
                    // [QueryField] cannot be bound, so the controller is refused here.
                    var unbound = method.GetParameters().FirstOrDefault(p => !attribute.Route.Contains("{" + p.Name + "}") && !p.IsDefined(typeof(QueryFieldAttribute)));
                    if (unbound != null)
                    {
                        throw new InvalidOperationException($"Parameter {unbound.Name} of {method.Name} is not a route parameter and has no [QueryField].");
                    }

                    _routes.Add(new Route(attribute.Verb, attribute.Route, method, () => factory()));
                }
            }

            return this;
        }

        Task IWebModule.HandleRequestAsync(IHttpContext context)
        {
            return HandleAsync(HttpContextImpl.Of(context));
        }

        private async Task HandleAsync(HttpContextImpl context)
        {
            var segments = context.Path.Substring(_base.Length)
                .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(Uri.UnescapeDataString)
                .ToArray();
            var matches = _routes
                .Select(route => new { route, values = route.Match(segments) })
                .Where(m => m.values != null)
                .ToList();
            if (matches.Count == 0)
            {
                throw new HttpException(404);
            }

            var method = context.Listener.Request.HttpMethod;
            var best = matches
                .Where(m => string.Equals(m.route.Verb.ToString(), method, StringComparison.OrdinalIgnoreCase))
                .OrderBy(m => m.route.Specificity, StringComparer.Ordinal)
                .FirstOrDefault();
            if (best == null)
            {
                throw new HttpException(405);
            }

            var controller = best.route.Factory();
            controller.HttpContext = context;
            var parameters = best.route.Method.GetParameters();
            var arguments = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                arguments[i] = Bind(parameters[i], best.values, context);
            }

            object result;
            try
            {
                result = best.route.Method.Invoke(controller, arguments);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }

            try
            {
                if (result is Task task)
                {
                    await task.ConfigureAwait(false);
                }
            }
            finally
            {
                (controller as IDisposable)?.Dispose();
            }
        }

        /// <summary>A "{name}" segment's text for the parameter of that name, else (a [QueryField]) the query string.</summary>
        private static object Bind(ParameterInfo parameter, Dictionary<string, string> routeValues, HttpContextImpl context)
        {
            return routeValues.TryGetValue(parameter.Name, out var text) ? text : (object)context.QueryDictionary();
        }

        private sealed class Route
        {
            private readonly string[] _segments;

            internal Route(HttpVerbs verb, string template, MethodInfo method, Func<WebApiController> factory)
            {
                Verb = verb;
                Method = method;
                Factory = factory;
                _segments = (template ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                Specificity = new string(_segments.Select(s => IsParameter(s) ? '1' : '0').ToArray());
            }

            internal HttpVerbs Verb { get; }

            internal MethodInfo Method { get; }

            internal Func<WebApiController> Factory { get; }

            /// <summary>'0' per literal and '1' per parameter segment: the smaller sorts first.</summary>
            internal string Specificity { get; }

            /// <summary>The "{name}" values when the decoded path segments fit, else null.</summary>
            internal Dictionary<string, string> Match(string[] path)
            {
                if (path.Length != _segments.Length)
                {
                    return null;
                }

                var values = new Dictionary<string, string>(StringComparer.Ordinal);
                for (var i = 0; i < path.Length; i++)
                {
                    if (IsParameter(_segments[i]))
                    {
                        values[_segments[i].Substring(1, _segments[i].Length - 2)] = path[i];
                    }
                    else if (!string.Equals(_segments[i], path[i], StringComparison.Ordinal))
                    {
                        return null;
                    }
                }

                return values;
            }

            private static bool IsParameter(string segment)
            {
                return segment.Length > 2 && segment[0] == '{' && segment[segment.Length - 1] == '}';
            }
        }
    }
}
