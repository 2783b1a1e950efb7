// Stand-in for the domain-services authentication service (System.ServiceModel.DomainServices.Server.ApplicationServices):
// Login, Logout, GetUser and UpdateUser over Membership, FormsAuthentication, Roles and the profile.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Web.Profile;
using System.Web.Security;

namespace System.ServiceModel.DomainServices.Server.ApplicationServices
{
    public class UserBase : IPrincipal, IIdentity
    {
        public string Name { get; set; }

        public IEnumerable<string> Roles { get; set; }

        IIdentity IPrincipal.Identity
        {
            get { return this; }
        }

        string IIdentity.AuthenticationType
        {
            get { return "Forms"; }
        }

        public bool IsAuthenticated
        {
            get { return !string.IsNullOrEmpty(Name); }
        }

        bool IPrincipal.IsInRole(string role)
        {
            return Roles != null && Roles.Contains(role);
        }
    }

    public abstract class AuthenticationBase<T> : DomainService where T : UserBase, new()
    {
        public T Login(string userName, string password, bool isPersistent, string customData)
        {
            if (!Membership.ValidateUser(userName, password))
            {
                return null;
            }
            FormsAuthentication.SetAuthCookie(userName, isPersistent);
            return UserFor(userName);
        }

        public T Logout()
        {
            FormsAuthentication.SignOut();
            return UserFor(string.Empty);
        }

        public T GetUser()
        {
            return UserFor(ServiceUser != null && ServiceUser.Identity.IsAuthenticated ? ServiceUser.Identity.Name : string.Empty);
        }

        // Saves the signed-in user's profile members.
        public void UpdateUser(T user)
        {
            if (ServiceUser == null || !ServiceUser.Identity.IsAuthenticated || ServiceUser.Identity.Name != user.Name)
            {
                throw new UnauthorizedAccessException("Only the signed-in user can be updated.");
            }
            ProfileBase profile = ProfileBase.Create(user.Name, true);
            foreach (PropertyInfo member in ProfileMembers())
            {
                profile.SetPropertyValue(member.Name, member.GetValue(user));
            }
            profile.Save();
        }

        // The user of that name with its roles and profile members; the anonymous user for an empty name.
        private static T UserFor(string name)
        {
            var user = new T { Name = name, Roles = name.Length == 0 ? new string[0] : System.Web.Security.Roles.GetRolesForUser(name) };
            if (name.Length > 0)
            {
                ProfileBase profile = ProfileBase.Create(name, true);
                foreach (PropertyInfo member in ProfileMembers())
                {
                    member.SetValue(user, profile.GetPropertyValue(member.Name));
                }
            }
            return user;
        }

        private static IEnumerable<PropertyInfo> ProfileMembers()
        {
            return typeof(T).GetProperties().Where(p => p.CanWrite && p.DeclaringType != typeof(UserBase) && ProfileBase.Properties[p.Name] != null);
        }
    }
}
