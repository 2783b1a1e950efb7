/*
 * Exercises the posts, registration and authentication services end to end through their generated
 * client contexts. The helpers make each test independent: Fresh reads the server's current data
 * through a brand-new PostsContext, and NewName gives every registration a unique user name. The
 * tests share one server process whose stores outlive each test, so the posts test deletes what it
 * adds and registrations never reuse a name. The sign-in test follows a strict order: register,
 * log in, read and save the profile, log out, then try to save again.
 */
extern alias server;

using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel.DomainServices.Client.ApplicationServices;
using HierarchyConverterSample;
using HierarchyConverterSample.Web;
using HierarchyConverterSample.Web.Services;
using Xunit;
using CreateUserStatus = server::HierarchyConverterSample.Web.CreateUserStatus;
using RegistrationData = server::HierarchyConverterSample.Web.RegistrationData;
using User = server::HierarchyConverterSample.Web.User;
using ValidationErrorResources = server::HierarchyConverterSample.Web.Resources.ValidationErrorResources;

// The three services through the generated contexts, against the server that test.sh starts.
public class ServiceTests
{
    /// <summary>
    /// Loads through its own PostsContext, so the result reflects what the server stores now rather
    /// than entities another context already tracks and has edited; it fails the test on a load
    /// error.
    /// </summary>
    private static Post[] Fresh(Func<PostsContext, System.ServiceModel.DomainServices.Client.EntityQuery<Post>> query)
    {
        var context = new PostsContext();
        var load = context.Load(query(context));
        Assert.False(load.HasError);
        return load.Entities.ToArray();
    }

    private static RegistrationData Registration(string name)
    {
        // The name drives every other field, so a test can predict the values it reads back:
        // "Friendly " + name later comes back as the signed-in user's DisplayName.
        return new RegistrationData { UserName = name, Email = name + "@example.com", Question = "Pet?", Answer = "Cat", FriendlyName = "Friendly " + name };
    }

    private static string NewName()
    {
        // "u" plus the first 12 hex digits of a new Guid gives a 13-character name, so repeated
        // runs against the same server process don't collide with DuplicateUserName.
        return "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
    }

    [Fact]
    public void RootPostsComeWithTheirChildCounts()
    {
        Post[] roots = Fresh(c => c.GetPostsQuery());
        Assert.NotEmpty(roots);
        foreach (Post root in roots)
        {
            Assert.Equal(0, root.ParentId);
            // Each root's ChildrenCount must match how many posts the by-parent query returns for
            // that root's Id.
            Assert.Equal(Fresh(c => c.GetPostsByParentIdQuery(root.Id)).Length, root.ChildrenCount);
        }
    }

    [Fact]
    public void LoadedChildrenLinkToTheirParent()
    {
        var context = new PostsContext();
        context.Load(context.GetPostsQuery());
        // Relies on post 1 being one of the seeded roots; Single throws if the root query doesn't
        // return it.
        Post root = context.Posts.Single(p => p.Id == 1);
        Post[] children = context.Load(context.GetPostsByParentIdQuery(1)).Entities.ToArray();
        Assert.NotEmpty(children);
        // Children loaded into the same context are linked to the already-loaded root through the
        // association, in the same order, without any extra call.
        Assert.Equal(children, root.Children);
        Assert.All(children, c => Assert.Same(root, c.Parent));
    }

