/// <summary>
/// The laser box's ray: boxes it touches take its Damage, as from a bullet.
/// </summary>
public class LaserRay : AbstractBullet
{
}
