/// <summary>
/// Serializable holder for three player names. The constructor copies the field values into
/// players, so later field reassignments aren't reflected there.
/// </summary>
[System.Serializable]
public class PlayerNameData{

 public string Player1 = string.Empty;
 public string Player2 = string.Empty;
 public string Player3 = string.Empty;

 public string [] players = new string[3];


  // Class constructor: 
    public PlayerNameData(){
      
      players[0] = Player1;
      players[1] = Player2;
      players[2] = Player3;
     
   }
}
