/*
 * Single query returning the implementer's current attack score as an integer.
 */
namespace Assets.Source.Modules.RewardsSystem
{
    public interface ICountable
    {
        int getCurrentAttackScore();
    }
}
