/*
 * Integer armor accessors for reading and setting current armor and reading its maximum.
 */
namespace Assets.Source.Modules.Player
{
    public interface IPlayerData
    {
        int getArmor();
        
        void setArmor( int _amount );

        int getMaxArmor();
    }
}
