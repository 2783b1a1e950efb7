/*
 * Outcomes a user-creation call can report: success, which field was invalid or duplicated, or a
 * general failure.
 */
namespace HierarchyConverterSample.Web
{
    public enum CreateUserStatus
    {
        Success,
        InvalidUserName,
        InvalidPassword,
        InvalidQuestion,
        InvalidAnswer,
        InvalidEmail,
        DuplicateUserName,
        DuplicateEmail,
        Failure
    }
}
