// Stand-in for the domain-services host (System.ServiceModel.DomainServices.Hosting): the module registered in Web.config
// answers <Namespace-Type>.svc/<Operation> with the [EnableClientAccess] service of that full name.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.DomainServices.Server;
using System.Web;

namespace System.ServiceModel.DomainServices.Hosting
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EnableClientAccessAttribute : Attribute
    {
    }

    public sealed class DomainServiceHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostAuthenticateRequest += (sender, e) => Answer(((HttpApplication)sender).Context);
        }

        public void Dispose()
        {
        }

        private static void Answer(HttpContext context)
        {
            string path = context.Request.Path;
            int svc = path.IndexOf(".svc/", StringComparison.OrdinalIgnoreCase);
            if (svc < 0)
            {
                return;
            }
            int start = path.LastIndexOf('/', svc) + 1;
            string typeName = path.Substring(start, svc - start).Replace('-', '.');
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null
                && t.IsDefined(typeof(EnableClientAccessAttribute)) && typeof(DomainService).IsAssignableFrom(t));
            if (type == null)
            {
                return;
            }
            object answer;
            try
            {
                IDictionary<string, object> parameters;
                if (context.Request.HttpMethod == "GET")
                {
                    parameters = context.Request.QueryString.AllKeys.ToDictionary(k => k, k => Wire.Serializer.DeserializeObject(context.Request.QueryString[k]));
                }
                else
                {
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    parameters = body.Length == 0 ? new Dictionary<string, object>() : Wire.Serializer.Deserialize<Dictionary<string, object>>(body);
                }
                using (var service = (DomainService)Activator.CreateInstance(type))
                {
                    service.Initialize(context.User);
                    answer = service.Execute(path.Substring(svc + 5), parameters);
                }
            }
            catch (Exception ex)
            {
                Exception error = ex is TargetInvocationException ? ex.InnerException : ex;
                var fault = error as DomainOperationException;
                context.Response.StatusCode = fault != null ? 400 : 500;
                answer = new Dictionary<string, object>
                {
                    { "ErrorMessage", error.Message },
                    { "ValidationErrors", fault == null ? null : fault.ValidationErrors.Select(v => new { Message = v.ErrorMessage, Members = v.MemberNames }) }
                };
            }
            // Answers are always JSON here, whereas RIA Services uses a binary WCF endpoint by
            // default.
            context.Response.ContentType = "application/json";
            context.Response.Write(Wire.Serializer.Serialize(answer));
            context.ApplicationInstance.CompleteRequest();
        }
    }
}
