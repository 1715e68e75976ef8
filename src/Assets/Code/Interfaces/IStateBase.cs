namespace Assets.Code.Interfaces
{
    /// <summary>
    /// A game state held by StateManager: StateUpdate runs from its Update and ShowIt from its
    /// OnGUI, each frame while the state is active.
    /// </summary>
    public interface IStateBase
    {
        void StateUpdate();
        void ShowIt();
    }
}
