/*
 * Something that can be set up with a sprite and a damage value.
 */
using UnityEngine;

public interface IInitBullet
{
    void Init(Sprite sprite, float damage);
}
