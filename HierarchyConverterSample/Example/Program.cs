/*
 * Each step builds on the one before it. The children load needs a loaded first post, and the
 * reply's edit and delete act on the entity its insert added. Signing in uses the user just
 * registered with the longer password. The extern alias lets the client registration context be
 * handed the server assembly's RegistrationData type.
 */
extern alias server;

using System;
using System.Linq;
using System.ServiceModel.DomainServices.Client.ApplicationServices;
using HierarchyConverterSample.Web;
using RegistrationData = server::HierarchyConverterSample.Web.RegistrationData;
using HierarchyConverterSample.Web.Services;

namespace HierarchyConverterSample
{
    // Reads, adds, edits and deletes posts, registers a user and signs in and out through the generated contexts
    // against the server at SERVICE_BASE_ADDRESS, and prints what comes back.
    internal static class Program
    {
        private static void Main()
        {
            var posts = new PostsContext();
            posts.Load(posts.GetPostsQuery());
            foreach (Post root in posts.Posts.ToList())
            {
                Console.WriteLine("Root post {0}: {1} ({2} children)", root.Id, root.Content, root.ChildrenCount);
            }
            Post first = posts.Posts.First();
            // Loading into the same context is what lets first.Children and each child's Parent
            // see these posts.
            posts.Load(posts.GetPostsByParentIdQuery(first.Id));
            foreach (Post child in first.Children)
            {
                Console.WriteLine("  child {0} of {1}: {2}", child.Id, child.Parent.Id, child.Content);
            }

            var reply = new Post { Content = "A reply from the example" };
            // Adding to first.Children ties the reply to first and puts it in the context, so the
            // next SubmitChanges sends it as an insert; the Id printed afterwards is the key the
            // answer gave it.
            first.Children.Add(reply);
            posts.SubmitChanges();
            Console.WriteLine("Added child {0}", reply.Id);
            // The edit makes the reply differ from the state accepted at the last submit, so this
            // submit sends an update.
            reply.Content = "An edited reply";
            posts.SubmitChanges();
            Console.WriteLine("Edited child {0}: {1}", reply.Id, reply.Content);
            // Removing the reply from the set marks it for deletion at the next submit; its Id is
            // still readable afterwards.
            posts.Posts.Remove(reply);
            posts.SubmitChanges();
            Console.WriteLine("Deleted child {0}", reply.Id);

            // A name that varies with the tick count: for example, TickCount 1234567 gives
            // "user34567".
            string name = "user" + Environment.TickCount % 100000;
            var data = new RegistrationData { UserName = name, Email = name + "@example.com", Question = "Pet?", Answer = "Cat", FriendlyName = "Example " + name };
            var registration = new UserRegistrationContext();
            // The first call uses a five-character password and prints its Error's message; the
            // second call prints the Value that comes back.
            Console.WriteLine("Register {0} with password 'short': {1}", name, registration.CreateUser(data, "short").Error.Message);
            Console.WriteLine("Register {0}: {1}", name, registration.CreateUser(data, "p@ssword1").Value);

            // Constructing the WebContext makes it WebContext.Current, which the lines below read
            // for the signed-in user.
            var web = new WebContext { Authentication = new FormsAuthentication { DomainContext = new AuthenticationContext() } };
            web.Authentication.Login(name, "p@ssword1");
            Console.WriteLine("Signed in: {0} ({1})", WebContext.Current.User.DisplayName, string.Join(", ", WebContext.Current.User.Roles));
            // SaveUser submits the changed FriendlyName, and LoadUser then fetches the user again
            // to show what was stored.
            WebContext.Current.User.FriendlyName = "Renamed " + name;
            web.Authentication.SaveUser();
            web.Authentication.LoadUser();
            Console.WriteLine("Saved and reloaded: {0}", WebContext.Current.User.DisplayName);
            // After Logout, the current user is the anonymous one, so IsAuthenticated prints
            // False.
            web.Authentication.Logout();
            Console.WriteLine("Signed out: authenticated {0}", WebContext.Current.User.IsAuthenticated);
        }
    }
}
