/// <summary>
/// The potion's child "PressurePad", the tile in front of the potion: a MessageCollision, so isColliding
/// is true while the player stands there, for PotionControl and PotionManaControl.
/// </summary>
public class MessageCollisionHealthPotion : MessageCollision
{
}
