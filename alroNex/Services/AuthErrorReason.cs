/*
 * Names the reasons an authentication operation can fail, as a plain enum with no explicit values,
 * so members take consecutive integers in listed order.
 */
namespace alroNex.Services
{
    // Define the error reasons.
    public enum AuthErrorReason
    {
        /// <summary>
        /// Being first, this member has value zero, so a default or unset AuthErrorReason reads as
        /// Undefined.
        /// </summary>
        Undefined,
        OperationNotAllowed,
        UserDisabled,
        UserNotFound,
        InvalidProviderID,
        InvalidAccessToken,
        LoginCredentialsTooOld,
        MissingRequestURI,
        SystemError,
        InvalidEmailAddress,
        MissingPassword,
        WeakPassword,
        EmailExists,
        MissingEmail, // Required to send password reset confirmation email.
        UnknownEmailAddress,
        WrongPassword,
        TooManyAttemptsTryLater,
        MissingRequestType,
        ResetPasswordExceedLimit,
        InvalidIDToken,
        MissingIdentifier,
        InvalidIdentifier,
        AlreadyLinked,
        StaleIDToken,
        DuplicateCredentialUse
    }
}
