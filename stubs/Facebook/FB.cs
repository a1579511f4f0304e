// Stand-in for the Facebook SDK for Unity (Facebook.Unity) as the game calls it. No network: a
// login logs in a local account named by the environment setting FB_ACCOUNT ("player" when it is
// not set). The accounts and the app requests sent between them are kept in one file,
// fbaccounts.json in the folder that FB_DATA_PATH names (the system's temporary folder when it is
// not set), read and written at each call, so that runs of the game on two devices reach each
// other; an account's friends are the other accounts that logged in. Every callback comes in a
// later frame (through UnityEngine.EngineLoop.Post).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
	public enum HttpMethod
	{
		GET,
		DELETE
	}

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface IAppRequestResult : IResult
	{
	}

	public interface IAccessTokenRefreshResult : IResult
	{
	}

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	class Result : IAppRequestResult, IAccessTokenRefreshResult
	{
		public string Error { get; private set; }
		public string RawResult { get; private set; }

		public static Result ok(Dictionary<string, object> raw)
		{
			return new Result { RawResult = Json.Serialize(raw) };
		}

		public static Result error(string error)
		{
			return new Result { Error = error, RawResult = Json.Serialize(new Dictionary<string, object> { { "error", error } }) };
		}
	}

	public static class FB
	{
		class Account
		{
			public string id;
			public string name;
			public List<Request> requests = new List<Request>();
		}

		class Request
		{
			public string id;
			public string message;
			public string data;
			public string fromname;
			public string fromid;
		}

		// what the file holds: the accounts by name, and the number of the next request
		class Store
		{
			public Dictionary<string, Account> accounts = new Dictionary<string, Account>();
			public long nextrequest = 1;
		}

		static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
		// the account logged in on this device, by name
		static string user;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return user != null; }
		}

		static string file()
		{
			string folder = Environment.GetEnvironmentVariable("FB_DATA_PATH");
			if (string.IsNullOrEmpty(folder)) folder = Path.GetTempPath();
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, "fbaccounts.json");
		}

		static Store load()
		{
			string f = file();
			return File.Exists(f) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(f), fields) : new Store();
		}

		static void save(Store store)
		{
			File.WriteAllText(file(), JsonSerializer.Serialize(store, fields));
		}

		public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
		{
			EngineLoop.Post(() => {
				IsInitialized = true;
				if (onInitComplete != null)
				{
					onInitComplete();
				}
			});
		}

		public static void ActivateApp()
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<IResult> callback)
		{
			EngineLoop.Post(() => reply(callback, login()));
		}

		// The game never logs out; tests do, so that a login of one test does not carry into the next.
		public static void LogOut()
		{
			user = null;
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IResult> callback, IDictionary<string, string> formData)
		{
			EngineLoop.Post(() => reply(callback, api(query, method, formData)));
		}

		// With no recipients given (the SDK would let the player pick them), the request goes to
		// every friend.
		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			EngineLoop.Post(() => reply(callback, apprequest(message, to, data)));
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IResult> callback)
		{
			EngineLoop.Post(() => reply(callback, Result.ok(new Dictionary<string, object> { { "posted", true } })));
		}

		public static class Mobile
		{
			// The device keeps the last login, so a refresh logs the account in again.
			public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
			{
				EngineLoop.Post(() => reply(callback, login()));
			}

			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IResult> callback)
			{
				EngineLoop.Post(() => reply(callback, Result.ok(new Dictionary<string, object> { { "did_complete", true } })));
			}
		}

		static void reply<T>(FacebookDelegate<T> callback, Result result) where T : IResult
		{
			if (callback != null)
			{
				callback((T)(IResult)result);
			}
		}

		static Result login()
		{
			string name = Environment.GetEnvironmentVariable("FB_ACCOUNT");
			if (string.IsNullOrEmpty(name))
			{
				name = "player";
			}
			Store store = load();
			if (!store.accounts.ContainsKey(name))
			{
				store.accounts[name] = new Account { id = accountid(name), name = name };
				save(store);
			}
			user = name;
			return Result.ok(new Dictionary<string, object> { { "user_id", store.accounts[name].id } });
		}

		// A fixed number for each name, as Facebook ids are numbers.
		static string accountid(string name)
		{
			ulong hash = 14695981039346656037UL;
			foreach (char c in name)
			{
				hash = (hash ^ c) * 1099511628211UL;
			}
			return (1000000000000000UL + hash % 1000000000000000UL).ToString();
		}

		static Result api(string query, HttpMethod method, IDictionary<string, string> formData)
		{
			if (user == null)
			{
				return Result.error("Not logged in");
			}
			Store store = load();
			if (method == HttpMethod.GET && query == "/me")
			{
				return me(store, store.accounts[user], formData);
			}
			if (method == HttpMethod.DELETE)
			{
				List<Request> requests = store.accounts[user].requests;
				Request request = requests.Find(r => r.id == query);
				if (request == null)
				{
					return Result.error("Unknown request");
				}
				requests.Remove(request);
				save(store);
				return Result.ok(new Dictionary<string, object> { { "success", true } });
			}
			return Result.error("Unknown path");
		}

		// Answers the top-level fields asked for; fields the account has no value for are left out.
		static Result me(Store store, Account user, IDictionary<string, string> formData)
		{
			string fields;
			if (formData == null || !formData.TryGetValue("fields", out fields))
			{
				fields = "id,name";
			}
			var raw = new Dictionary<string, object>();
			raw["id"] = user.id;
			foreach (string field in topfields(fields))
			{
				switch (field)
				{
				case "name":
				case "first_name":
					raw[field] = user.name;
					break;
				case "friends":
					var friends = new List<object>();
					foreach (Account account in store.accounts.Values)
					{
						if (account.name != user.name)
						{
							friends.Add(new Dictionary<string, object> { { "first_name", account.name }, { "id", account.id } });
						}
					}
					raw["friends"] = new Dictionary<string, object> { { "data", friends } };
					break;
				case "apprequests":
					if (user.requests.Count > 0)
					{
						var data = new List<object>();
						foreach (Request request in user.requests)
						{
							data.Add(new Dictionary<string, object> {
								{ "id", request.id },
								{ "message", request.message },
								{ "data", request.data },
								{ "from", new Dictionary<string, object> { { "name", request.fromname }, { "id", request.fromid } } }
							});
						}
						raw["apprequests"] = new Dictionary<string, object> { { "data", data } };
					}
					break;
				}
			}
			return Result.ok(raw);
		}

		// "id,friends.limit(100).fields(first_name,id)" gives id and friends.
		static List<string> topfields(string fields)
		{
			var names = new List<string>();
			int depth = 0;
			int start = 0;
			for (int i = 0; i <= fields.Length; i++)
			{
				char c = i < fields.Length ? fields[i] : ',';
				if (c == '(')
				{
					depth++;
				}
				else if (c == ')')
				{
					depth--;
				}
				else if (c == ',' && depth == 0)
				{
					string part = fields.Substring(start, i - start).Trim();
					int end = part.IndexOfAny(new char[] { '.', '(' });
					names.Add(end < 0 ? part : part.Substring(0, end));
					start = i + 1;
				}
			}
			return names;
		}

		static Result apprequest(string message, IEnumerable<string> to, string data)
		{
			if (user == null)
			{
				return Result.error("Not logged in");
			}
			Store store = load();
			Account from = store.accounts[user];
			var ids = to == null ? null : new List<string>(to);
			string requestid = (store.nextrequest++).ToString();
			var sentto = new List<object>();
			foreach (Account account in store.accounts.Values)
			{
				if (account == from || (ids != null && !ids.Contains(account.id)))
				{
					continue;
				}
				account.requests.Add(new Request { id = requestid + "_" + account.id, message = message, data = data, fromname = from.name, fromid = from.id });
				sentto.Add(account.id);
			}
			save(store);
			return Result.ok(new Dictionary<string, object> { { "request", requestid }, { "to", sentto } });
		}
	}
}
