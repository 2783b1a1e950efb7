// Stand-in for the SQL Server membership database: in-memory membership, role and profile providers, registered in
// Web.config. What they hold lasts as long as the server process.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Profile;
using System.Web.Security;

namespace Stubs
{
    public sealed class InMemoryMembershipProvider : MembershipProvider
    {
        /// <summary>
        /// ApplicationName is stored but this static dictionary isn't split by it, so all
        /// applications share users, unlike SqlMembershipProvider, which keeps users per
        /// application.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> Passwords = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer,
            bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            // Email, question, answer and approval are ignored and null comes back even on
            // success, whereas SqlMembershipProvider stores them and returns the created
            // MembershipUser.
            status = Passwords.TryAdd(username, password) ? MembershipCreateStatus.Success : MembershipCreateStatus.DuplicateUserName;
            return null;
        }

        public override bool ValidateUser(string username, string password)
        {
            string stored;
            // Compares clear-text passwords with no lockout or approval check, unlike
            // SqlMembershipProvider, which hashes by default and locks a user out after repeated
            // failures.
            return username != null && Passwords.TryGetValue(username, out stored) && stored == password;
        }

        public override string ApplicationName { get; set; }
        public override bool EnablePasswordRetrieval => false;
        public override bool EnablePasswordReset => false;
        public override bool RequiresQuestionAndAnswer => false;
        public override int MaxInvalidPasswordAttempts => int.MaxValue;
        public override int PasswordAttemptWindow => 0;
        public override bool RequiresUniqueEmail => false;
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Clear;
        public override int MinRequiredPasswordLength => 0;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override string PasswordStrengthRegularExpression => string.Empty;
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw new NotSupportedException();
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => throw new NotSupportedException();
        public override string ResetPassword(string username, string answer) => throw new NotSupportedException();
        public override void UpdateUser(MembershipUser user) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => throw new NotSupportedException();
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override MembershipUser GetUser(string username, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => throw new NotSupportedException();
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override int GetNumberOfUsersOnline() => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
    }

    public sealed class InMemoryRoleProvider : RoleProvider
    {
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, bool>> Members =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, bool>>(StringComparer.OrdinalIgnoreCase);

        public override void CreateRole(string roleName)
        {
            // Creating an existing role is silently ignored here; SqlRoleProvider throws a
            // ProviderException.
            Members.TryAdd(roleName, new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase));
        }

        public override bool RoleExists(string roleName)
        {
            return Members.ContainsKey(roleName);
        }

        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            foreach (string role in roleNames)
            {
                foreach (string user in usernames)
                {
                    // An unknown role throws KeyNotFoundException and re-adding a member succeeds,
                    // where SqlRoleProvider throws a ProviderException in both cases.
                    Members[role][user] = true;
                }
            }
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            return RoleExists(roleName) && Members[roleName].ContainsKey(username);
        }

        public override string[] GetRolesForUser(string username)
        {
            return Members.Where(r => r.Value.ContainsKey(username)).Select(r => r.Key).ToArray();
        }

        public override string ApplicationName { get; set; }
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) => throw new NotSupportedException();
        public override string[] GetUsersInRole(string roleName) => throw new NotSupportedException();
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override string[] GetAllRoles() => throw new NotSupportedException();
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) => throw new NotSupportedException();
    }

    public sealed class InMemoryProfileProvider : ProfileProvider
    {
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> Profiles =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>(StringComparer.OrdinalIgnoreCase);

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            ConcurrentDictionary<string, object> profile = Profiles.GetOrAdd((string)context["UserName"], n => new ConcurrentDictionary<string, object>());
            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in collection)
            {
                var value = new SettingsPropertyValue(property);
                object stored;
                if (profile.TryGetValue(property.Name, out stored))
                {
                    value.PropertyValue = stored;
                }
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            ConcurrentDictionary<string, object> profile = Profiles.GetOrAdd((string)context["UserName"], n => new ConcurrentDictionary<string, object>());
            foreach (SettingsPropertyValue value in collection)
            {
                // Values are kept as live object references, not serialized as SqlProfileProvider
                // does.
                profile[value.Name] = value.PropertyValue;
            }
        }

        public override string ApplicationName { get; set; }
        public override int DeleteProfiles(ProfileInfoCollection profiles) => throw new NotSupportedException();
        public override int DeleteProfiles(string[] usernames) => throw new NotSupportedException();
        public override int DeleteInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate) => throw new NotSupportedException();
        public override int GetNumberOfInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate) => throw new NotSupportedException();
        public override ProfileInfoCollection GetAllProfiles(ProfileAuthenticationOption authenticationOption, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override ProfileInfoCollection GetAllInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override ProfileInfoCollection FindProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override ProfileInfoCollection FindInactiveProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
    }
}
