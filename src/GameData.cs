using UnityEngine;

public class GameData : MonoBehaviour
{
    /// <summary>
    /// Row in PlayerData.PlayerArray that SavePlayerAttributes writes to.
    /// </summary>
    public int playerNumber;

    [HideInInspector]
    public int playerLives;

    // Use this for initialization
    void Start()

    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
