/*
 * Exposes authentication to clients through the RIA Services base class. Its user type adds a
 * settable friendly name and a display name that falls back to the account name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using System.ServiceModel.DomainServices.Server.ApplicationServices;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls.WebParts;
using HierarchyConverterSample.Web.Resources;

namespace HierarchyConverterSample.Web
{
    [EnableClientAccess]
    public class AuthenticationService : AuthenticationBase<User>
    {
    }

    public class User : UserBase
    {
        private string _friendlyName;

        public string DisplayName { 
            get
            {
                // A null or empty friendly name yields base.Name, so a user who never set one
                // still shows a name.
                return (!String.IsNullOrEmpty(this.FriendlyName)) ? this.FriendlyName : base.Name;
            }
        }

        public string FriendlyName
        {
            get { return _friendlyName; }
            set { _friendlyName = value; }
        }
    }
}
