/*
 * Registers accounts through the ASP.NET membership, role and profile APIs. Clients call a single
 * invoke operation, CreateUser. It creates the membership user and adds it to a default role,
 * creating that role on first use. It stores the friendly name in the profile and maps membership
 * outcomes to CreateUserStatus through ConvertStatus. RegistrationData carries the validated form
 * fields, and the password arrives as a separate parameter with its own rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using System.Web;
using System.Web.Security;
using HierarchyConverterSample.Web.Resources;

namespace HierarchyConverterSample.Web
{
    [EnableClientAccess]
    public class UserRegistrationService : DomainService
    {
        /// <summary>
        /// Every new account joins this role; CreateUser creates the role if it does not exist yet.
        /// </summary>
        public const string DefaultRole = "Registered Users";

        /// <summary>
        /// HasSideEffects marks this operation as changing state. The password needs 7 to 50
        /// characters and at least one character outside a-z, A-Z and 0-9. For example, "abcdefg"
        /// fails the pattern and "abcdef!" passes.
        /// </summary>
        [Invoke(HasSideEffects = true)]
        public CreateUserStatus CreateUser(RegistrationData user, 
            [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
            [StringLength(50, MinimumLength = 7, ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorBadPasswordLength")]
            [RegularExpression(@"^.*[^a-zA-Z0-9].*$", ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorBadPasswordStrength")]
            string password)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            if (!Roles.RoleExists(DefaultRole))
            {
                Roles.CreateRole(DefaultRole);
            }

            MembershipCreateStatus createStatus;
            // The true argument approves the account immediately, and null lets the provider
            // choose the user key. Failure is reported through createStatus, not by an exception.
            Membership.CreateUser(user.UserName, password, user.Email, user.Question, user.Answer, true, null, out createStatus);
            if (createStatus == MembershipCreateStatus.Success)
            {
                // The role and the profile are set only after the membership user exists, because
                // both are keyed by user name.
                Roles.AddUserToRole(user.UserName, DefaultRole);
                
                System.Web.Profile.ProfileBase profile = System.Web.Profile.ProfileBase.Create(user.UserName, true);
                // The friendly name lives in the profile, not in membership, and is persisted only
                // when Save runs.
                profile.SetPropertyValue("FriendlyName", user.FriendlyName);
                profile.Save();

                return CreateUserStatus.Success;
            }

            return ConvertStatus(createStatus);
        }

        public IEnumerable<RegistrationData> GetUsers()
        {
            // Always throws NotSupportedException, so no user list can be read through this
            // service.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each membership status that has a same-named client value maps one to one. Any other
        /// status, such as ProviderError, becomes Failure.
        /// </summary>
        private static CreateUserStatus ConvertStatus(MembershipCreateStatus createStatus)
        {
            switch (createStatus)
            {
                case MembershipCreateStatus.Success:
                    return CreateUserStatus.Success;
                case MembershipCreateStatus.InvalidUserName:
                    return CreateUserStatus.InvalidUserName;
                case MembershipCreateStatus.InvalidPassword:
                    return CreateUserStatus.InvalidPassword;
                case MembershipCreateStatus.InvalidQuestion:
                    return CreateUserStatus.InvalidQuestion;
                case MembershipCreateStatus.InvalidAnswer:
                    return CreateUserStatus.InvalidAnswer;
                case MembershipCreateStatus.InvalidEmail:
                    return CreateUserStatus.InvalidEmail;
                case MembershipCreateStatus.DuplicateUserName:
                    return CreateUserStatus.DuplicateUserName;
                case MembershipCreateStatus.DuplicateEmail:
                    return CreateUserStatus.DuplicateEmail;
                default:
                    return CreateUserStatus.Failure;
            }
        }
    }

    /// <summary>
    /// UserName and Email are both marked as keys, and the Display orders set the field order on
    /// the form.
    /// </summary>
    public sealed class RegistrationData
    {
        /// <summary>
        /// User names need 4 to 255 letters, digits or underscores; for example, "bob_1" passes and
        /// "bob-1" fails.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
        [RegularExpression(@"^[a-zA-Z0-9_]*$", ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorInvalidUserName")]
        [StringLength(255, MinimumLength = 4, ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorBadUserNameLength")]
        [Display(Order = 0, Description = null, Prompt = null, ResourceType = typeof(RegistrationDataResources), Name = "UserNameLabel")]
        [Key]
        public string UserName { get; set; }

        /// <summary>
        /// Optional, but at most 255 characters.
        /// </summary>
        [StringLength(255, MinimumLength = 0, ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorBadFriendlyNameLength")]
        [Display(Order = 1, Description = "FriendlyNameDescription", Prompt = null, ResourceType = typeof(RegistrationDataResources), Name = "FriendlyNameLabel")]
        public string FriendlyName { get; set; }

        /// <summary>
        /// The pattern requires word characters, dots or hyphens before the @. After it,
        /// dot-separated labels must end in 2 to 4 letters, or a bracketed numeric host must
        /// follow.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
        [RegularExpression(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$", ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorInvalidEmail")]
        [Key]
        [Display(Order = 2, Description = null, Prompt = null, ResourceType = typeof(RegistrationDataResources), Name = "EmailLabel")]
        public string Email { get; set; }

        /// <summary>
        /// Question and Answer become the membership password question and answer.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
        [Display(Order = 5, Description = null, Prompt = null, ResourceType = typeof(RegistrationDataResources), Name = "SecurityQuestionLabel")]
        public string Question { get; set; }

        [Required(ErrorMessageResourceType = typeof(ValidationErrorResources), ErrorMessageResourceName = "ValidationErrorRequiredField")]
        [Display(Order = 6, Description = null, Prompt = null, ResourceType = typeof(RegistrationDataResources), Name = "SecurityAnswerLabel")]
        public string Answer { get; set; }
    }
}
