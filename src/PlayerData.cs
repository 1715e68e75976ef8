/// <summary>
/// Serializable save record that holds three players' details as strings in a 3×6 grid. Each player
/// starts with a default name, the level "SetUpState" and "0" for the remaining four fields.
/// Numbers are stored as text, so readers must parse them.
/// </summary>
[System.Serializable]
public class PlayerData
{

public string[,] PlayerArray = new string[3,6];
/*
[Player][details]
0  NAME
1	LEVEL
2	HAGPOINTS
3	OTHERPOINTS
4	HEALTH
5  MAGIC
*/


    // Class constructor:
    public PlayerData()
    {
    PlayerArray[0,0] = "Player1";
    PlayerArray[0,1] = "SetUpState";
    PlayerArray[0,2] = "0";
    PlayerArray[0,3] = "0";
    PlayerArray[0,4] = "0";
    PlayerArray[0,5] = "0";

    PlayerArray[1,0] = "Player2";
    PlayerArray[1,1] = "SetUpState";
    PlayerArray[1,2] = "0";
    PlayerArray[1,3] = "0";
    PlayerArray[1,4] = "0";
    PlayerArray[1,5] = "0";

    PlayerArray[2,0] = "Player3";
    PlayerArray[2,1] = "SetUpState";
    PlayerArray[2,2] = "0";
    PlayerArray[2,3] = "0";
    PlayerArray[2,4] = "0";
    PlayerArray[2,5] = "0";

    }



}
