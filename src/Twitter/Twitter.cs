/*
 * Holds the results of the request-token and access-token steps, and the callback shapes that
 * report each step's success flag, response, error text and error code.
 */
namespace Twitter
{
	public class RequestTokenResponse
	{
		public string Token { get; set; }
		public string TokenSecret { get; set; }
	}

	public class AccessTokenResponse
	{
		public string Token { get; set; }
		public string TokenSecret { get; set; }
		public string UserId { get; set; }
		public string ScreenName { get; set; }
	}

	// コールバック
	public delegate void RequestTokenCallback(bool success, RequestTokenResponse response, string error, int error_code);
	public delegate void AccessTokenCallback(bool success, AccessTokenResponse response, string error, int error_code);
	public delegate void PostTweetCallback(bool success, string error, int error_code);
}
