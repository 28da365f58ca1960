/*
 * Holds the player count and four player names, loaded from PlayerPrefs with defaults on
 * construction. Each change is written back and saved at once; setting an unchanged value writes
 * nothing.
 */
using UnityEngine;

public class Players {
 
    int numberOfPlayers;

    string[] playerNames = new string[4];

    public Players() {
        InitPlayers(); 
    }

    public int NumberOfPlayers {
        get { 
            return numberOfPlayers;
        }
        set { 
            if (numberOfPlayers != value) {
                numberOfPlayers = value;
                // "NumberOfPlayers" is one of the keys MinigolfSettings.IsFirstLaunch takes as
                // proof of an earlier run.
                PlayerPrefs.SetInt("NumberOfPlayers", value);
                PlayerPrefs.Save();
            }
        }
    }

    public string GetPlayerName(int index) {
        return playerNames[index];
    }

    public void SetPlayerName(int index, string name) {
        if (!name.Equals(playerNames[index])) {
            playerNames[index] = name;
            // Keys are 1-based, so index 0 is stored as PlayerName1; the index must be 0 to 3, and
            // a null name throws at the Equals call.
            PlayerPrefs.SetString("PlayerName"+(index+1), name);
            PlayerPrefs.Save();
        }
    }

    private void InitPlayers() {
        numberOfPlayers = PlayerPrefs.GetInt ("NumberOfPlayers", 1);
        string[] defaultPlayerNames = {TextConstants.SELECT_PLAYER_DEFAULT_PLAYERNAME1, TextConstants.SELECT_PLAYER_DEFAULT_PLAYERNAME2, TextConstants.SELECT_PLAYER_DEFAULT_PLAYERNAME3, TextConstants.SELECT_PLAYER_DEFAULT_PLAYERNAME4};
        for (int i = 0; i < 4; i++) {
            playerNames[i] = PlayerPrefs.GetString ("PlayerName"+(i+1), defaultPlayerNames[i]);
            if (playerNames[i].Length == 0) { // Sometimes PlayerPrefs.GetString returns empty string even if there is default value
                playerNames[i] = defaultPlayerNames[i];
            }
        }
    }
}
