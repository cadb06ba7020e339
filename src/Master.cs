/*
 * Holds global, static-only game flags: run mode, current and previous game state, and whether
 * pausing is allowed. The component itself stores no instance data. SetState and the GameState
 * setter write the same field, and IsGameRun is true only while that field is Running.
 */
using UnityEngine;

public class Master : MonoBehaviour 
{
	public static bool isLevelMode = false;
	public static GameMode gameMode = GameMode.NormalRun;

	public static GameMode preGameMode = GameMode.None;

	static GameState gameState = GameState.None;
	public static GameState preGameState = GameState.Pause;
	public static bool canPause = true;

	public static void SetState( GameState state )
	{
		gameState = state;
	}
    public static void SetGameMode( GameMode mode )
	{
		gameMode = mode;
	}
        
	public static void SetPreState( GameState state )
	{
		preGameState = state;
	}

	public static bool IsGameRun
    {
        get
        {
            return gameState == GameState.Running;
        }
    }

    public static GameState GameState
    {
        get
        {
            return gameState;
        }
        set
        {
            gameState = value;
        }
    }
    public static GameState PreGameState
    {
        get
        {
            // Every read and write of PreGameState is logged.
            DortanorLog.Log("get preGameState:" + preGameState);
            return preGameState;
        }

        set
        {
            // Logs the old value, before the new one is assigned.
            DortanorLog.Log("set preGameState:" + preGameState);
            preGameState = value;

        }

    }


	
}
