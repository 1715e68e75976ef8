/// <summary>
/// Serializable holder for one integer player number, which starts at zero.
/// </summary>
[System.Serializable]
public class PlayerNumberData{

    public int number;
           
    // Class constructor: 
    public PlayerNumberData(){
        
       number = 0;
     
   }
}
