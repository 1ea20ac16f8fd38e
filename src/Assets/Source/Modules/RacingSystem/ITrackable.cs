/*
 * Declares parameterless destroy and finish callbacks, variants sending kill and armor scores, and
 * a contract reporting ranks, lap, speed and nearest-waypoint distance.
 */
namespace Assets.Source.Modules.RacingSystem
{
    public delegate void onDestroy();
    public delegate void onDestroySend( int _scoreKill, int _scoreArmor );
    public delegate void onFinish();
    public delegate void onFinishSend( int _scoreKill, int _scoreArmor);

    public interface ITrackable
    {
        int getRaceRank();
        int getFinishRank();
        int getCurrentLap();
        float getCurrentSpeed();
        float getDistanceToClosestWp();
    }
}
