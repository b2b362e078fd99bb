// Stand-in for the Google Play Games service and its Unity plugin (GooglePlayGames): one player's
// sign-in, achievements, leaderboards and saved games, kept in playgames.json in the data folder,
// apart from the prefs. Sign-in succeeds unless the PLAY_GAMES_DECLINE setting is 1; while signed
// out every call fails to its callback and changes nothing. The screens print their lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser, ISavedGameClient
    {
        class Record
        {
            public Dictionary<string, int> Steps { get; set; } = new Dictionary<string, int>();
            public List<string> Unlocked { get; set; } = new List<string>();
            public Dictionary<string, long> Scores { get; set; } = new Dictionary<string, long>();
            public Dictionary<string, Snapshot> Saves { get; set; } = new Dictionary<string, Snapshot>();
        }

        class Snapshot
        {
            public byte[] Data { get; set; }
            public string Description { get; set; }
        }

        class Metadata : ISavedGameMetadata
        {
            public string Filename;
        }

        static string File { get { return Path.Combine(Engine.dataFolder, "playgames.json"); } }

        readonly Record record = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Record>(System.IO.File.ReadAllText(File)) : new Record();

        /// <summary>
        /// Instance stays null until InitializeInstance runs in this stub, whereas the plugin's
        /// getter creates a default instance when none exists.
        /// </summary>
        public static PlayGamesPlatform Instance { get; private set; }
        public bool authenticated { get; private set; }
        public ILocalUser localUser { get { return this; } }
        public ISavedGameClient SavedGame { get { return this; } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

        public static void Activate() { Social.Active = Instance; }

        void Keep()
        {
            Directory.CreateDirectory(Engine.dataFolder);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(record));
        }

        /// <summary>Runs the change and answers true when signed in; answers false otherwise.</summary>
        bool Signed(Action change)
        {
            if (!authenticated) return false;
            change();
            Keep();
            return true;
        }

        /// <summary>
        /// Every callback in this stub runs before the method returns, where the plugin answers
        /// later, once the service replies. Code placed after the call therefore runs after its
        /// callback here.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = Environment.GetEnvironmentVariable("PLAY_GAMES_DECLINE") != "1";
            Console.WriteLine("Play Games: " + (authenticated ? "signed in" : "the player declined to sign in"));
            callback(authenticated);
        }

        public void SignOut()
        {
            authenticated = false;
            Console.WriteLine("Play Games: signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback(Signed(() => { if (progress >= 100 && !record.Unlocked.Contains(achievementID)) record.Unlocked.Add(achievementID); }));
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            callback(Signed(() => record.Steps[achievementID] = GetAchievement(achievementID).CurrentSteps + steps));
        }

        public Achievement GetAchievement(string achievementID)
        {
            return new Achievement { CurrentSteps = record.Steps.TryGetValue(achievementID, out int steps) ? steps : 0 };
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            callback(Signed(() => record.Scores[board] = Math.Max(score, record.Scores.TryGetValue(board, out long best) ? best : 0)));
        }

        public void ShowAchievementsUI()
        {
            if (!authenticated) return;
            Console.WriteLine("Play Games achievements:");
            foreach (string id in record.Steps.Keys.Union(record.Unlocked))
                Console.WriteLine("  " + id + ": " + GetAchievement(id).CurrentSteps + " steps, " + (record.Unlocked.Contains(id) ? "unlocked" : "locked"));
        }

        public void ShowLeaderboardUI()
        {
            if (!authenticated) return;
            Console.WriteLine("Play Games leaderboards:");
            foreach (var board in record.Scores) Console.WriteLine("  " + board.Key + ": best score " + board.Value);
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (authenticated) callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
            else callback(SavedGameRequestStatus.AuthenticationError, null);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!authenticated) { completedCallback(SavedGameRequestStatus.AuthenticationError, null); return; }
            completedCallback(SavedGameRequestStatus.Success,
                record.Saves.TryGetValue(((Metadata)metadata).Filename, out Snapshot saved) ? saved.Data : new byte[0]);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            bool done = Signed(() => record.Saves[((Metadata)metadata).Filename] = new Snapshot { Data = updatedBinaryData, Description = updateForMetadata.Description });
            callback(done ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError, metadata);
        }
    }
}
