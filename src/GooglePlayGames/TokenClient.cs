/*
 * Describes a sign-in token source: the setters choose what to request (auth code, email, id
 * token, web client id, account, scopes, hidden popups), FetchTokens retrieves them and reports an
 * int through its callback, and the getters return email, auth code and id token.
 */
using GooglePlayGames.BasicApi;
using System;

namespace GooglePlayGames
{
	internal interface TokenClient
	{
		string GetEmail();

		string GetAuthCode();

		string GetIdToken();

		void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);

		void Signout();

		void SetRequestAuthCode(bool flag, bool forceRefresh);

		void SetRequestEmail(bool flag);

		void SetRequestIdToken(bool flag);

		void SetWebClientId(string webClientId);

		void SetAccountName(string accountName);

		void AddOauthScopes(string[] scopes);

		void SetHidePopups(bool flag);

		bool NeedsToRun();

		void FetchTokens(Action<int> callback);
	}
}
