// Stand-in for the platform's leaderboard service: it listens to the game's Leaderboard events,
// keeps the best score it is given and prints the board when it is opened.
using UnityEngine;

public class PlatformLeaderboard : MonoBehaviour
{
	public string board = "Best runs";
	public long best;
	public bool open;

	void OnEnable()
	{
		Leaderboard.OnOpen += Open;
		Leaderboard.OnClose += Close;
		Leaderboard.OnUpdateScore += Report;
	}

	void OnDisable()
	{
		Leaderboard.OnOpen -= Open;
		Leaderboard.OnClose -= Close;
		Leaderboard.OnUpdateScore -= Report;
	}

	void Report(long score)
	{
		if (score > best) best = score;
		Debug.Log("[Leaderboard] score " + score + " reported to " + board);
	}

	void Open()
	{
		open = true;
		Debug.Log("[Leaderboard] " + board + ": best " + best);
	}

	void Close()
	{
		open = false;
		Debug.Log("[Leaderboard] " + board + " closed");
	}
}
