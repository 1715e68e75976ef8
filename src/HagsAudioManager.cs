/// <summary>
/// The hag's named sounds (ManiacLaugh...), played by her lift (Hags_Elevator_Control): an
/// AudioManager with an instance of its own, so the player's AudioManager.instance stays his.
/// </summary>
public class HagsAudioManager : AudioManager
{
    public static new HagsAudioManager instance;

    void Awake()
    {
        // Last Awake wins, like Hags_Elevator_Control, which plays these sounds.
        instance = this;
        LoadSounds();
    }
}
