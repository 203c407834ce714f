// Stand-in for Amazon's GameCircle (a game service): what it is asked is printed.
using System;
#pragma warning disable 67 // events the game hooks that no answer here raises

public enum GameCircleConflictStrategy
{
	USE_SERVER
}

public static class GameCircle
{
	public static void init (params bool[] features) { Console.WriteLine ("[gamecircle] started"); }
	public static void whisperSyncSynchronize () { Console.WriteLine ("[gamecircle] whisper sync"); }
	public static void whisperSyncSynchronize (GameCircleConflictStrategy strategy) { Console.WriteLine ("[gamecircle] whisper sync, " + strategy); }
	public static void showLeaderboardsOverlay () { Console.WriteLine ("[gamecircle] leaderboards shown"); }
	public static void updateAchievementProgress (string achievementId, float progress) { Console.WriteLine ("[gamecircle] achievement " + achievementId + ": " + progress + "%"); }
	public static void submitScore (string leaderboardId, long score) { Console.WriteLine ("[gamecircle] " + leaderboardId + ": " + score); }
}

public static class GameCircleManager
{
	public static event Action onAlreadySynchronizedEvent;
	public static event Action onConflictDeferralEvent;
	public static event Action onGameUploadSuccessEvent;
	public static event Action onNewGameDataEvent;
}
