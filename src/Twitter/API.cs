using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Twitter
{
	/// <summary>
	/// Twitter calls for the PIN login and posting: OAuth 1.0a requests signed with HMAC-SHA1, sent
	/// through WWW. Each call is a coroutine that ends by calling its callback.
	/// </summary>
	public class API
	{
		/// <summary>
		/// Base address of the endpoints; runs and tests point it at the Twitter stand-in.
		/// </summary>
		public static string BaseURL = "https://api.twitter.com";

		public static IEnumerator GetRequestToken(string consumerKey, string consumerSecret, RequestTokenCallback callback)
		{
			Dictionary<string, string> oauth = new Dictionary<string, string>();
			oauth["oauth_callback"] = "oob";
			WWW web = Send("/oauth/request_token", consumerKey, consumerSecret, string.Empty, string.Empty, oauth, new Dictionary<string, string>());
			yield return web;

			if (web.error != null) {
				callback(false, null, web.error, ErrorCode(web.error));
				yield break;
			}
			Dictionary<string, string> reply = ParseForm(web.text);
			RequestTokenResponse response = new RequestTokenResponse();
			response.Token = reply["oauth_token"];
			response.TokenSecret = reply["oauth_token_secret"];
			callback(true, response, string.Empty, 0);
		}

		/// <summary>
		/// Exchanges the request token and the PIN the user read (oauth_verifier) for an access token.
		/// </summary>
		public static IEnumerator GetAccessToken(string consumerKey, string consumerSecret, string requestToken, string pin, AccessTokenCallback callback)
		{
			Dictionary<string, string> oauth = new Dictionary<string, string>();
			oauth["oauth_verifier"] = pin;
			WWW web = Send("/oauth/access_token", consumerKey, consumerSecret, requestToken, string.Empty, oauth, new Dictionary<string, string>());
			yield return web;

			if (web.error != null) {
				callback(false, null, web.error, ErrorCode(web.error));
				yield break;
			}
			Dictionary<string, string> reply = ParseForm(web.text);
			AccessTokenResponse response = new AccessTokenResponse();
			response.Token = reply["oauth_token"];
			response.TokenSecret = reply["oauth_token_secret"];
			response.UserId = reply["user_id"];
			response.ScreenName = reply["screen_name"];
			callback(true, response, string.Empty, 0);
		}

		public static IEnumerator PostTweet(string text, string consumerKey, string consumerSecret, AccessTokenResponse response, PostTweetCallback callback)
		{
			Dictionary<string, string> body = new Dictionary<string, string>();
			body["status"] = text;
			WWW web = Send("/1.1/statuses/update.json", consumerKey, consumerSecret, response.Token, response.TokenSecret, new Dictionary<string, string>(), body);
			yield return web;

			if (web.error != null) {
				callback(false, web.error, ErrorCode(web.error));
			} else {
				callback(true, string.Empty, 0);
			}
		}

		/// <summary>
		/// Ends the web session of the signed-in user; the access token stays valid.
		/// </summary>
		public static IEnumerator TwitterLogout(string consumerKey, string consumerSecret, AccessTokenResponse response)
		{
			WWW web = Send("/1.1/account/end_session.json", consumerKey, consumerSecret, response.Token, response.TokenSecret, new Dictionary<string, string>(), new Dictionary<string, string>());
			yield return web;
		}

		/// <summary>
		/// The OAuth 1.0a HMAC-SHA1 signature of a request: its method, its address and all its
		/// parameters, oauth ones and body ones alike.
		/// </summary>
		public static string Signature(string method, string url, IDictionary<string, string> parameters, string consumerSecret, string tokenSecret)
		{
			List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
			foreach (KeyValuePair<string, string> p in parameters) {
				pairs.Add(new KeyValuePair<string, string>(Encode(p.Key), Encode(p.Value)));
			}
			pairs.Sort(delegate(KeyValuePair<string, string> a, KeyValuePair<string, string> b) {
				int c = string.CompareOrdinal(a.Key, b.Key);
				return c != 0 ? c : string.CompareOrdinal(a.Value, b.Value);
			});
			List<string> joined = new List<string>();
			foreach (KeyValuePair<string, string> p in pairs) {
				joined.Add(p.Key + "=" + p.Value);
			}
			string baseString = method + "&" + Encode(url) + "&" + Encode(string.Join("&", joined.ToArray()));
			using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Encode(consumerSecret) + "&" + Encode(tokenSecret)))) {
				return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
			}
		}

		/// <summary>
		/// Percent-encoding of RFC 3986: every byte but A-Z a-z 0-9 - . _ ~ as %XX.
		/// </summary>
		public static string Encode(string value)
		{
			return Uri.EscapeDataString(value);
		}

		private static WWW Send(string path, string consumerKey, string consumerSecret, string token, string tokenSecret, Dictionary<string, string> oauth, Dictionary<string, string> body)
		{
			string url = BaseURL + path;
			oauth["oauth_consumer_key"] = consumerKey;
			oauth["oauth_nonce"] = Guid.NewGuid().ToString("N");
			oauth["oauth_signature_method"] = "HMAC-SHA1";
			oauth["oauth_timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
			oauth["oauth_version"] = "1.0";
			if (token.Length > 0) {
				oauth["oauth_token"] = token;
			}
			Dictionary<string, string> all = new Dictionary<string, string>(oauth);
			foreach (KeyValuePair<string, string> p in body) {
				all[p.Key] = p.Value;
			}
			oauth["oauth_signature"] = Signature("POST", url, all, consumerSecret, tokenSecret);

			List<string> header = new List<string>();
			foreach (KeyValuePair<string, string> p in oauth) {
				header.Add(Encode(p.Key) + "=\"" + Encode(p.Value) + "\"");
			}
			List<string> form = new List<string>();
			foreach (KeyValuePair<string, string> p in body) {
				form.Add(Encode(p.Key) + "=" + Encode(p.Value));
			}
			Hashtable headers = new Hashtable();
			headers["Authorization"] = "OAuth " + string.Join(", ", header.ToArray());
			headers["Content-Type"] = "application/x-www-form-urlencoded";
			return new WWW(url, Encoding.UTF8.GetBytes(string.Join("&", form.ToArray())), headers);
		}

		/// <summary>
		/// A form-encoded reply, such as "oauth_token=a&amp;oauth_token_secret=b", as a dictionary.
		/// </summary>
		private static Dictionary<string, string> ParseForm(string text)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (string pair in text.Split('&')) {
				string[] kv = pair.Split(new char[] { '=' }, 2);
				if (kv.Length == 2) {
					values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1].Replace('+', ' '));
				}
			}
			return values;
		}

		/// <summary>
		/// The HTTP status at the head of a WWW error ("401 Unauthorized"), or 0 when the request
		/// never got an answer.
		/// </summary>
		private static int ErrorCode(string error)
		{
			int code = 0;
			int.TryParse(error.Split(' ')[0], out code);
			return code;
		}
	}
}
