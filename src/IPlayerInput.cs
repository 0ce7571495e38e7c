namespace LanneRo.LacrosseDodge.Input
{
    /// <summary>
    /// A source of steering, dodges and shots; GameManager adds one to the player at start.
    /// </summary>
    public interface IPlayerInput
    {
        void Initialize(Player player);
    }
}
