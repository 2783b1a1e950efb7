// Stand-in for the client's application services (System.ServiceModel.DomainServices.Client.ApplicationServices):
// the web context and its forms authentication service over the generated authentication context.
using System.Security.Principal;

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class AuthenticationDomainContextBase : DomainContext
    {
        protected AuthenticationDomainContextBase(DomainClient domainClient) : base(domainClient)
        {
        }
    }

    public class WebContextBase
    {
        protected WebContextBase()
        {
            Current = this;
        }

        public static WebContextBase Current { get; private set; }

        public FormsAuthentication Authentication { get; set; }

        public IPrincipal User
        {
            get { return Authentication.User; }
        }
    }

    // Signs in and out through the authentication context's Login, Logout and GetUser queries; the user that comes back
    // becomes the current user. SaveUser submits the context's edited users.
    public class FormsAuthentication
    {
        public AuthenticationDomainContextBase DomainContext { get; set; }

        public IPrincipal User { get; private set; }

        public LoadOperation Login(string userName, string password)
        {
            return Load("LoginQuery", userName, password, false, null);
        }

        public LoadOperation Logout()
        {
            return Load("LogoutQuery");
        }

        public LoadOperation LoadUser()
        {
            return Load("GetUserQuery");
        }

        public SubmitOperation SaveUser()
        {
            return DomainContext.SubmitChanges();
        }

        private LoadOperation Load(string queryMethod, params object[] parameters)
        {
            var query = (EntityQuery)DomainContext.GetType().GetMethod(queryMethod).Invoke(DomainContext, parameters);
            LoadOperation operation = query.Load(DomainContext);
            if (operation.Loaded.Count > 0)
            {
                User = (IPrincipal)operation.Loaded[0];
            }
            return operation;
        }
    }
}
