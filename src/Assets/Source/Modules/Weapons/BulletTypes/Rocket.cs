namespace Assets.Source.Modules.Weapons.BulletTypes
{
    /// <summary>
    /// A launched rocket's damage; RocketCollision makes it explode.
    /// </summary>
    public class Rocket : Bullet
    {
        public Rocket()
        {
            baseDamage = 30;
        }
    }
}
