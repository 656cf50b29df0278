// Stand-in for the game's account server: e-mail sign-in (the first sign-in of an e-mail opens the account) and login tokens.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace GameServer
{
    public class Account
    {
        public int Id;
        public string Email, Password, Token;
        public int LastSrv;     // server_id of the last game login, 0 = none
    }

    public class Accounts
    {
        readonly Dictionary<string, Account> byEmail = new Dictionary<string, Account>();
        readonly Dictionary<int, Account> byId = new Dictionary<int, Account>();
        int nextId = 100001;

        // User/signin/: {"r":0,"d":{"lastsrv","token","id"}}; r=1 wrong password, r=2 e-mail or password missing
        public object SignIn(string email, string password)
        {
            lock (this)
            {
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password)) return new Dictionary<string, object> { ["r"] = 2 };
                if (!byEmail.TryGetValue(email, out var a))
                {
                    a = new Account { Id = nextId++, Email = email, Password = password };
                    byEmail[email] = byId[a.Id] = a;
                }
                else if (a.Password != password) return new Dictionary<string, object> { ["r"] = 1 };
                a.Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
                return new Dictionary<string, object> { ["r"] = 0, ["d"] = new Dictionary<string, object> { ["lastsrv"] = a.LastSrv.ToString(), ["token"] = a.Token, ["id"] = a.Id.ToString() } };
            }
        }

        // User/guest/ (the platform sign-in): the device's guest number signs in to its account, an empty or unknown one opens a new account;
        // answered as User/signin/ with d.guest, the number the device keeps
        public object Guest(string guest)
        {
            lock (this)
            {
                if (string.IsNullOrEmpty(guest) || !byEmail.ContainsKey("guest:" + guest)) guest = nextId.ToString();
                var answer = (Dictionary<string, object>)SignIn("guest:" + guest, "guest");
                ((Dictionary<string, object>)answer["d"])["guest"] = guest;
                return answer;
            }
        }

        // the account whose id and current token these are, else null
        public Account Find(string userId, string token)
        {
            lock (this) return int.TryParse(userId, out int id) && byId.TryGetValue(id, out var a) && a.Token != null && a.Token == token ? a : null;
        }
    }
}
