/*
 * Fixed English messages for failed validation of the registration fields, each a getter that
 * returns a literal. The limits they state are only text here: password 7 to 50 characters with
 * one character that is neither a letter nor a digit, user name 4 to 255 letters, digits or
 * underscores, and friendly name at most 255. Whatever code applies those limits must change
 * together with these messages.
 */
namespace HierarchyConverterSample.Web.Resources
{
    public static class ValidationErrorResources
    {
        public static string ValidationErrorRequiredField { get { return "This field is required."; } }

        public static string ValidationErrorBadPasswordLength { get { return "The password must be between 7 and 50 characters long."; } }

        public static string ValidationErrorBadPasswordStrength { get { return "The password must contain at least one character that is neither a letter nor a digit."; } }

        public static string ValidationErrorInvalidUserName { get { return "The user name may hold only letters, digits and underscores."; } }

        public static string ValidationErrorBadUserNameLength { get { return "The user name must be between 4 and 255 characters long."; } }

        public static string ValidationErrorBadFriendlyNameLength { get { return "The friendly name may be at most 255 characters long."; } }

        public static string ValidationErrorInvalidEmail { get { return "The e-mail address is not valid."; } }
    }
}
