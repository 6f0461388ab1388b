// Stand-in for Firebase.Auth (not the real library): the sign-in result types, which round-trip through JSON, and the error type.
using System;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public class FirebaseConfig
    {
        public FirebaseConfig(string apiKey)
        {
            ApiKey = apiKey;
        }

        public string ApiKey { get; }
    }

    public class User
    {
        public string LocalId { get; set; }
        public string Email { get; set; }
        public string DisplayName { get; set; }
    }

    public class FirebaseAuth
    {
        public string FirebaseToken { get; set; }
        public string RefreshToken { get; set; }
        public int ExpiresIn { get; set; }
        public DateTime Created { get; set; }
        public User User { get; set; }

        public bool IsExpired()
        {
            return DateTime.Now > Created.AddSeconds(ExpiresIn - 10);
        }
    }

    public class FirebaseAuthLink : FirebaseAuth
    {
        // The same link while its token is young, else a link with a fresh token.
        public async Task<FirebaseAuthLink> GetFreshAuthAsync()
        {
            return IsExpired() ? await new FirebaseAuthProvider(null).RefreshAuthAsync(this) : this;
        }
    }

    public enum AuthErrorReason
    {
        Undefined,
        EmailExists,
        UnknownEmailAddress,
        WrongPassword,
        InvalidIDToken
    }

    public class FirebaseAuthException : Exception
    {
        public FirebaseAuthException(AuthErrorReason reason) : base("Firebase sign-in failed: " + reason)
        {
            Reason = reason;
        }

        public AuthErrorReason Reason { get; }
    }
}
