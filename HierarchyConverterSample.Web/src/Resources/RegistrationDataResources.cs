/*
 * Fixed English texts for the registration form's labels and one description. Each is a getter
 * that returns a literal string, so changing the wording means editing the literal here.
 */
namespace HierarchyConverterSample.Web.Resources
{
    public static class RegistrationDataResources
    {
        public static string UserNameLabel { get { return "User name"; } }

        public static string FriendlyNameLabel { get { return "Friendly name"; } }

        public static string FriendlyNameDescription { get { return "The name shown to other users."; } }

        public static string EmailLabel { get { return "E-mail"; } }

        public static string SecurityQuestionLabel { get { return "Security question"; } }

        public static string SecurityAnswerLabel { get { return "Security answer"; } }
    }
}
