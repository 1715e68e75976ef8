/// <summary>
/// Serializable holder for three players' level names. The constructor copies the field values into
/// levels, so later reassignments of a field don't change the array.
/// </summary>
[System.Serializable]
public class PlayerLevelData{

 public string player1LevelName = string.Empty;
 public string player2LevelName = string.Empty;
 public string player3LevelName = string.Empty;

 public string [] levels = new string[3];


  // Class constructor: 
    public PlayerLevelData(){
      
      levels[0] = player1LevelName;
      levels[1] = player2LevelName;
      levels[2] = player3LevelName;
     
   }
}
