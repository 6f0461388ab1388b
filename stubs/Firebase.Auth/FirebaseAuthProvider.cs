// Stand-in for Firebase.Auth (not the real library): sign-up, sign-in, token refresh, delete and password reset against
// accounts kept in firebase-accounts.json in the app data folder (ALRONEX_DATA_DIR, else <LocalApplicationData>/alroNex).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Firebase.Auth
{
    public class FirebaseAuthProvider
    {
        static readonly object gate = new object();

        class Account
        {
            public string LocalId { get; set; }
            public string Email { get; set; }
            public string PasswordHash { get; set; }
            public string DisplayName { get; set; }
            public string RefreshToken { get; set; }
            public List<string> Tokens { get; set; } = new List<string>();
        }

        /// <summary>
        /// The config is ignored: accounts live in a local JSON file instead of going to the
        /// Firebase service, which the real provider calls with the config's API key.
        /// </summary>
        public FirebaseAuthProvider(FirebaseConfig config)
        {
        }

        public Task<FirebaseAuthLink> CreateUserWithEmailAndPasswordAsync(string email, string password, string displayName)
        {
            return Change(accounts =>
            {
                if (Find(accounts, email) != null)
                {
                    throw new FirebaseAuthException(AuthErrorReason.EmailExists);
                }
                // No password strength or e-mail format check is made here, so short passwords and
                // malformed addresses are accepted, unlike Firebase, which refuses them.
                var account = new Account { LocalId = NewToken(), Email = email?.Trim(), PasswordHash = Hash(password), DisplayName = displayName, RefreshToken = NewToken() };
                accounts.Add(account);
                return Issue(account);
            });
        }

        public Task<FirebaseAuthLink> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            return Change(accounts =>
            {
                var account = Find(accounts, email) ?? throw new FirebaseAuthException(AuthErrorReason.UnknownEmailAddress);
                if (account.PasswordHash != Hash(password))
                {
                    throw new FirebaseAuthException(AuthErrorReason.WrongPassword);
                }
                return Issue(account);
            });
        }

        public Task<FirebaseAuthLink> RefreshAuthAsync(FirebaseAuth auth)
        {
            return Change(accounts =>
            {
                var account = accounts.FirstOrDefault(a => auth != null && (a.RefreshToken == auth.RefreshToken || a.Tokens.Contains(auth.FirebaseToken)))
                    ?? throw new FirebaseAuthException(AuthErrorReason.InvalidIDToken);
                return Issue(account);
            });
        }

        public Task DeleteUserAsync(string firebaseToken)
        {
            return Change(accounts =>
            {
                // Any of the account's last 20 tokens is accepted however old it is, unlike
                // Firebase, whose ID tokens stop working once they expire.
                var account = accounts.FirstOrDefault(a => a.Tokens.Contains(firebaseToken)) ?? throw new FirebaseAuthException(AuthErrorReason.InvalidIDToken);
                accounts.Remove(account);
                return null;
            });
        }

        public Task SendPasswordResetEmailAsync(string email)
        {
            return Change(accounts =>
            {
                var account = Find(accounts, email) ?? throw new FirebaseAuthException(AuthErrorReason.UnknownEmailAddress);
                Console.WriteLine($"[Firebase] password reset mail to {account.Email}");
                return null;
            });
        }

        // Loads the accounts, runs the change and saves them, all under one lock; a refusal saves nothing.
        static Task<FirebaseAuthLink> Change(Func<List<Account>, FirebaseAuthLink> change)
        {
            try
            {
                lock (gate)
                {
                    string path = AccountsFile();
                    var accounts = File.Exists(path) ? JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(path)) ?? new List<Account>() : new List<Account>();
                    var link = change(accounts);
                    File.WriteAllText(path, JsonConvert.SerializeObject(accounts, Formatting.Indented));
                    return Task.FromResult(link);
                }
            }
            catch (Exception ex)
            {
                return Task.FromException<FirebaseAuthLink>(ex);
            }
        }

        static string AccountsFile()
        {
            string dir = Environment.GetEnvironmentVariable("ALRONEX_DATA_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "alroNex");
            }
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "firebase-accounts.json");
        }

        static Account Find(List<Account> accounts, string email)
        {
            return accounts.FirstOrDefault(a => string.Equals(a.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        // A new token for the account; it keeps its last 20 so older saved ones still work for a while.
        static FirebaseAuthLink Issue(Account account)
        {
            string token = NewToken();
            account.Tokens.Add(token);
            if (account.Tokens.Count > 20)
            {
                account.Tokens.RemoveAt(0);
            }
            return new FirebaseAuthLink
            {
                FirebaseToken = token,
                RefreshToken = account.RefreshToken,
                ExpiresIn = 3600,
                Created = DateTime.Now,
                User = new User { LocalId = account.LocalId, Email = account.Email, DisplayName = account.DisplayName }
            };
        }

        static string NewToken()
        {
            var bytes = new byte[24];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
        }

        static string Hash(string password)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? "")));
            }
        }
    }
}
