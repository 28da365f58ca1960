/*
 * Checks that Players stores its data outside the instance. Values set on one Players object must
 * be read back by a newly constructed one, both for player names at indices 0 to 3 and for player
 * counts 1 to 4.
 */
using System;

public class PlayersTest : UUnitTestCase 
{
	public PlayersTest()
	{
	}

    public void TestLoadSavePlayerName(){
        string[] playerNames = new string[]{"Player_1","Player_2","Player_3","Player_4"};
        Players player = new Players();
        for(int i = 0; i < playerNames.Length; i++){
            player.SetPlayerName(i, playerNames[i]);
        }
        // A fresh instance is created, so the reads only pass if the names were stored beyond the
        // first object.
        player = new Players();
        for(int i = 0; i < playerNames.Length; i++){
            UUnitAssert.Equals(player.GetPlayerName(i), playerNames[i]);
        }
    }
    
    public void TestNumberOfPlayers(){
        for(int i = 1; i <= 4; i++){
            Players player = new Players();
            player.NumberOfPlayers = i;
            player = new Players();
            UUnitAssert.Equals(player.NumberOfPlayers, i);
        }        
    }
    
}