    [Fact]
    public void PostsAreAddedEditedAndRemoved()
    {
        var context = new PostsContext();
        context.Load(context.GetPostsQuery());
        Post root = context.Posts.Single(p => p.Id == 1);
        var reply = new Post { Content = "A reply" };
        // Adding to a parent's Children sets the child's Parent at once, before anything is
        // submitted.
        root.Children.Add(reply);
        Assert.Same(root, reply.Parent);
        // Property validation runs in the setter: an empty string and a 51-character string are
        // both refused with an exception.
        Assert.Throws<ValidationException>(() => reply.Content = "");
        Assert.Throws<ValidationException>(() => reply.Content = new string('x', 51));
        Assert.False(context.SubmitChanges().HasError);
        // The Id the store assigns on insert is copied back into the tracked entity by
        // SubmitChanges.
        Assert.True(reply.Id > 0);
        // root was loaded before the submit, so its ChildrenCount still holds the old value; the
        // fresh load must show one more.
        Assert.Equal(root.ChildrenCount + 1, Fresh(c => c.GetPostsQuery()).Single(p => p.Id == 1).ChildrenCount);

        // A new root post takes a temporary Id: with Id and ParentId both 0 the store would take it for its own parent.
        var newRoot = new Post { Id = -1, Content = "A new root" };
        context.Posts.Add(newRoot);
        Assert.False(context.SubmitChanges().HasError);
        Assert.Contains(Fresh(c => c.GetPostsQuery()), p => p.Id == newRoot.Id);

        reply.Content = "An edited reply";
        Assert.False(context.SubmitChanges().HasError);
        Assert.Equal("An edited reply", Fresh(c => c.GetPostsByParentIdQuery(1)).Single(p => p.Id == reply.Id).Content);

        context.Posts.Remove(reply);
        context.Posts.Remove(newRoot);
        // Both removals go in one submit, which returns the store to its earlier contents for the
        // other tests.
        Assert.False(context.SubmitChanges().HasError);
        Assert.DoesNotContain(Fresh(c => c.GetPostsByParentIdQuery(1)), p => p.Id == reply.Id);
        Assert.DoesNotContain(Fresh(c => c.GetPostsQuery()), p => p.Id == newRoot.Id);
    }

    [Fact]
    public void RegistrationCreatesAUserOnce()
    {
        var context = new UserRegistrationContext();
        RegistrationData data = Registration(NewName());
        Assert.Equal(CreateUserStatus.Success, context.CreateUser(data, "p@ssword1").Value);
        Assert.Equal(CreateUserStatus.DuplicateUserName, context.CreateUser(data, "p@ssword1").Value);
    }

    [Fact]
    public void RegistrationRefusesBadInput()
    {
        var context = new UserRegistrationContext();
        // "short" fails the length rule; "longpassword" passes length but fails strength, and that
        // strength message must be its only error.
        var tooShort = context.CreateUser(Registration(NewName()), "short");
        Assert.Contains(tooShort.ValidationErrors, v => v.ErrorMessage == ValidationErrorResources.ValidationErrorBadPasswordLength);
        var tooWeak = context.CreateUser(Registration(NewName()), "longpassword");
        Assert.Equal(ValidationErrorResources.ValidationErrorBadPasswordStrength, tooWeak.ValidationErrors.Single().ErrorMessage);

        RegistrationData badEmail = Registration(NewName());
        badEmail.Email = "not an address";
        // An invalid email surfaces as a thrown ValidationException, whereas the password problems
        // above come back in ValidationErrors.
        Assert.Throws<ValidationException>(() => context.CreateUser(badEmail, "p@ssword1"));
    }

    [Fact]
    public void UsersSignInEditTheirProfileAndSignOut()
    {
        string name = NewName();
        new UserRegistrationContext().CreateUser(Registration(name), "p@ssword1");
        // The test later reads the user through WebContext.Current, so it relies on this instance
        // becoming the current one.
        var web = new WebContext { Authentication = new FormsAuthentication { DomainContext = new AuthenticationContext() } };

        // A wrong password gives a login result with no user entity rather than an error.
        Assert.Empty(web.Authentication.Login(name, "wrong!password").Entities);
        web.Authentication.Login(name, "p@ssword1");
        User user = WebContext.Current.User;
        Assert.Equal("Friendly " + name, user.DisplayName);
        Assert.Contains("Registered Users", user.Roles);

        user.FriendlyName = "Renamed";
        Assert.False(web.Authentication.SaveUser().HasError);
        var other = new AuthenticationContext();
        // A separate context reads the profile back from the server, proving the save reached the
        // store and not just the local entity.
        Assert.Equal("Renamed", other.Load(other.GetUserQuery()).Entities.Single().DisplayName);

        web.Authentication.Logout();
        Assert.False(WebContext.Current.User.IsAuthenticated);
        user.FriendlyName = "Not signed in";
        // Once logged out, saving the profile must fail.
        Assert.True(web.Authentication.SaveUser().HasError);
    }
}
