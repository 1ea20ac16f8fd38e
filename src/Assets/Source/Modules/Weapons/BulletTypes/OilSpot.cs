namespace Assets.Source.Modules.Weapons.BulletTypes
{
    /// <summary>
    /// A dropped oil spot's damage; OilCollision makes the car slip and removes the spot.
    /// </summary>
    public class OilSpot : Bullet
    {
        public OilSpot()
        {
            baseDamage = 2;
        }
    }
}
