// Stand-in for the cloud sign-in service (not rebuilt): accounts live in memory for the run.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public class FirebaseUser
    {
        public string Email { get; internal set; }
        public string UserId { get; internal set; }
    }

    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance = new FirebaseAuth();
        readonly Dictionary<string, (string password, FirebaseUser user)> accounts = new Dictionary<string, (string, FirebaseUser)>();

        public FirebaseUser CurrentUser { get; private set; }
        public event EventHandler StateChanged;

        void SetUser(FirebaseUser user)
        {
            if (CurrentUser == user) return;
            CurrentUser = user;
            if (StateChanged == null) return;
            foreach (EventHandler handler in StateChanged.GetInvocationList())
            {
                try { handler(this, EventArgs.Empty); }
                catch (Exception e) { UnityEngine.Debug.LogError(e); }
            }
        }

        /// <summary>
        /// Here any email and password are accepted and the task is already complete on return; the
        /// real service rejects malformed emails and passwords under six characters, and it answers
        /// asynchronously.
        /// </summary>
        public Task<FirebaseUser> CreateUserWithEmailAndPasswordAsync(string email, string password)
        {
            if (accounts.ContainsKey(email))
                return Task.FromException<FirebaseUser>(new Exception("The email address is already in use by another account."));
            var user = new FirebaseUser { Email = email, UserId = "user" + (accounts.Count + 1) };
            accounts[email] = (password, user);
            SetUser(user);
            return Task.FromResult(user);
        }

        public Task<FirebaseUser> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            if (!accounts.TryGetValue(email, out var account))
                return Task.FromException<FirebaseUser>(new Exception("There is no user record corresponding to this identifier."));
            if (account.password != password)
                return Task.FromException<FirebaseUser>(new Exception("The password is invalid."));
            SetUser(account.user);
            return Task.FromResult(account.user);
        }

        public void SignOut() { SetUser(null); }
    }
}
