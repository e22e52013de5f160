/*
 * Shared spawning helpers. They pick a random point in an area's bounding box, test it against a
 * minimum distance from the player, and instantiate a prefab there with no rotation.
 */
using UnityEngine;

public abstract class DefaultSpawner : MonoBehaviour,ISpawner
{
    public virtual bool CheckDistance(Transform player, float minDis, Vector2 pos)
    {
        // Strictly greater, so a point exactly minDis away is rejected.
        if (Vector3.Distance(pos, player.transform.position) > minDis)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public virtual void Spawn<T>(Vector2 spawnPos, T prefab) where T : MonoBehaviour
    {
        Instantiate(prefab, spawnPos, Quaternion.identity);
    }

    public virtual Vector2 GenerateSpawnPoint(Collider2D spawnArea)
    {
        // Uses the collider's axis-aligned bounds, so for a non-rectangular area points can fall
        // outside the collider's actual shape.
        float x = Random.Range(spawnArea.bounds.min.x, spawnArea.bounds.max.x);
        float y = Random.Range(spawnArea.bounds.min.y, spawnArea.bounds.max.y);

        return new Vector2(x, y);

    }
}
